using System.Collections.Generic;
using UnityEngine;

namespace MelsaVex.VRSystem
{
/// <summary>
/// Finds humans within striking reach, and frees blood and item getters where actors are hit.
/// </summary>
public class ActorHandler : MonoBehaviour {
	public static ActorHandler Singleton = null;

	public GameObject bloodPrefab;
	public GameObject itemGetterPrefab;

	List<GameObject> bloodList = new List<GameObject>();
	int actualBloodIndex = 0;

	void Awake () {
		Singleton = this;
	}

	void Start () {
		GameObject container = SystemFunctions.GenerateNewRootGameObject("Bloods");
		for(int i = 0; i < 5; i++){
			GameObject go = Instantiate(bloodPrefab);
			go.transform.parent = container.transform;
			go.SetActive(false);
			bloodList.Add(go);
		}
	}

	/// <summary>
	/// The nearest live human other than t's own within its reach: HumanType strikes within the
	/// agent's stoppingDistance plus half a meter.
	/// </summary>
	public HumanType GetHumanTypeNear(Transform t){
		HumanType own = SystemFunctions.GetParentHumanType(t);
		NavMeshAgent agent = own ? own.GetComponent<NavMeshAgent>() : null;
		float reach = (agent ? agent.stoppingDistance : 1f) + 0.5f;

		HumanType nearest = null;
		foreach(HumanType h in FindObjectsOfType<HumanType>()){
			float distance = Vector3.Distance(h.transform.position, t.position);
			if(h != own && h.Alive && distance <= reach){
				nearest = h;
				reach = distance;
			}
		}

		return nearest;
	}

	// Round-robin over the pool, as WeaponHandler reuses its flashes
	public void FreeNewBlood(Vector3 pos){
		if(bloodList.Count <= 0)
			return;

		GameObject blood = bloodList[actualBloodIndex];
		// Switched off first so that a reused blood starts over
		blood.SetActive(false);
		blood.transform.position = pos;
		blood.SetActive(true);

		actualBloodIndex++;
		if(actualBloodIndex >= bloodList.Count)
			actualBloodIndex = 0;
	}

	public void FreeNewItemGetter(Vector3 pos){
		GameObject g = Instantiate(itemGetterPrefab);
		g.transform.position = pos;
		g.SetActive(true);
	}
}
}
