using UnityEngine;

namespace MelsaVex.VRSystem
{
/// <summary>
/// A point of the traffic route. VehicleHandler links the scene's waypoints into a loop.
/// </summary>
public class TrafficCarWaypoint : MonoBehaviour {
	TrafficCarWaypoint next;

	public TrafficCarWaypoint Next{
		get{return next;}
		set{next = value;}
	}
}
}
