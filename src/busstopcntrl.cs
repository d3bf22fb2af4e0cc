/*
 * After 5 seconds, then every 1.5 seconds, casts a 10-unit ray straight down. Sets parkcheck when
 * the hit collider is tagged park.
 */
using UnityEngine;

public class busstopcntrl : MonoBehaviour {
	private RaycastHit hit;
	
	public bool parkcheck;
	
	void Start () {
		InvokeRepeating("check", 5, 1.5f);
	}
	
	void check () {
		Vector3 forward = transform.position;
		// A miss keeps the last value.
		if (Physics.Raycast(forward, -Vector3.up, out hit, 10f)) {
			
			Debug.DrawLine (forward, hit.point,Color.white);
			if(hit.collider.tag == "park")
			{
				parkcheck = true;

			}
			else
			{
				parkcheck = false;
			}

		}
	}
	
}
