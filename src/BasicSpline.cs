/*
 * Walks a polyline by distance: the point marked last ends the walk, else the newest point does.
 * The position is a segment index plus the distance into it; Update wraps to the first point,
 * UpdateUntilEnd stops at the end.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MelsaVex.VRSystem
{
/// <summary>
/// A polyline walked by distance. The current point lies on segment [segment, segment + 1].
/// </summary>
public class BasicSpline {
	List<Vector3> points = new List<Vector3>();
	int lastPoint = -1;
	int segment = 0;
	float segmentDistance = 0;

	public void AddPoint(Vector3 p, bool last){
		points.Add(p);
		if(last)
			lastPoint = points.Count - 1;
	}

	int LastPoint{
		get{return (lastPoint >= 0) ? lastPoint : points.Count - 1;}
	}

	public Vector3 GetActualPoint(){
		if(points.Count <= 0)
			return Vector3.zero;
		if(segment >= LastPoint)
			return points[LastPoint];

		float length = Vector3.Distance(points[segment], points[segment + 1]);
		if(length <= 0)
			return points[segment];
		return Vector3.Lerp(points[segment], points[segment + 1], segmentDistance / length);
	}

	public void Update(float d){
		Move(d, true);
	}

	public void UpdateUntilEnd(float d){
		Move(d, false);
	}

	public void Restart(){
		segment = 0;
		segmentDistance = 0;
	}

	/// <summary>
	/// With points (0,0,0), (10,0,0), (10,0,10), total 20: Update(25) keeps 5 and stops at (5,0,0);
	/// UpdateUntilEnd(25) ends on the last point. A d of zero or less moves nothing.
	/// </summary>
	void Move(float d, bool loop){
		int last = LastPoint;
		float total = 0;
		for(int i = 0; i < last; i++)
			total += Vector3.Distance(points[i], points[i + 1]);
		if(total <= 0)
			return;

		// Whole laps leave the point where it is
		if(loop)
			d %= total;

		while(d > 0){
			if(segment >= last){
				if(!loop)
					return;
				Restart();
			}

			float length = Vector3.Distance(points[segment], points[segment + 1]);
			if(segmentDistance + d < length){
				segmentDistance += d;
				return;
			}
			d -= length - segmentDistance;
			segment++;
			segmentDistance = 0;
		}
	}
}
}
