/*
 * Publishes two physic materials, set in the inspector, through a static Singleton assigned in
 * Awake.
 */
using UnityEngine;

namespace MelsaVex.VRSystem
{
public class PhysicsHandler : MonoBehaviour {
	public static PhysicsHandler Singleton = null;
	
	public PhysicMaterial FrictionLessPhyMaterial;
	public PhysicMaterial MetalPhyMaterial;

	void Awake () {
		Singleton = this;
	}
}
}
