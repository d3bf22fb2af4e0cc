/*
 * Every 1.5 seconds after a 5-second delay, a 10-unit downward raycast sets parkcheck3 to whether
 * the hit is tagged park.
 */
using UnityEngine;

public class busstopcntrl3 : MonoBehaviour {
	private RaycastHit hit;
	public bool parkcheck3;
	
	void Start () {
		InvokeRepeating("check", 5, 1.5f);
	}
	
	void check () {
		Vector3 forward = transform.position;
		// Misses keep the old value.
		if (Physics.Raycast(forward, -Vector3.up, out hit, 10f)) {
			Debug.DrawLine (forward, hit.point,Color.white);
			if(hit.collider.tag == "park")
			{
				parkcheck3 = true;

			}
			else
			{
				parkcheck3 = false;
			}

		}
	}
	
}
