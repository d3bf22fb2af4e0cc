/*
 * Maps touch drags over a Camrotator-tagged object, found by a ray from the HUD camera, onto the
 * orbit of CarCameras. Horizontal drag turns yaw, vertical drag tilts pitch and changes height,
 * and a two-finger pinch changes distance. The touch path runs only while the local
 * touchControlEnabled is true.
 */
using UnityEngine;

public class CamRotation : MonoBehaviour {
	public CarCameras MainCamera;
	public Camera HUDCAM;
	RaycastHit hit;
	float touchDelta;
	
	Vector2 prevDist = new Vector2(0,0);
	Vector2 curDist = new Vector2(0,0);
	
	// Use this for initialization
	void Start () {
		// Each camera reference falls back to the scene object named MainCamera or HUDCam when it
		// is not set in the inspector.
		if(MainCamera == null)
		{
			MainCamera = GameObject.Find("MainCamera").GetComponent<CarCameras>();
		}
		if(HUDCAM == null)
		{
			HUDCAM = GameObject.Find("HUDCam").GetComponent<Camera>();
		}
	}
	
	// Update is called once per frame
	void Update () {


		bool touchControlEnabled = false;
		if(Input.touchCount > 0&&touchControlEnabled)
		{
			foreach(Touch t in Input.touches)
			{
				Ray r = HUDCAM.ScreenPointToRay(t.position);
				if(Physics.Raycast(r, out hit))
				{
					if(t.phase == TouchPhase.Moved)
					{
						if(hit.transform.tag == "Camrotator")
						{
							MainCamera.yawAngle += t.deltaPosition.x;
							// Dragging up 20 pixels adds 3 to pitch and lowers height by 1.8;
							// pitch stays in -15..0 and height in 3..12.
							MainCamera.pitchAngle = Mathf.Clamp(MainCamera.pitchAngle + 0.15f *t.deltaPosition.y, -15, 0);

							MainCamera.height = Mathf.Clamp(MainCamera.height - 0.09f *t.deltaPosition.y, 3 , 12);
							
							if(Input.touchCount > 1)
							{
								if(Input.GetTouch(0).phase == TouchPhase.Moved)
								{
									if(Input.GetTouch(1).phase == TouchPhase.Moved)
									{
										curDist = (Input.GetTouch (0).position - Input.GetTouch (1).position); //current distance between finger touches
										// Each finger's previous spot is its position minus its
										// deltaPosition. Example: fingers 100 pixels apart now and
										// 90 before give touchDelta 10, so distance drops by 1,
										// clamped to 12..22.
										prevDist = ((Input.GetTouch (0).position - Input.GetTouch (0).deltaPosition) - (Input.GetTouch (1).position - Input.GetTouch (1).deltaPosition)); //difference in previous locations using delta positions
										touchDelta = curDist.magnitude - prevDist.magnitude;

										MainCamera.distance = Mathf.Clamp(MainCamera.distance - 0.1f * touchDelta, 12 , 22);
									}
								}
							}
						}
					}
					
				}
			}
		}
	}
}
