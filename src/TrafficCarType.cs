using UnityEngine;

namespace MelsaVex.VRSystem
{
/// <summary>
/// Added at run time to a traffic car: drives it from waypoint to waypoint, except while the
/// player drives it.
/// </summary>
public class TrafficCarType : MonoBehaviour {
	public float speed = 5;
	public float reachDistance = 1;

	TrafficCarWaypoint actualWaypoint;
	CarType car;

	public TrafficCarWaypoint ActualWaypoint{
		get{return actualWaypoint;}
		set{actualWaypoint = value;}
	}

	void Awake () {
		car = GetComponent<CarType>();
	}

	// ActualWaypoint is set just after AddComponent, so it is read here and not in Awake
	void Start () {
		if(actualWaypoint)
			transform.position = actualWaypoint.transform.position;
	}

	void Update () {
		if(!actualWaypoint || (car && TotalHandler.Singleton && TotalHandler.Singleton.MainActor == car))
			return;

		if(Vector3.Distance(transform.position, actualWaypoint.transform.position) <= reachDistance && actualWaypoint.Next)
			actualWaypoint = actualWaypoint.Next;

		Vector3 toWaypoint = actualWaypoint.transform.position - transform.position;
		float distance = toWaypoint.magnitude;
		if(distance > 0.01f){
			transform.LookAt(actualWaypoint.transform);
			transform.position += Mathf.Min(speed * Time.deltaTime, distance) * toWaypoint.normalized;
		}
	}
}
}
