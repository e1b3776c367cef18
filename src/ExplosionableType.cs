using UnityEngine;

namespace MelsaVex.VRSystem
{
/// <summary>
/// An object that explodes once when a projectile hits it, striking the humans around.
/// </summary>
public class ExplosionableType : MonoBehaviour {
	public float radius = 5;

	bool exploded = false;

	public void Explode(){
		if(exploded)
			return;
		exploded = true;

		if(WeaponHandler.Singleton){
			NewEffect(WeaponHandler.Singleton.ExplosionPrefab);
			NewEffect(WeaponHandler.Singleton.ExpansiveWavePrefab);
		}
		if(SoundHandler.Singleton)
			SoundHandler.Singleton.NewExplosion();

		// Struck from the explosion's centre and not hidden, so the dead are thrown away from it
		foreach(HumanType h in FindObjectsOfType<HumanType>()){
			if(Vector3.Distance(h.transform.position, transform.position) <= radius)
				h.Strike(transform.position, 10, 200, true, true, false, "ExplosionableType");
		}

		gameObject.SetActive(false);
	}

	void NewEffect(GameObject prefab){
		if(prefab){
			GameObject g = Instantiate(prefab);
			g.transform.position = transform.position;
		}
	}
}
}
