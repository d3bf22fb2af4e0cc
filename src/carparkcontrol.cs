/*
 * Runs one timed bus-parking round. Start reads the level's time and score targets, then starts
 * repeating one-second invokes that count the clock down, poll the four wheel parking flags and
 * watch the static gameover flag. Update sets gameover when the clock runs out or after three
 * obstacle hits, and in one-on-one mode CheckAIBusParked sets it when the rival parks. gameend
 * then reports a loss to target once. Parking first calls busparked instead, which cancels the
 * loss check, scores the level and reports a win.
 */
using UnityEngine;
using System.Collections;

public class carparkcontrol : MonoBehaviour
{
	/// <summary>
	/// Parking sensors of the player's bus; checkbusparked needs all four flags true at the same
	/// time.
	/// </summary>
	public busstopcntrl wheel1;
	public busstopcntrl1 wheel2;
	public busstopcntrl2 wheel3;
	public busstopcntrl3 wheel4;
	
	/// <summary>
	/// The rival's four sensors, polled only in one-on-one mode by CheckAIBusParked.
	/// </summary>
	public AiCarParkingOne aiWheel1;
	public AiCarParkingTwo aiWheel2;
	public AiCarParkingThree aiWheel3;
	public AiCarParkingFour aiWheel4;
	/// <summary>
	/// The bus counts as parked only while this dragForce is exactly 0.
	/// </summary>
	public AerodynamicResistance force;
	private bool parked;
	
	public MobileCarController carController;
	/// <summary>
	/// Obstacle hits this round, reset to 0 in Start and capped at 3 in Update, where reaching 3
	/// ends the round.
	/// </summary>
	public static int healthCount;
	public SpriteRenderer healthbar1,healthbar2,healthbar3;
	public static bool gameover;
	/// <summary>
	/// Seconds left on the clock, set by levelcheck and lowered by one each second by counttime.
	/// </summary>
	public static int time;
	public static int totalTime;
	public int minute;
	public int seconds;
	public ScoreManager score;
	public GameObject target;
	MatchManager M;
	public static int LoadedLevel;
	public int levelnumber;
	/// <summary>
	/// While true, Update rewrites the clock text every frame; the win and loss paths both clear
	/// it, which freezes the shown time.
	/// </summary>
	public static bool timemode;
	public GUIText timed;
	/// <summary>
	/// True while the next obstacle hit counts; cleared after a counted hit and set again three
	/// seconds later by wait.
	/// </summary>
	public bool damaged;
	public GameObject area;
	/// <summary>
	/// Reason text set by Update, either "Time Out" or "Damage".
	/// </summary>
	public string res;
	// Use this for initialization
	void Start ()
	{
		LoadedLevel = Application.loadedLevel;
		Time.timeScale = 1f;
		timemode = true;
		damaged = true;
		res = string.Empty;
		M = FindObjectOfType(typeof(MatchManager)) as MatchManager;
		if (target==null)
		{
			target = M.gameObject;
		}
	 healthCount = 0;
	 gameover = false;
		// levelcheck must run before totalTime is copied, because it sets time; a levelnumber
		// outside 1 to 40 leaves time and the score targets at whatever values they already held.
		levelcheck();
	 totalTime = time;
	// All checks start one second in and repeat each second, and each is cancelled by name once
	// its job is done.
	InvokeRepeating("counttime",1f,1f);	
	InvokeRepeating("checkbusparked",1f,1f);
	InvokeRepeating("gameend",1f,1f);
		if (PlayerPrefs.GetString("Mode") == "oneOnOneMode")
		{
			InvokeRepeating("CheckAIBusParked", 1f, 1f);
		}
	}
	
