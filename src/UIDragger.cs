/*
 * While UIController allows dragging, moves this HUD control to follow the pointer.
 */
using UnityEngine;

public class UIDragger : MonoBehaviour {
	
	public Camera HUDCAM;	
	public UIController UIC;
	
	
	// Use this for initialization
	void Start () {
		
	
	}
	
	// Update is called once per frame
	void Update () {
			
	}
	
	void OnMouseDrag()
	{
		if(UIC.draggable)
		{
			// The pointer is clamped to 5%–95% of screen width and 5%–about 42% (1/2.4) of height.
			// A z of 1 puts the control one unit in front of the HUD camera.
			transform.position = HUDCAM.ScreenToWorldPoint(new Vector3 ( 
			                                              Mathf.Clamp( Input.mousePosition.x, (Screen.width/20), (Screen.width*0.95f) ), 
			                                              Mathf.Clamp ( Input.mousePosition.y, (Screen.height/20), (Screen.height/2.4f) ),1)
			                                              );
		}
		
	}
}
