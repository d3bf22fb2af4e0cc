/*
 * Saves the camera's distance, yaw, pitch and height to PlayerPrefs and restores them, so a custom
 * view persists between sessions.
 */
using UnityEngine;

public class SetCustomCam : MonoBehaviour {
	public CarCameras MainCamera;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void ChangeDefault()
	{
		PlayerPrefs.SetFloat ("customDistance", MainCamera.distance);	
		PlayerPrefs.SetFloat ("customYawAngle", MainCamera.yawAngle);	
		PlayerPrefs.SetFloat ("customPitchAngle", MainCamera.pitchAngle);	
		PlayerPrefs.SetFloat ("customHeight", MainCamera.height);	

	}

	void ResetCam()
	{
		// The defaults 22, 7, 0 and -6 apply when no custom value has been saved yet.
		MainCamera.distance = PlayerPrefs.GetFloat ("customDistance",22);	
		MainCamera.height = PlayerPrefs.GetFloat ("customHeight",7);	
		MainCamera.yawAngle = PlayerPrefs.GetFloat ("customYawAngle",0f);	
		MainCamera.pitchAngle = PlayerPrefs.GetFloat ("customPitchAngle",-6);	
		
	}
}