	void levelcheck()
	{
		FlurryHelper.LogEvent("Start Screen");
		if(PlayerPrefs.GetString("Mode").CompareTo("oneOnOneMode")!=0)
		{
			FlurryHelper.LogEvent("Start Screen - Parking");
		}
		else
		{
			FlurryHelper.LogEvent("Start Screen - One-on-One");
		}
		// Every level gets 90 seconds; only the centpercentage target differs between levels.
		switch(levelnumber)
		{
			case 1:
				time = 90;
				ScoreManager.centpercentage = 5000;
			break;
			case 2:
				time = 90;
				ScoreManager.centpercentage = 5500;
				break;
			case 3:
				time = 90;
				ScoreManager.centpercentage = 5500;
				break;
			case 4:
				time = 90;
				ScoreManager.centpercentage = 5400;
				break;
			case 5:
				time = 90;
				ScoreManager.centpercentage = 5400;
				break;
			case 6:
				time = 90;
				ScoreManager.centpercentage = 5600;
				break;
			case 7:
				time = 90;
				ScoreManager.centpercentage = 5500;
				break;
			case 8:
				time = 90;
				ScoreManager.centpercentage = 5300;
				break;
			case 9:
				time = 90;
				ScoreManager.centpercentage = 5400;
				break;
			case 10:
				time = 90;
				ScoreManager.centpercentage = 5400;
				break;
			case 11:
				time = 90;
				ScoreManager.centpercentage = 5600;
				break;
			case 12:
				time = 90;
				ScoreManager.centpercentage = 5500;
				break;
			case 13:
				time = 90;
				ScoreManager.centpercentage = 5400;
				break;
			case 14:
				time = 90;
				ScoreManager.centpercentage = 5300;
				break;
			case 15:
				time = 90;
				ScoreManager.centpercentage = 5300;
				break;
			case 16:
				time = 90;
				ScoreManager.centpercentage = 5400;
				break;
			case 17:
				time = 90;
				ScoreManager.centpercentage = 5400;
				break;
			case 18:
				time = 90;
				ScoreManager.centpercentage = 5400;
				break;
			case 19:
				time = 90;
				ScoreManager.centpercentage = 5400;
				break;
			case 20:
				time = 90;
				ScoreManager.centpercentage = 5100;
				break;
			case 21:
				time = 90;
				ScoreManager.centpercentage = 5100;
				break;
			case 22:
				time = 90;
				ScoreManager.centpercentage = 5400;
				break;
			case 23:
				time = 90;
				ScoreManager.centpercentage = 5100;
				break;
			case 24:
				time = 90;
				ScoreManager.centpercentage = 5200;
				break;
			case 25:
				time = 90;
				ScoreManager.centpercentage = 5200;
				break;
			case 26:
				time = 90;
				ScoreManager.centpercentage = 5000;
				break;
			case 27:
				time = 90;
				ScoreManager.centpercentage = 5100;
				break;
			case 28:
				time = 90;
				ScoreManager.centpercentage = 5000;
				break;
			case 29:
				time = 90;
				ScoreManager.centpercentage = 5000;
				break;
			case 30:
				time = 90;
				ScoreManager.centpercentage = 5000;
				break;
			case 31:
				time = 90;
				ScoreManager.centpercentage = 5700;
				break;
			case 32:
				time = 90;
				ScoreManager.centpercentage = 5600;
				break;
			case 33:
				time = 90;
				ScoreManager.centpercentage = 5600;
				break;
			case 34:
				time = 90;
				ScoreManager.centpercentage = 5600;
				break;
			case 35:
				time = 90;
				ScoreManager.centpercentage = 5600;
				break;
			case 36:
				time = 90;
				ScoreManager.centpercentage = 5500;
				break;
			case 37:
				time = 90;
				ScoreManager.centpercentage = 5500;
				break;
			case 38:
				time = 90;
				ScoreManager.centpercentage = 5600;
				break;
			case 39:
				time = 90;
				ScoreManager.centpercentage = 5400;
				break;
			case 40:
				time = 90;
				ScoreManager.centpercentage = 5000;
				break;
			default:
			break;
		}
		// The lower threshold is half the top one; for level 2, 5500 gives 2750.
		ScoreManager.percentage = ScoreManager.centpercentage/2;
	}
	
	/// <summary>
	/// The area object is shown while the bus is inside a "reached" trigger and hidden again when
	/// it leaves.
	/// </summary>
	void OnTriggerStay(Collider obs)
	{
	
		if(obs.gameObject.tag == "reached")
		{
			area.SetActive(true);
		}
	}
	void OnTriggerExit(Collider obs)
	{
	
		if(obs.gameObject.tag == "reached")
		{
			area.SetActive(false);
		}
	}
	
