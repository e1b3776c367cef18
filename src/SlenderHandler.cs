/*
 * Creates one hidden instance of slenderPrefab and toggles it each frame while TotalHandler has a
 * main actor. After a random countdown drawn from timeRange, it places the instance on the NavMesh
 * near this object and activates it. Once the instance has spent over 2 seconds farther than
 * distanceToDisableSlender from the main actor, it is hidden and the countdown is drawn again.
 * While it is active, a random clip from soundList plays whenever the AudioSource is silent. Scene
 * points named SlenderPoint_1, SlenderPoint_2 and so on have their renderers hidden; with no
 * points or no prefab, the component deactivates itself.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MelsaVex.VRSystem
{
public class SlenderHandler : MonoBehaviour {
	public static SlenderHandler Singleton = null;

	public GameObject slenderPrefab;
	AudioSource actualAudioSource;
	HumanType slender;
	float counterToDisableSlender;
	public float distanceToEnableSlender = 13;
	public float distanceToDisableSlender = 13;
	public Vector2 timeRange = new Vector2(2,4);
	public List<AudioClip> soundList = new List<AudioClip>();
	List<Transform> slenderPoints = new List<Transform>();
	float counterBetweenSlenderShowing = 4;

	void Awake () {
		Singleton = this;
		counterBetweenSlenderShowing = Random.Range(timeRange.x,timeRange.y);
	}

	void Start () {
		FindSlenderPoints();

		actualAudioSource = GetComponent<AudioSource>();

		//hide all
		for(int n = 0; n < slenderPoints.Count; n++)
			slenderPoints[n].GetComponent<Renderer>().enabled = false;

		//slender intiail creation and system
		if(slenderPrefab)
		{
			slender = Instantiate(slenderPrefab).GetComponent<HumanType>();
			slender.gameObject.SetActive(false);

			slender.gameObject.name = slenderPrefab.name;
		}
		else
		{
			Debug.Log("Warning: There is no slender prefab defined");
			gameObject.SetActive(false);
		}
	}

	void FindSlenderPoints()
	{
		//Find points and add in the list
		bool findMore = true;
		while(findMore)
		{
			// The search stops at the first missing number.
			string name = "SlenderPoint_" + (slenderPoints.Count+1);
			GameObject point = GameObject.Find(name);
			if(point)
				slenderPoints.Add(point.transform);
			else
				findMore = false;
		}

		if(slenderPoints.Count <= 0)
		{
			Debug.Log("Warning: There is no slender points defined");
			gameObject.SetActive(false);
		}
	}

	void PutSlenderInTheNearPoint()
	{
		if(slender.gameObject.activeSelf)
		{
			//if is near to player remove
			Vector3 slenderPosition = slender.transform.position;
			float distanceA = Vector3.Distance(TotalHandler.Singleton.MainActor.transform.position,slenderPosition);
			if(distanceA > distanceToDisableSlender)
			{
				// This time adds up only while the instance is far away and is not reset when it
				// comes near, so separate far spells count together.
				counterToDisableSlender+= Time.deltaTime;
				if(counterToDisableSlender > 2)
				{
					counterToDisableSlender = 0;
					counterBetweenSlenderShowing = Random.Range(timeRange.x,timeRange.y);
					slender.gameObject.SetActive(false);
				}
			}

			//play sonido if is no playing
			if( ! actualAudioSource.isPlaying)
			{
				int n = Random.Range(0,soundList.Count);
				actualAudioSource.PlayOneShot(soundList[n]);
			}
		}
		else
		{
			if(counterBetweenSlenderShowing <= 0)
			{
				NavMeshHit hit;
				// If no NavMesh point lies within distanceToEnableSlender of this handler, the
				// instance is activated at its previous position.
				if(NavMesh.SamplePosition(transform.position,out hit,distanceToEnableSlender, -1))
					slender.Restore(hit.position);
				
				slender.gameObject.SetActive(true);
			}
		}		
		// The countdown keeps falling below zero while the instance is shown; it is drawn again
		// only when the instance is hidden.
		counterBetweenSlenderShowing -= Time.deltaTime;

		//Hard configuration
		slender.SetSlenderBehaviour();
	}

	void Update () {
		if(TotalHandler.Singleton && TotalHandler.Singleton.MainActor)
		{
			PutSlenderInTheNearPoint();
		}
	}

}
}
