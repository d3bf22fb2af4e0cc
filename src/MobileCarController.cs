/*
 * Turns on-screen touches into the throttle, brake, steering and gear inputs the base controller
 * requests through GetInput, and runs a step-by-step tutorial of boards and marker objects. Each
 * GetInput call zeroes the inputs, hit-tests every active touch against each button texture, and
 * dims any button that is pressed. After the loop, every button not pressed in this call goes back
 * to its released alpha. Steering comes from the static angle of the Rotator3 wheel, not from a
 * touch. Changetut hides one tutorial step's objects and shows the next, and the last step saves a
 * completion flag.
 */
using UnityEngine;
using System.Collections;


public class MobileCarController : CarController {

	/// <summary>
	/// Serializable so each button's texture and its two alpha levels can be set in the Inspector.
	/// </summary>
	[System.Serializable]
	public class TouchButton {
		public GUITexture texture; 
		public float alphaButtonDown = 0.2f; // alpha of touch button when being touched
		public float alphaButtonReleased = 0.3f; // alpha of touch button when not being touched
	}
	
	// buttons
	public TouchButton throttleButton;
	public TouchButton brakeButton;
	public TouchButton handbrakeButton;
	public TouchButton gearUpButton;
	public TouchButton gearDownButton;
	public Rotator3 SteeringWheel;
	public CarCameras cam1;
	public static int pedalcount;
	public static int brakecount;
	public GameObject pedalboard,pedalmark,brakeboard,brakemark,steerboard,steermark,Damageboard;
	public string  pcount;
    /// <summary>
    /// Static and reset to false at the start of every GetInput call, then set true only while a
    /// touch is on the brake button, so it means "brake held this frame".
    /// </summary>
    public static bool Reverse=false;
    public float scaleup;
    public float scaledown;
    public int count=0;
    /// <summary>
    /// Static, so the damage board is shown at most once per run of the app, across all instances.
    /// </summary>
    public static bool doneOnce;

