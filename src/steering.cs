/*
 * Turns a wheel graphic. Raw horizontal input rotates it about one degree per frame, and full
 * steering from AxisCarController adds a timed rotation. Any other steering value snaps the wheel
 * back to zero.
 */
using UnityEngine;

public class steering : MonoBehaviour {
	
	
	private const int rotAngle = 270; 
	private const float ONE_UPON_ROTANGLE = 1.0f / rotAngle;
	
	public float firstAngle; 
	public float myFirstAngle;
	public float previousAngle;
	public float angleSum;
	
	public Transform myTransform;
	
	public GameObject myGO;
	private bool stoppedBlinking = false;
	
	
	public float maxTurnAngle = 40;
	public bool RemoveSteeringControl=false;
	
	public AxisCarController steer;
	Camera HUDCam;
	
	// Use this for initialization
	void Start () {
		HUDCam = GameObject.Find("HUDCam").camera;
		InvokeRepeating("CheckWheel",0.1f,0.033333335f);

	}
	public float anglerotate=0f;
	void CheckWheel(){
		
		
		
	}
	// Update is called once per frame
	void Update () {
		// This rotation is overwritten in the same frame when steering is neither 1 nor -1.
		myTransform.Rotate(0,0,-Input.GetAxisRaw("Horizontal"));
		float wheelangle;
		float wheelVelocity=0f;
		
		wheelangle=transform.eulerAngles.z;
		if( steer.steering == 1f)
		{
			wheelangle=-maxTurnAngle;
			
			// With maxTurnAngle 40, steering 1 turns the wheel by -72 degrees per second.
			myTransform.Rotate (0,0,wheelangle*1.8f*Time.deltaTime);
			
			
			
		}
		else if( steer.steering == -1f )
		{
			
			// The opposite sign gives +72 degrees per second for the default maxTurnAngle.
			wheelangle=maxTurnAngle;
		
			myTransform.Rotate (0,0,wheelangle*1.8f*Time.deltaTime);
			
		
		}
		else
		{
			wheelangle=0;
			// Setting the rotation directly drops any turn accumulated so far.
			myTransform.rotation=Quaternion.Euler(0,0,wheelangle);
		}
	}
	
	
	
}
