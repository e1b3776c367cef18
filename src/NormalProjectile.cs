using UnityEngine;

namespace MelsaVex.VRSystem
{
/// <summary>
/// A pooled bullet or rocket. It flies straight, raycasting each step, and strikes the first
/// human or explosive it meets outside its shooter; then it goes back to its pool (inactive).
/// </summary>
public class NormalProjectile : MonoBehaviour {
	public float speed = 60;
	// The weapons' reach (HumanType aims at enemies within 130 m)
	const float MAX_DISTANCE = 130;

	bool AIShoot;
	GameObject shooter;
	WeaponType weapon;
	float hitSpeed;
	Vector3 direction;
	float travelled;
	Collider ownCollider;

	void Awake () {
		ownCollider = GetComponent<Collider>();
	}

	public void Shoot(bool AIShoot, GameObject shooter, WeaponType weapon, float hitSpeed){
		this.AIShoot = AIShoot;
		this.shooter = shooter;
		this.weapon = weapon;
		this.hitSpeed = hitSpeed;
		travelled = 0;

		Transform origin = weapon.GetShootOrigin();
		float d = weapon.dispersionFactor * WeaponHandler.Singleton.GetActualWeaponDispersion();
		direction = (origin.forward + new Vector3(Random.Range(-d, d), Random.Range(-d, d), Random.Range(-d, d))).normalized;

		transform.position = origin.position;
		transform.LookAt(transform.position + direction);
	}

	bool IsIgnored(RaycastHit hit){
		// Triggers (pick-ups, strikers' reach) are not bodies: shots pass through them
		if(hit.collider == ownCollider || hit.collider.isTrigger)
			return true;
		ActorTypeExpanded a = SystemFunctions.GetParentActorTypeExpanded(hit.transform);
		return a && a.gameObject == shooter;
	}

	void Update () {
		float step = speed * Time.deltaTime;
		if(!weapon || step <= 0)
			return;

		// The raycast gives the nearest collider only: past an ignored one, cast again from behind it
		Vector3 from = transform.position;
		float left = step;
		RaycastHit hit;
		for(int i = 0; i < 4 && left > 0 && Physics.Raycast(new Ray(from, direction), out hit, left); i++){
			if(!IsIgnored(hit)){
				Hit(hit);
				return;
			}
			float skip = hit.distance + 0.01f;
			from += skip * direction;
			left -= skip;
		}

		transform.position += step * direction;
		travelled += step;
		if(travelled > MAX_DISTANCE)
			gameObject.SetActive(false);
	}

	void Hit(RaycastHit hit){
		HumanType h = SystemFunctions.GetParentHumanType(hit.transform);
		if(h){
			// An AI's shot does not hurt the other AIs
			if(!AIShoot || h.humanType != SystemEnums.cHumanType.AI)
				h.Strike(hit.point, hitSpeed, weapon.projectileDamage, true, true, false, "NormalProjectile");
		}else{
			ExplosionableType e = SystemFunctions.GetParentExplosionableType(hit.transform);
			if(e)
				e.Explode();
		}

		gameObject.SetActive(false);
	}
}
}