	void OnCollisionEnter(Collision obs)
	{
		if(!gameover)
		{
				if(obs.gameObject.tag == "Obstacles")
				{
					// Hits during the three-second window after a counted hit are ignored.
					if(damaged)
					{
						
							healthCount+=1;
							// Each counted hit swaps to the next health sprite; the third hides
							// the last sprite and leaves damaged set, and Update then ends the
							// round.
							switch(healthCount)
							{
								case 1: 
										healthbar1.enabled = false;
										healthbar2.enabled = true;
										damaged = false;
										StartCoroutine("wait");
										break;
								case 2:
										healthbar2.enabled = false;
										healthbar3.enabled = true;
										damaged = false;
										StartCoroutine("wait");
										break;
								case 3:
										healthbar3.enabled = false;
										break;
								default:
										break;
							}
						
					}
				}
		}
	}
	System.Collections.IEnumerator wait()
	{
		yield return new WaitForSeconds(3f);
		damaged=true;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Example: time 65 gives minute 1 and seconds 5, which the padded branch below shows as "1
		// : 05".
		minute = time/60;
		seconds = time%60;
		
		// Clamping to 0 keeps the shown clock from reading negative.
		if(time <= 0)
		{
			time = 0;
			CancelInvoke("counttime");
			res = "Time Out";
			gameover=true;
		}
		if(parked)
		{
			CancelInvoke("checkbusparked");
		}
		if(healthCount>=3)
		{
			healthCount = 3;
			res = "Damage";
			gameover = true;
		}
		if(timemode)
		{
			timed.fontStyle = FontStyle.Normal;
			if(seconds>9)
			{
				timed.text = string.Empty+minute + " : "+seconds;
			}
			else
			{
				timed.text = string.Empty+minute + " : 0"+seconds;
			}
		}
		
		
	}
	
	void counttime()
	{
		
		time--;
		
	}
	
	void checkbusparked()
	{
		// Player win condition: all four sensors report parked and the bus has no drag force;
		// polling stops after the first success.
		if(wheel1.parkcheck && wheel2.parkcheck1 && wheel3.parkcheck2 && wheel4.parkcheck3 && force.dragForce == 0f)
        {
			parked = true;
			busparked();
			CancelInvoke("checkbusparked");
		}	
	}

	void CheckAIBusParked()
	{
		// The rival parking first only sets gameover; gameend reports the loss on its next tick.
		if (aiWheel1.aiParkCheck1 && aiWheel2.aiParkCheck2 && aiWheel3.aiParkCheck3 && aiWheel4.aiParkCheck4)
		{
			gameover = true;
			Debug.Log("CheckAIBusParked");
			CancelInvoke("CheckAIBusParked");
		}
	}
	
	void gameend()
	{
		if(gameover)
		{
			// Any gameover with fewer than three hits, including the rival parking first, is
			// stored as "Time Out". Stored before gamelost, which reports it.
			if(healthCount >= 3)
				PlayerPrefs.SetString("ReasonToLose","Damage");
			else
				PlayerPrefs.SetString("ReasonToLose","Time Out");
			// gameend cancels itself below, so the loss message is sent at most once.
			target.SendMessage("gamelost",SendMessageOptions.DontRequireReceiver);
			timemode = false;
			CancelInvoke("counttime");
			CancelInvoke("checkbusparked");
			carController.enabled = false;
			LoadedLevel = Application.loadedLevel;
			CancelInvoke("gameend");
		}
	}
	
	void busparked()
	{
		timemode = false;
		// Clearing gameover and cancelling gameend here means a later timeout, crash or rival park
		// can no longer reach gameend after the win.
		gameover = false;
		parked = false;
		CancelInvoke("counttime");
		CancelInvoke("gameend");
		score.Scoremanager(levelnumber);
		carController.enabled = false;
		LoadedLevel = Application.loadedLevel;
		// While the achievement is not yet earned, each crash-free win adds one to NoCrashCount;
		// the tenth unlocks it and sets FlawlessStreak to 1, which stops further counting.
		if (healthCount == 0 && PlayerPrefs.GetInt("FlawlessStreak") == 0)
		{
			PlayerPrefs.SetInt("NoCrashCount", PlayerPrefs.GetInt("NoCrashCount",0) + 1);
			if (PlayerPrefs.GetInt("NoCrashCount", 0) == 10 && PlayerPrefs.GetInt("FlawlessStreak", 0) == 0)
			{
				PlayerPrefs.SetInt("FlawlessStreak", 1);
				FlurryHelper.LogEvent("Achievement - Flawless Streak");
				PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_PLACEHOLDER", true);
			}
		}
		Debug.Log("NoCrashCount: " + PlayerPrefs.GetInt("NoCrashCount", 0));

		// Counts this win toward the rate-us prompt before the win is reported.
		rateuscount.ShowRateUsPopUps();

		Debug.Log("Win "+ M.level);
		Debug.Log("Stars Achieved "+ ScoreManager.stars.ToString());
		target.SendMessage("gamewin",SendMessageOptions.DontRequireReceiver);
		MopubAds.InterstitialEventOccurred();
	}
	
}