    public static string mouse1= "a";
    protected override void GetInput (out float throttleInput, out float brakeInput, out float steerInput, out float handbrakeInput, out float clutchInput, out int targetGear) {

        // Setup inputs
        clutchInput = 0f;

        // The wheel angle is divided by 270, so an angle of 135 gives a steer input of 0.5.
        steerInput = Rotator3.anglerotate / 270;

        throttleInput = 0f;
		brakeInput = 0f;
		handbrakeInput = 0f;
		bool isGearUpButtonPressed = false;
		bool isGearDownButtonPressed = false;
		Reverse = false;
	
		// check how many fingers are touching the screen
		for (int i = 0; i < Input.touchCount; ++i) {
			Touch touch = Input.GetTouch(i);
			
			// check throttle
			
			if (touch.phase != TouchPhase.Canceled && throttleButton != null && throttleButton.texture != null && throttleButton.texture.HitTest(touch.position)) {
                throttleInput = 1f;
                if (throttleInput > 0)
                {
                    // When an object named Bus_BodyAI exists, touching the throttle enables its
                    // splineMove component.
                    if (GameObject.Find("Bus_BodyAI"))
                    {
                        GameObject.Find("Bus_BodyAI").GetComponent<SWS.splineMove>().enabled = true;
                        Debug.Log("sds");
                    }
                }
                Color color = throttleButton.texture.color;
				color.a = throttleButton.alphaButtonDown;
				throttleButton.texture.color = color;
			}
			


			// check brake
			if (touch.phase != TouchPhase.Canceled && brakeButton != null && brakeButton.texture != null && brakeButton.texture.HitTest(touch.position)) {
				brakeInput = 1f;
                Reverse = true;
				Color color = brakeButton.texture.color;
				color.a = brakeButton.alphaButtonDown;
				brakeButton.texture.color = color;

			}

			// check handbrake
			if (touch.phase == TouchPhase.Began &&handbrakeButton != null && handbrakeButton.texture != null && handbrakeButton.texture.HitTest(touch.position) && !MatchManager.paused) {
                cam1.i++;
                // The index wraps after 2, so cameras cycle 0, 1, 2, 0: an index of 2 becomes 3
                // and is reset to 0.
                if (cam1.i == 3)
                {
                    cam1.i = 0;
                }

                cam1.SetCamera(cam1.i);
			}


			// check gear up
			if (touch.phase == TouchPhase.Began &&gearUpButton != null && gearUpButton.texture != null && gearUpButton.texture.HitTest(touch.position)) {
				isGearUpButtonPressed = true;
				Color color1 = gearUpButton.texture.color;
				color1.a = gearUpButton.alphaButtonDown;
				gearUpButton.texture.color = color1;
			}


			// check gear down
			if (touch.phase == TouchPhase.Began &&gearDownButton != null && gearDownButton.texture != null && gearDownButton.texture.HitTest(touch.position)) {
				isGearDownButtonPressed = true;
			    Color color1 = gearDownButton.texture.color;
				color1.a = gearDownButton.alphaButtonDown;
				gearDownButton.texture.color = color1;
			}
		}
		
		// extra gears
		targetGear = drivetrain.gear;
		// Pressing both gear buttons in one frame cancels out and keeps the current gear.
		if (isGearUpButtonPressed && !isGearDownButtonPressed) {
			targetGear ++;
		} else if (isGearDownButtonPressed && !isGearUpButtonPressed) {
			targetGear --;
		}

		// Throttle and brake are floats set only to 0 or 1, so a value below float.Epsilon means
		// the button was not touched this call.
		if (throttleButton != null && throttleButton.texture != null && throttleInput < float.Epsilon) {
			Color color = throttleButton.texture.color;
			color.a = throttleButton.alphaButtonReleased;
			throttleButton.texture.color = color;
		}
		
		if (brakeButton != null && brakeButton.texture != null && brakeInput < float.Epsilon) {
			Color color = brakeButton.texture.color;
			color.a = brakeButton.alphaButtonReleased;
			brakeButton.texture.color = color;
		}
		
		if (gearUpButton != null && gearUpButton.texture != null && !isGearUpButtonPressed) {
			Color color = gearUpButton.texture.color;
			color.a = gearUpButton.alphaButtonReleased;
			gearUpButton.texture.color = color;
		}
		
		if (gearDownButton != null && gearDownButton.texture != null && !isGearDownButtonPressed) {
			Color color = gearDownButton.texture.color;
			color.a = gearDownButton.alphaButtonReleased;
			gearDownButton.texture.color = color;
		}
		
	}
	private void Changetut(int TutNo)
	{
		// Stops a DamageActive that is still in its two-second wait; the braketut repeat from
		// InvokeRepeating is not a coroutine and keeps running.
		StopAllCoroutines();
		// Any value other than 1, 2 or 3 does nothing beyond stopping coroutines.
		switch (TutNo)
		{
			
			case 1:
				PadleDeactive();
				BreakActive();
				break;
		
			case 2:
				BreakDeActive();
				StearActive();
				break;
			case 3:
				StearDeActive();
				StartCoroutine(DamageActive());
				break;
		
		}
	}
	void PadleDeactive()
	{
		pedalmark.SetActive(false);
		pedalboard.SetActive(false);
	}
	void BreakActive()
	{
        MatchManager.pedaled = true;
		brakemark.SetActive(true);
		// braketut first runs after 1.5 seconds and then every second after that.
		InvokeRepeating("braketut", 1.5f, 1f);
		brakeboard.SetActive(true);
	}
	void BreakDeActive()
	{
		brakemark.SetActive(false);
		brakeboard.SetActive(false);
	}
	void StearActive()
	{
        MatchManager.braked = true;
        // Shows the pedal mark again next to the steering objects, but keeps the pedal board
        // hidden.
        pedalmark.SetActive(true);
		pedalboard.SetActive(false);
		steermark.SetActive(true);
		steerboard.SetActive(true);
	}
	void StearDeActive()
	{
		steermark.SetActive(false);
		steerboard.SetActive(false);
		pedalmark.SetActive(false);
		pedalboard.SetActive(false);
		brakemark.SetActive(false);
		brakeboard.SetActive(false);
	}
	
	/// <summary>
	/// Saves TutDone as 1 on every call, then hides the damage board two seconds later, even if
	/// this call did not show it.
	/// </summary>
	IEnumerator DamageActive()
	{
		if (!doneOnce)
		{
			Damageboard.SetActive(true);
			doneOnce = true;
		}
		PlayerPrefs.SetInt("TutDone", 1);
		PlayerPrefs.Save();
		yield return new WaitForSeconds(2);
		Damageboard.SetActive(false);
	}
	void braketut()
	{
		// Because the repeat is never cancelled, this check limits the pulse to the time the brake
		// mark is active.
		if (brakemark.activeSelf)
		{
			// ScaleFrom starts the mark at (1.5, 1.5, 1) and animates it back to its set scale
			// over 1.5 seconds.
			iTween.ScaleFrom(brakemark, new Vector3(1.5f, 1.5f, 1f), 1.5f);
		}
	}
}
