/*
 * Starting 5 seconds in and repeating every 1.5 seconds, casts a ray 10 units downward. parkcheck1
 * is true only when the hit is tagged park.
 */
using UnityEngine;
using Pathfinding;


public class busstopcntrl1 : MonoBehaviour {
	private RaycastHit hit;
	
	public bool parkcheck1;
	
	void Start () {
		InvokeRepeating("check", 5, 1.5f);
	}
	
	void check () {
		Vector3 forward = transform.position;
		// If nothing is hit, the flag is left as it was.
		if (Physics.Raycast(forward, -Vector3.up, out hit, 10f)) {
			
			Debug.DrawLine (forward, hit.point,Color.white);
			if(hit.collider.tag == "park")
			{
				parkcheck1 = true;
				
			}
			else
			{
				parkcheck1 = false;
			}
			
		}
	}
	
}
