using UnityEngine;

namespace MelsaVex.VRSystem
{
/// <summary>
/// One weapon of the weapon container. Its AudioSource is the shot sound WeaponHandler plays.
/// </summary>
public class WeaponType : MonoBehaviour {
	public SystemEnums.cWeaponStyle weaponStyle = SystemEnums.cWeaponStyle.pistol;
	public int numberOfProjectilesPerShoot = 1;
	public float dispersionFactor = 1;
	public float timeBetweenShoots = 0.5f;
	public float projectileDamage = 20;
	public int buyPrice = 1000;

	Transform shootOrigin;

	// Found when first asked: the shop also reads the container prefab, where no Awake runs
	public Transform GetShootOrigin(){
		if(!shootOrigin)
			shootOrigin = SystemFunctions.GetTransformInChildsByName(transform, "ShootOrigin");
		return shootOrigin;
	}
}
}
