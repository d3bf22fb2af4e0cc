/*
 * Letterboxes or pillarboxes the attached camera so its visible area keeps the target aspect
 * ratio; Start sets the target and calls changeres once.
 */
using UnityEngine;

public class Resolution : MonoBehaviour {
	
	public float targetaspect;
	public float windowaspect;
	public float scaleheight;
	public bool entered;
	// Use this for initialization
	void Start () {

		targetaspect = 1.6666666f;
		changeres();
				     }
	
	// Update is called once per frame
	void Update () {
  
	
	}

	// set camera view port accoding to the resolutions
	public void changeres()
	{
		
		windowaspect = (float)Screen.width / (float)Screen.height;
		float scaleheight = windowaspect / targetaspect;
		Camera cam = GetComponent<Camera>();
		// Example: a 4:3 screen gives 1.333 / 1.667 = 0.8, so the view spans full width at 80%
		// height, centred at y = 0.1.
		if (scaleheight < 1.0f)
		{
			Rect rect = cam.rect;

			rect.width = 1.0f;
			rect.height = scaleheight;
			rect.x = 0;
			rect.y = (1.0f - scaleheight) / 2.0f;

			cam.rect = rect;
		}
		else if (scaleheight > 1.0f)
		{
			float scalewidth = 1.0f / scaleheight;

			Rect rect = cam.rect;

			rect.width = scalewidth;
			rect.height = 1.0f;
			rect.x = (1.0f - scalewidth) / 2.0f;
			rect.y = 0;

			cam.rect = rect;
		}

	}
}
