/*
 * Spins the garage display. A finger dragged across a Camrotator-tagged object, hit by a ray from
 * GarageCam, turns local yaw; with no touches, the object turns by itself 0.3 degrees per frame.
 * When rotateToDefault is set, Update eases the rotation back to 0 (or 360) on each axis, and
 * hideCab resets the object and hides it.
 */
using UnityEngine;
using System.Collections;

public class GarageRotator : MonoBehaviour {
	public Camera GarageCam;
	RaycastHit hit;
	public bool rotateToDefault;
	float speed = 0.3f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(Input.touchCount > 0)
		{
			foreach(Touch t in Input.touches)
			{
				Ray r = GarageCam.ScreenPointToRay(t.position);
				if(Physics.Raycast(r, out hit))
				{
					if(t.phase == TouchPhase.Moved)
					{
						if(hit.transform.tag == "Camrotator")
						{
							// Dragging 10 pixels right lowers yaw by 10 degrees; the checks below
							// bring a value past 0 or 360 back into that range.
							transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y - t.deltaPosition.x, transform.localEulerAngles.z);
							if(transform.localEulerAngles.y > 360)
							{
								transform.localEulerAngles = new Vector3(transform.localEulerAngles.x,transform.localEulerAngles.y - 360,transform.localEulerAngles.z);
							}
							else if(transform.localEulerAngles.y < 0)
							{
								transform.localEulerAngles = new Vector3(transform.localEulerAngles.x,transform.localEulerAngles.y + 360,transform.localEulerAngles.z);
							}
						}
					}
				}
			}
		}
		else
		{
			if(!rotateToDefault)
			{
				// The step is per frame, not per second, so the idle spin speed follows the frame
				// rate.
				transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, (transform.localEulerAngles.y - speed)%360, transform.localEulerAngles.z);
				if(transform.localEulerAngles.y > 360)
				{
					transform.localEulerAngles = new Vector3(transform.localEulerAngles.x,transform.localEulerAngles.y - 360,transform.localEulerAngles.z);
				}
				else if(transform.localEulerAngles.y < 0)
				{
					transform.localEulerAngles = new Vector3(transform.localEulerAngles.x,transform.localEulerAngles.y + 360,transform.localEulerAngles.z);
				}
			}
		}
		if(rotateToDefault)
		{
			// Runs after the touch code, so it overrides a drag in the same frame. A y above 180
			// heads to 360, otherwise to 0, whichever is the shorter way round; x and z go to 0.
			// The rate is y clamped to 1..15, times deltaTime: at y 200 it is 15×deltaTime, at y
			// 10 it is 10×deltaTime.
			transform.localEulerAngles = Vector3.Lerp(transform.localRotation.eulerAngles,new Vector3(0, transform.localRotation.eulerAngles.y > 180 ? 360 : 0, 0) , Mathf.Clamp(transform.localRotation.eulerAngles.y,1,15)*Time.deltaTime);
		}
	}
	public void hideCab()
	{
		rotateToDefault=false;
		gameObject.transform.localPosition=new Vector3(0,0,0);
		gameObject.transform.localEulerAngles=new Vector3(0,0,0);
		gameObject.SetActive(false);
	}
	/// <summary>
	/// Sets the shared GarageScript.canChange flag and stops this object's Animation component.
	/// </summary>
	public void canchange(){GarageScript.canChange=true;gameObject.GetComponent<Animation>().enabled=false;}
	public void cannotchange(){GarageScript.canChange=false;}
	public void smokeOn()
	{
	}
	public IEnumerator smokeOff()
	{
		yield return new WaitForSeconds(0.2f);
	}
}
