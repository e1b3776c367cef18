using UnityEngine;

namespace MelsaVex.VRSystem
{
/// <summary>
/// Scales the full life bar horizontally to match Health relative to MAX_HEALTH.
/// </summary>
public class LifeBarHandle : MonoBehaviour {
	Transform LifeBarFull;
	Vector3 LifeBarFullOriginalPosition = Vector3.one;
	Vector3 LifeBarFullOriginalScale = Vector3.one;
	
	void Start () {
		LifeBarFull = SystemFunctions.GetTransformInChildsByName(transform,"LifeBarFull");

		LifeBarFullOriginalPosition = LifeBarFull.transform.localPosition;
		LifeBarFullOriginalScale = LifeBarFull.transform.localScale;
	}
	
	void Update () {
		float percentValue = HumanType.Singleton.Health/MainDefines.MAX_HEALTH;

		Vector3 localScale = LifeBarFullOriginalScale;
		localScale.x *= percentValue;

		// The local position is restored every frame so scaling never moves the bar's anchor point,
		// while the bar still follows its parent.
		LifeBarFull.transform.localPosition = LifeBarFullOriginalPosition;
		LifeBarFull.transform.localScale = localScale;
	}
}
}
