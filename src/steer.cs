/*
 * Turns a steering-wheel graphic from horizontal input while the car controller reports full left
 * or right steering. Otherwise it eases the wheel back to upright.
 */
using UnityEngine;

public class steer : MonoBehaviour {
	
	public AxisCarController steers;
	private bool driving = true;
	public static float turnAngle = 0;

	Camera HUDCam;
	// Use this for initialization
	void Start () {
		HUDCam = GameObject.Find("HUDCam").camera;
			
	}
	
	// Update is called once per frame
	void Update () {
		
		if ((steers.steering == -1f) || (steers.steering == 1f)) {
			driving = true;
		} else {
			driving = false;
		}
		if(driving)
		{
			turnAngle -= Input.GetAxis("Horizontal") * 100 * Time.deltaTime;	
			
			// Limits the wheel to ±150 degrees. turnAngle is static, so every instance shares it.
			turnAngle = Mathf.Clamp(turnAngle, -150, 150);
			transform.localEulerAngles = new Vector3(0, 0, turnAngle);		
			
		} else {
			turnAngle = 0;
			
			// Interpolating at 5× deltaTime per frame returns the wheel to zero smoothly.
			transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(0, 0, turnAngle), Time.deltaTime * 5 );
			
		}
	}
}
