/*
 * Publishes three sprites, set in the inspector, through a static Singleton assigned in Awake.
 */
using UnityEngine;

namespace MelsaVex.VRSystem
{
public class TextureHandler : MonoBehaviour {
	public static TextureHandler Singleton = null;

	public Sprite strikeButtonTexture;
	public Sprite shootWeaponButtonTexture;
	public Sprite invissibleTexture;

	void Awake () {
		Singleton = this;
	}
}
}
