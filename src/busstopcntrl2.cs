/*
 * From 5 seconds on, every 1.5 seconds a 10-unit downward ray sets parkcheck2 by whether the
 * surface below is tagged park.
 */
using UnityEngine;
using Pathfinding;

public class busstopcntrl2 : MonoBehaviour {
	private RaycastHit hit;
	
	public bool parkcheck2;
	
	void Start () {
		InvokeRepeating("check", 5, 1.5f);
	}
	
	void check () {
		Vector3 forward = transform.position;
		// No hit leaves the flag unchanged.
		if (Physics.Raycast(forward, -Vector3.up, out hit, 10f)) {
			Debug.DrawLine (forward, hit.point,Color.white);
			if(hit.collider.tag == "park")
			{
				parkcheck2 = true;
				
			}
			else
			{
				parkcheck2 = false;
			}
			
		}
	}
	
}
