// Stand-in for Simple Waypoint System's splineMove: a straight-line waypoint mover.
using UnityEngine;

namespace SWS
{
	// While enabled, moves its object through waypoints (world positions) in order at speed
	// (units/s) and stops at the last one; current is the index of the waypoint it heads for.
	public class splineMove : MonoBehaviour
	{
		public Vector3[] waypoints = new Vector3[0];
		public float speed = 5f;
		public int current;

		void Update()
		{
			if (current >= waypoints.Length) return;
			Vector3 next = waypoints[current];
			transform.position = Vector3.MoveTowards(transform.position, next, speed * Time.deltaTime);
			if (Vector3.Distance(transform.position, next) < 0.001f) current++;
		}
	}
}
