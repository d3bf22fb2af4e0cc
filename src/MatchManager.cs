/*
 * Runs the match lifecycle and the menu overlays around it. On each scene load, Awake resets the
 * static win, lose and pedal flags, may start an in-game ad, and picks which next-level button to
 * show. During a level, Escape or a focus change calls pause, which sets Time.timeScale to 0.
 * Resume, close, retry and the scene-loading methods set it back to 1, because the value carries
 * over into the next scene. gamewin and gamelost set the static wingame and lostgame flags, and
 * close, Update and OnApplicationFocus read them to choose an overlay. Level numbers are turned
 * into per-city match numbers at five levels per city.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class MatchManager : MonoBehaviour
{
    private static MatchManager instance;

    public GameObject SetON;

    public GameObject SetOFF;

    public GameObject data;

    public GameObject social;

    public GameObject social1;

    public GameObject lost;

    public GameObject win;

    public GameObject hudcam;

    public GameObject setcam;

    public GameObject pausepressed;

    public GameObject levl;

    public GameObject settin;

    public GameObject levels;

    /// <summary>
    /// Set by gamewin and cleared by Awake, retry, resume, levelselect and Escape, so close can
    /// return to the win overlay instead of gameplay.
    /// </summary>
    public static bool wingame;

    public static bool lostgame;

    public Resolution Res;

    public GameObject gameobj;

    public GameObject back;

    public GameObject setobj;

    public GameObject nextlvl;

    public GameObject gamecompleted;

    public string level;

    public string level1;

    /// <summary>
    /// Label sent as the Source value of the Replay event in retry.
    /// </summary>
    private string source;

    /// <summary>
    /// Records that gamelost or gamewin turned SoundController.isplayed off, so leaving the match
    /// (Awake, retry, levelselect, fromfirst) can turn it back on and clear this flag.
    /// </summary>
    public static bool inside;

    public bool completed;

    public GameObject pedalmarker;

    public GameObject pedalboard;

    /// <summary>
    /// True while the pause overlay is up; Escape then leaves to LevelSelection instead of pausing
    /// again.
    /// </summary>
    public static bool paused;

    public GameObject score;

    public GameObject loading;

    /// <summary>
    /// True while the settings panel is open on a selection screen; Escape on LevelSelection uses
    /// it to close the panel.
    /// </summary>
    public static bool settingclicked;

    /// <summary>
    /// Screen label that settingon sends as Source with its help event; set by Awake, pause,
    /// gamewin and gamelost.
    /// </summary>
    public static string path;

    public float scaleup;

    public float scaledown;

    public static bool pedaled;

    public static bool braked;

    public ScoreManager mobile;

    public GameObject nextenable;

    public GameObject nextdisable;

    public GameObject newCar;

    public CustomGoogleAd cga;

    public GameObject actTutorialScreen;

    public GameObject selectCityWin;

    public GameObject selectCityLost;

    public MobileCarController MCC;

    private GameObject right;

    private GameObject left;

    private GameObject blackright;

    private GameObject blackleft;

    private GameObject TotalStars;

    private GameObject SoundManager;

    /// <summary>
    /// Written by OnLevelWasLoaded: true after any scene whose name contains lvl is loaded, false
    /// after ModeSelect or LevelSelection, unchanged for other scenes.
    /// </summary>
    public static bool fromEnd;

	/// <summary>
	/// Unity runs this when the scene starts, so its resets apply to every scene that holds this
	/// component.
	/// </summary>
	private void Awake()
	{
		if (PlayerPrefs.GetInt("tutalreadyshown", 0) != 1 && actTutorialScreen != null)
		{
			actTutorialScreen.SetActive(true);
		}
		GameObject googleAdObject = GameObject.Find("CustomGoogleAd");
		if (googleAdObject != null)
		{
			this.cga = googleAdObject.GetComponent<CustomGoogleAd>();
		}
		// The ad check reads wingame and lostgame as the previous scene left them, because both
		// are only cleared a few lines below.
		if (this.cga != null && Application.loadedLevelName.Contains("lvl") && !MatchManager.wingame && !MatchManager.lostgame)
		{
			this.cga.showIngameAd();
		}
		// Frees assets left over from the previous scene before this one sets up.
		Resources.UnloadUnusedAssets();
		MatchManager.wingame = false;
		MatchManager.lostgame = false;
		this.completed = false;
		MatchManager.pedaled = false;
		MatchManager.braked = false;
		this.source = string.Empty;
		// Music is restored only if the previous match muted it and Onoffsound.switching is set,
		// but inside is cleared in either case.
		if (MatchManager.inside && Onoffsound.switching)
		{
			SoundController.isplayed = true;
			MatchManager.inside = false;
		}
		MatchManager.inside = false;
		// LevelSelection only shows its settings camera, and MainMenu gets no scene setup. Every
		// other scene starts the tutorial coroutine and sets the next-level button.
		if (Application.loadedLevelName == "LevelSelection")
		{
			this.loading.SetActive(false);
			this.setcam.SetActive(true);
			MatchManager.path = "Level Select Screen";
		}
		else if (Application.loadedLevelName != "MainMenu")
		{
			base.StartCoroutine("display");
			if (this.loading != null)
			{
				this.loading.SetActive(false);
			}
			MatchManager.path = string.Empty;
			// lvl40 has no following level, so the disabled next button is always shown there.
			if (Application.loadedLevelName == "lvl40")
			{
				this.nextdisable.SetActive(true);
				this.nextenable.SetActive(false);
			}
			else if (this.mobile != null && PlayerPrefs.GetInt(this.mobile.levellock) >= 1)
			{
				Debug.Log(this.mobile.levellock + " " + PlayerPrefs.GetInt(this.mobile.levellock));
				Debug.Log("enabled");
				this.nextdisable.SetActive(false);
				this.nextenable.SetActive(true);
			}
			else
			{
				Debug.Log("disabled");
				if (this.nextdisable != null)
				{
					this.nextdisable.SetActive(true);
				}
				if (this.nextenable != null)
				{
					this.nextenable.SetActive(false);
				}
			}
		}
		Input.multiTouchEnabled = true;
	}

	/// <summary>
	/// Finds the car controller, then waits 0.1 s on lvl1 or 2 s elsewhere. The wait uses scaled
	/// time, so a pause at timeScale 0 holds it. The pedal tutorial starts only on lvl1 while no
	/// TutDone key exists.
	/// </summary>
	private IEnumerator display()
	{
		this.MCC = (UnityEngine.Object.FindObjectOfType(typeof(MobileCarController)) as MobileCarController);
		if (Application.loadedLevelName == "lvl1")
		{
			yield return new WaitForSeconds(0.1f);
		}
		else
		{
			yield return new WaitForSeconds(2f);
		}
		if (Application.loadedLevelName == "lvl1" && !PlayerPrefs.HasKey("TutDone"))
		{
			this.pedalmarker.SetActive(true);
			this.scaleup = this.pedalmarker.transform.localScale.x;
			this.scaledown = 1.5f;
			// Calls pedaltut every second, starting after 1.5 s; it keeps repeating after the
			// marker is hidden, and each call then does nothing.
			base.InvokeRepeating("pedaltut", 1.5f, 1f);
			this.pedalboard.SetActive(true);
		}
		yield break;
	}

	/// <summary>
	/// Each tick makes the marker jump to 1.5 times its size in x and y and animate back to its
	/// current scale over 1.5 s.
	/// </summary>
	private void pedaltut()
	{
		if (Application.loadedLevelName == "lvl1" && this.pedalmarker.activeSelf)
		{
			iTween.ScaleFrom(this.pedalmarker, new Vector3(1.5f, 1.5f, 1f), 1.5f);
		}
	}

	private void OpenGarage()
	{
		Application.LoadLevel("Garage");
	}

	private void OpenSettings()
	{
		Application.LoadLevelAdditive("Settings");
	}

	/// <summary>
	/// In a level, Escape after a win or loss goes to LevelSelection. While paused it does the
	/// same, but first restores timeScale to 1, which pause had set to 0. Otherwise it opens the
	/// pause overlay.
	/// </summary>
	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (Application.loadedLevelName.Contains("lvl"))
			{
				if (MatchManager.wingame || MatchManager.lostgame)
				{
					if (this.cga != null)
					{
						this.cga.hideIngameAd();
					}
					MatchManager.wingame = false;
					MatchManager.lostgame = false;
					MoPubAndroid.hideBanner(true);
					Application.LoadLevel("LevelSelection");
				}
				else if (MatchManager.paused)
				{
					if (this.cga != null)
					{
						this.cga.hideIngameAd();
					}
					MatchManager.paused = false;
					Time.timeScale = 1f;
					MoPubAndroid.hideBanner(true);
					Application.LoadLevel("LevelSelection");
				}
				else
				{
					if (this.cga != null)
					{
						this.cga.hideIngameAd();
					}
					this.pause();
				}
			}
			// On LevelSelection, Escape closes an open settings panel instead of leaving the
			// screen.
			if (Application.loadedLevelName == "LevelSelection" && MatchManager.settingclicked)
			{
				this.close();
				MatchManager.settingclicked = false;
			}
		}
	}

	/// <summary>
	/// Pauses a running match when focus changes. It is skipped once the match is won or lost, and
	/// when the game is already paused, so the pause overlay is not rebuilt.
	/// </summary>
	private void OnApplicationFocus()
	{
		if (Application.loadedLevelName.Contains("lvl") && !MatchManager.wingame && !MatchManager.lostgame && !MatchManager.paused)
		{
			this.pause();
		}
	}

	/// <summary>
	/// In a level scene, both the first block and the else branch run, so every end and pause
	/// overlay is hidden behind the settings panel. The selection screens get their own layout.
	/// </summary>
	private void settingon()
	{
		FlurryHelper.LogEvent("Tutorial (Help)", new string[]
		{
			"Source",
			MatchManager.path
		});
		if (Application.loadedLevelName.Contains("lvl"))
		{
			this.setobj.SetActive(false);
			this.gameobj.SetActive(false);
		}
		if (Application.loadedLevelName == "LevelSelection" || Application.loadedLevelName == "CitySelection")
		{
			this.gameobj.SetActive(false);
			this.setobj.SetActive(false);
			MatchManager.settingclicked = true;
			this.levels.SetActive(false);
			this.levl.SetActive(false);
			this.settin.SetActive(true);
			this.SetON.SetActive(false);
			this.data.SetActive(true);
			this.SetOFF.SetActive(true);
			// These objects are stored before they are hidden because GameObject.Find only returns
			// active objects, and close needs them to show them again.
			this.right = GameObject.Find("Right");
			this.left = GameObject.Find("Left");
			this.blackright = GameObject.Find("BlackRight");
			this.blackleft = GameObject.Find("BlackLeft");
			this.TotalStars = GameObject.Find("TotalStars");
			if (this.right != null)
			{
				this.right.SetActive(false);
			}
			if (this.left != null)
			{
				this.left.SetActive(false);
			}
			if (this.TotalStars != null)
			{
				this.TotalStars.SetActive(false);
			}
		}
		else
		{
			this.SetON.SetActive(false);
			this.data.SetActive(true);
			this.SetOFF.SetActive(false);
			this.lost.SetActive(false);
			this.win.SetActive(false);
			this.social.SetActive(false);
			this.social1.SetActive(false);
			this.pausepressed.SetActive(false);
		}
	}

	/// <summary>
	/// Restores the overlay that fits the current state, checked in order. A level still in play
	/// goes back to the pause overlay, and the selection screens restore their level grid. A won
	/// match shows the win screen and a lost match the lose screen. Anything else resumes play at
	/// timeScale 1.
	/// </summary>
	private void close()
	{
		if (Application.loadedLevelName.Contains("lvl") && !MatchManager.wingame && !MatchManager.lostgame)
		{
			this.data.SetActive(false);
			this.SetON.SetActive(true);
			this.setobj.SetActive(true);
			this.SetOFF.SetActive(false);
			this.pausepressed.SetActive(true);
			this.gameobj.SetActive(true);
		}
		else if (Application.loadedLevelName == "LevelSelection" || Application.loadedLevelName == "CitySelection")
		{
			MatchManager.paused = false;
			if (this.right != null)
			{
				this.right.SetActive(true);
			}
			if (this.left != null)
			{
				this.left.SetActive(true);
			}
			if (this.TotalStars != null)
			{
				this.TotalStars.SetActive(true);
			}
			this.SetON.SetActive(true);
			this.SetOFF.SetActive(false);
			MatchManager.settingclicked = false;
			this.data.SetActive(false);
			this.levels.SetActive(true);
			this.levl.SetActive(true);
			this.settin.SetActive(false);
			this.gameobj.SetActive(true);
			this.setobj.SetActive(true);
			if (Application.loadedLevelName == "CitySelection")
			{
				// Calls Start directly so the component runs its setup again now that the grid is
				// active.
				GameObject.Find("Levels").GetComponent<BlipScript>().Start();
			}
		}
		else if (MatchManager.wingame)
		{
			MatchManager.paused = false;
			this.gameobj.SetActive(true);
			this.setobj.SetActive(true);
			if (this.cga != null)
			{
				this.cga.hideIngameAd();
			}
			this.score.SetActive(true);
			MoPubAndroid.hideBanner(false);
			this.SetON.SetActive(true);
			this.SetOFF.SetActive(false);
			this.win.SetActive(true);
			this.data.SetActive(false);
			this.social.SetActive(true);
		}
		else if (MatchManager.lostgame)
		{
			MatchManager.paused = false;
			this.gameobj.SetActive(true);
			this.setobj.SetActive(true);
			if (this.cga != null)
			{
				this.cga.hideIngameAd();
			}
			this.score.SetActive(true);
			MoPubAndroid.hideBanner(false);
			this.SetON.SetActive(true);
			this.SetOFF.SetActive(false);
			this.lost.SetActive(true);
			this.data.SetActive(false);
			this.social1.SetActive(true);
		}
		else
		{
			MatchManager.paused = false;
			if (this.cga != null)
			{
				this.cga.showIngameAd();
			}
			carparkcontrol.timemode = true;
			this.social.SetActive(false);
			this.social1.SetActive(false);
			this.setobj.SetActive(false);
			this.gameobj.SetActive(false);
			this.back.SetActive(false);
			MoPubAndroid.hideBanner(true);
			this.data.SetActive(false);
			this.hudcam.SetActive(true);
			Time.timeScale = 1f;
			this.SetON.SetActive(true);
			this.SetOFF.SetActive(false);
		}
	}

	/// <summary>
	/// Clears the end state, logs the replay with its source and match label, and reloads the
	/// current scene by build index.
	/// </summary>
	private void retry()
	{
		MatchManager.paused = false;
		if (this.cga != null)
		{
			this.cga.showIngameAd();
		}
		MatchManager.wingame = false;
		MatchManager.lostgame = false;
		this.loading.SetActive(true);
		FlurryHelper.LogEvent("Replay", new string[]
		{
			"Source",
			this.source
		});
		// Stays 0 if SelectedCity matches no city; otherwise it is five times the city's position,
		// for example Melbourne at index 3 gives 15.
		int cityOffset = 0;
		string[] cities = new string[]
		{
			"Perth",
			"Gabba",
			"Sydney",
			"Melbourne",
			"Napier",
			"Wellington"
		};
		if (PlayerPrefs.GetString("Mode", "parkingMode") == "parkingMode")
		{
			for (int i = 0; i < 6; i++)
			{
				if (PlayerPrefs.GetString("SelectedCity") == cities[i])
				{
					cityOffset = i * 5;
				}
			}
		}
		if (PlayerPrefs.GetString("Mode", "parkingMode") == "parkingMode")
		{
			// Turns the global level index into the in-city match number; e.g. carparkcontrol.LoadedLevel 16
			// in Sydney gives 16-10-4 = 2.
			PlayerPrefs.SetString("levelToReplay", PlayerPrefs.GetString("SelectedCity") + " - Start Match " + (carparkcontrol.LoadedLevel - cityOffset - 4).ToString());
		}
		else
		{
			// One-on-One levels are numbered from build index 35, so LoadedLevel 36 is logged as
			// match 2.
			PlayerPrefs.SetString("levelToReplay", "One-on-One Mode - Start Match " + (carparkcontrol.LoadedLevel - 34).ToString());
		}
		FlurryHelper.LogEvent(PlayerPrefs.GetString("levelToReplay"));
		MoPubAndroid.hideBanner(true);
		// Music is turned back on only when Onoffsound.switching is also set.
		if (MatchManager.inside && Onoffsound.switching)
		{
			SoundController.isplayed = true;
			MatchManager.inside = false;
		}
		Application.LoadLevel(Application.loadedLevel);
	}

	/// <summary>
	/// Resets time, pause and end flags and restores muted music before leaving for LevelSelection.
	/// </summary>
	private void levelselect()
	{
		FlurryHelper.LogEvent("Home Screens");
		Time.timeScale = 1f;
		MatchManager.paused = false;
		MatchManager.wingame = false;
		MatchManager.lostgame = false;
		MoPubAndroid.hideBanner(true);
		if (MatchManager.inside)
		{
			SoundController.isplayed = true;
			MatchManager.inside = false;
		}
		if (this.cga != null)
		{
			this.cga.hideIngameAd();
		}
		Application.LoadLevel("LevelSelection");
	}

	/// <summary>
	/// Shows the lose screen, logs the loss and its reason, and updates the crash and time
	/// achievements. It then sets lostgame so close and Escape treat the match as lost.
	/// </summary>
	private void gamelost()
	{
		if (this.cga != null)
		{
			this.cga.hideIngameAd();
		}
		if (PlayerPrefs.GetString("Mode", "parkingMode") != "parkingMode")
		{
			this.selectCityWin.SetActive(false);
			this.selectCityLost.SetActive(true);
		}
		// Build indices below 35 are parking levels, logged with city and level; higher indices
		// are logged as One-on-One.
		if (Application.loadedLevel < 35)
		{
			FlurryHelper.LogEvent(PlayerPrefs.GetString("SelectedCity", "Perth") + " - Lose Level " + PlayerPrefs.GetInt("SelectedLevel", 1).ToString(), new string[]
			{
				"Reason",
				PlayerPrefs.GetString("ReasonToLose", "Damage")
			});
		}
		else
		{
			FlurryHelper.LogEvent("One-on-One - Lose Level " + PlayerPrefs.GetInt("SelectedLevel", 1).ToString(), new string[]
			{
				"Reason",
				PlayerPrefs.GetString("ReasonToLose", "Damage")
			});
		}
		FlurryHelper.LogEvent("End Screen");
		if (PlayerPrefs.GetString("Mode").CompareTo("oneOnOneMode") != 0)
		{
			FlurryHelper.LogEvent("End Screen - Parking");
		}
		else
		{
			FlurryHelper.LogEvent("End Screen - One-on-One");
		}
		MoPubAndroid.hideBanner(false);
		// With carparkcontrol.time at 1 or more, a crash is counted under CrashBus plus the
		// selected bus number. The tenth crash of that bus unlocks Team Crasher once, guarded by
		// the TeamCrasher key. At exactly 1, this block and the next both run.
		if (carparkcontrol.time >= 1)
		{
			PlayerPrefs.SetInt("CrashBus" + PlayerPrefs.GetInt("SelectedBus", 0).ToString(), PlayerPrefs.GetInt("CrashBus" + PlayerPrefs.GetInt("SelectedBus", 0).ToString(), 0) + 1);
			if (PlayerPrefs.GetInt("CrashBus" + PlayerPrefs.GetInt("SelectedBus", 0).ToString()) >= 10 && PlayerPrefs.GetInt("TeamCrasher", 0) == 0)
			{
				FlurryHelper.LogEvent("Achievement - Team Crasher");
				PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_TEAM_CRASHER", true);
				PlayerPrefs.SetInt("TeamCrasher", 1);
			}
		}
		if (carparkcontrol.time <= 1 && PlayerPrefs.GetInt("TimeIsFleeting", 0) == 0)
		{
			PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_TIME_IS_FLEETING", true);
			PlayerPrefs.SetInt("TimeIsFleeting", 1);
			FlurryHelper.LogEvent("Achievement - Time is fleeting!");
		}
		MopubAds.InterstitialEventOccurred();
		this.source = "Lose Screen";
		MatchManager.path = "Level end screen";
		MatchManager.lostgame = true;
		if (GameObject.Find("SoundManager") != null)
		{
			GameObject.Find("SoundManager").audio.Stop();
		}
		this.hudcam.SetActive(false);
		this.lost.SetActive(true);
		this.social1.SetActive(true);
		this.setobj.SetActive(true);
		this.gameobj.SetActive(true);
		this.back.SetActive(true);
		// Mutes the controller's music flag and records that in inside, so the exits above can
		// undo it.
		if (SoundController.isplayed)
		{
			SoundController.isplayed = false;
			MatchManager.inside = true;
		}
	}

	/// <summary>
	/// Logs the win, unlocks the achievements it earns, sets wingame and shows the win overlay.
	/// </summary>
	private void gamewin()
	{
		string[] cities = new string[]
		{
			"Perth",
			"Gabba",
			"Sydney",
			"Melbourne",
			"Napier",
			"Wellington"
		};
		// TrimStart removes any leading run of the characters l and v, so lvl15 becomes 15. A
		// remainder that is not a number makes int.Parse throw.
		int levelNumber = int.Parse(Application.loadedLevelName.TrimStart(new char[]
		{
			'l',
			'v',
			'l'
		}));
		string[] championAchievements = new string[]
		{
			"ACHIEVEMENT_ID_CHAMPION_1",
			"ACHIEVEMENT_ID_CHAMPION_2",
			"ACHIEVEMENT_ID_CHAMPION_3",
			"ACHIEVEMENT_ID_CHAMPION_4",
			"ACHIEVEMENT_ID_CHAMPION_5",
			"ACHIEVEMENT_ID_CHAMPION_6"
		};
		Debug.Log(levelNumber);
		if (PlayerPrefs.GetString("Mode", "parkingMode") != "parkingMode")
		{
			this.selectCityWin.SetActive(true);
			this.selectCityLost.SetActive(false);
		}
		// A city's last level is a multiple of 5; for example, level 15 gives i = 3 and marks
		// cities[2] champion once, using its ChampionOf key.
		for (int i = 1; i <= 6; i++)
		{
			if (levelNumber == i * 5 && PlayerPrefs.GetInt("ChampionOf" + cities[i - 1], 0) == 0)
			{
				PlayerPrefs.SetInt("ChampionOf" + cities[i - 1], 1);
				FlurryHelper.LogEvent("Achievement - Champion of " + cities[i - 1]);
				PlayGameServices.unlockAchievement(championAchievements[i - 1], true);
			}
		}
		FlurryHelper.LogEvent("End Screen");
		if (PlayerPrefs.GetString("Mode").CompareTo("oneOnOneMode") != 0)
		{
			FlurryHelper.LogEvent("End Screen - Parking");
		}
		else
		{
			FlurryHelper.LogEvent("End Screen - One-on-One");
		}
		// Time Keeper is unlocked once, when the match ends with carparkcontrol.time below 10.
		if (carparkcontrol.time < 10 && PlayerPrefs.GetInt("TimeKeeper", 0) == 0)
		{
			FlurryHelper.LogEvent("Achievement - Time Keeper");
			PlayerPrefs.SetInt("TimeKeeper", 1);
			PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_TIME_KEEPER", true);
		}
		if (Application.loadedLevelName == "lvl40" && PlayerPrefs.GetInt("Untouchable", 0) == 0)
		{
			FlurryHelper.LogEvent("Achievement - Untouchable!");
			PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_UNTOUCHABLE", true);
			PlayerPrefs.SetInt("Untouchable", 1);
		}
		MoPubAndroid.hideBanner(false);
		if (this.cga != null)
		{
			this.cga.hideIngameAd();
		}
		MatchManager.path = "Level win screen";
		this.source = "Win Screen";
		base.StartCoroutine("won");
		MatchManager.wingame = true;
		if (GameObject.Find("SoundManager") != null)
		{
			GameObject.Find("SoundManager").audio.Stop();
		}
		this.hudcam.SetActive(false);
		this.win.SetActive(true);
		this.social.SetActive(true);
		this.setobj.SetActive(true);
		this.gameobj.SetActive(true);
		this.back.SetActive(true);
		if (SoundController.isplayed)
		{
			SoundController.isplayed = false;
			MatchManager.inside = true;
		}
	}

	private IEnumerator won()
	{
		yield return new WaitForSeconds(3f);
		yield break;
	}

	/// <summary>
	/// Lowers music volume to 0.4 and pitch to 0.95, freezes time and stops the match timer, then
	/// swaps the HUD for the pause overlay. The SoundManager object is stored so resume can restore
	/// the audio; resume only does that if pause ran in this scene.
	/// </summary>
	public void pause()
	{
		MatchManager.paused = true;
		FlurryHelper.LogEvent("Pause Screen");
		this.SoundManager = GameObject.Find("SoundManager");
		if (this.SoundManager != null)
		{
			this.SoundManager.audio.volume = 0.4f;
			this.SoundManager.audio.pitch = 0.95f;
		}
		Time.timeScale = 0f;
		if (this.cga != null)
		{
			this.cga.hideIngameAd();
		}
		MoPubAndroid.hideBanner(true);
		this.source = "Pause Screen";
		MatchManager.path = "Game pause screen";
		carparkcontrol.timemode = false;
		this.hudcam.SetActive(false);
		this.pausepressed.SetActive(true);
		this.setobj.SetActive(true);
		this.gameobj.SetActive(true);
		this.back.SetActive(true);
	}

	/// <summary>
	/// Undoes pause: audio back to full volume and pitch, time and timer running, ad shown, HUD
	/// restored. It also clears the win and lose flags.
	/// </summary>
	private void resume()
	{
		MatchManager.paused = false;
		if (this.SoundManager != null)
		{
			this.SoundManager.audio.volume = 1f;
			this.SoundManager.audio.pitch = 1f;
		}
		Time.timeScale = 1f;
		if (this.cga != null)
		{
			this.cga.showIngameAd();
		}
		MatchManager.wingame = false;
		MatchManager.lostgame = false;
		carparkcontrol.timemode = true;
		MoPubAndroid.hideBanner(true);
		this.hudcam.SetActive(true);
		this.social.SetActive(false);
		this.social1.SetActive(false);
		this.setobj.SetActive(false);
		this.gameobj.SetActive(false);
		this.back.SetActive(false);
		this.pausepressed.SetActive(false);
	}

	/// <summary>
	/// After the last level of a city (lvl5 to lvl30), goes to CitySelection, and after lvl40 to
	/// ModeSelect. Any other level increments SelectedLevel, logs the next match and loads build
	/// index LoadedLevel + 1.
	/// </summary>
	private void nextlevel()
	{
		this.score.SetActive(false);
		MoPubAndroid.hideBanner(true);
		if (Application.loadedLevelName == "lvl5" || Application.loadedLevelName == "lvl10" || Application.loadedLevelName == "lvl15" || Application.loadedLevelName == "lvl20" || Application.loadedLevelName == "lvl25" || Application.loadedLevelName == "lvl30")
		{
			SoundController.isplayed = false;
			MatchManager.inside = true;
			this.completed = true;
			string[] cities = new string[]
			{
				"Perth",
				"Gabba",
				"Sydney",
				"Melbourne",
				"Napier",
				"Wellington"
			};
			for (int i = 0; i < 6; i++)
			{
				// Moves SelectedCity2 on to the next city only when that city's PlayerPrefs key is
				// 1. The last city, i = 5, is skipped so cities[i + 1] stays in range.
				if (PlayerPrefs.GetString("SelectedCity2", "Perth") == cities[i] && i != 5 && PlayerPrefs.GetInt(cities[i + 1], 0) == 1)
				{
					PlayerPrefs.SetString("SelectedCity2", cities[i + 1]);
					break;
				}
			}
			this.CitySelect();
		}
		else if (Application.loadedLevelName == "lvl40")
		{
			if (SoundController.isplayed)
			{
				SoundController.isplayed = false;
				MatchManager.inside = true;
			}
			this.completed = true;
			this.modeSelect();
		}
		else
		{
			this.loading.SetActive(true);
			// A missing SelectedLevel reads as 0 and becomes 1.
			PlayerPrefs.SetInt("SelectedLevel", PlayerPrefs.GetInt("SelectedLevel", 0) + 1);
			int cityOffset = 0;
			string[] cities = new string[]
			{
				"Perth",
				"Gabba",
				"Sydney",
				"Melbourne",
				"Napier",
				"Wellington"
			};
			if (PlayerPrefs.GetString("Mode", "parkingMode") == "parkingMode")
			{
				for (int j = 0; j < 6; j++)
				{
					if (PlayerPrefs.GetString("SelectedCity") == cities[j])
					{
						cityOffset = j * 5;
					}
				}
			}
			Debug.Log("addnum is " + cityOffset);
			Debug.Log(carparkcontrol.LoadedLevel);
			if (PlayerPrefs.GetString("Mode", "parkingMode") == "parkingMode")
			{
				// Uses 3 where retry uses 4 because it labels the level about to load at
				// LoadedLevel + 1; LoadedLevel 16 in Sydney (offset 10) logs match 3.
				FlurryHelper.LogEvent(PlayerPrefs.GetString("SelectedCity") + " - Start Match " + (carparkcontrol.LoadedLevel - cityOffset - 3).ToString());
				FlurryHelper.LogEvent("Start Screen - Parking");
			}
			else
			{
				// LoadedLevel 36 logs One-on-One match 3, the level loaded next.
				FlurryHelper.LogEvent("One-on-One Mode - Start Match " + (carparkcontrol.LoadedLevel - 33).ToString());
			}
			if (this.cga != null)
			{
				this.cga.showIngameAd();
			}
			Application.LoadLevel(carparkcontrol.LoadedLevel + 1);
		}
	}

	private void campos()
	{
	}

	private void play()
	{
		Time.timeScale = 1f;
		FlurryHelper.LogEvent("Start Game");
		Application.LoadLevel("ModeSelect");
	}

	/// <summary>
	/// timeScale is reset before loading because it carries over into the new scene.
	/// </summary>
	private void CitySelect()
	{
		if (this.cga != null)
		{
			this.cga.hideIngameAd();
		}
		Time.timeScale = 1f;
		MoPubAndroid.hideBanner(false);
		Application.LoadLevel("CitySelection");
	}

	private void modeSelect()
	{
		if (this.cga != null)
		{
			this.cga.hideIngameAd();
		}
		Time.timeScale = 1f;
		MoPubAndroid.hideBanner(false);
		Application.LoadLevel("ModeSelect");
	}

	private void backToIntro()
	{
		Time.timeScale = 1f;
		Application.LoadLevel("MainMenu");
		MoPubAndroid.hideBanner(true);
	}

	/// <summary>
	/// Stores the mode that retry, nextlevel and the end screens check, then opens city selection.
	/// </summary>
	private void playParking()
	{
		PlayerPrefs.SetString("Mode", "parkingMode");
		Time.timeScale = 1f;
		FlurryHelper.LogEvent("Select Parking Mode");
		Debug.Log("mode: " + PlayerPrefs.GetString("Mode"));
		Application.LoadLevel("CitySelection");
	}

	/// <summary>
	/// Sums the star counts saved under keys lvl1 to lvl20, where a missing key counts as 0. The
	/// Garage only opens at 35 or more stars; below that, only the mode is saved.
	/// </summary>
	private void OneOnOne()
	{
		PlayerPrefs.SetString("Mode", "oneOnOneMode");
		FlurryHelper.LogEvent("Select One-on-One Mode");
		int totalStars = 0;
		for (int i = 1; i < 21; i++)
		{
			totalStars += PlayerPrefs.GetInt("lvl" + i.ToString());
		}
		if (totalStars >= 35)
		{
			MoPubAndroid.hideBanner(false);
			this.loading.SetActive(true);
			Time.timeScale = 1f;
			Application.LoadLevel("Garage");
		}
	}

	private void fromfirst()
	{
		if (MatchManager.inside)
		{
			SoundController.isplayed = true;
			MatchManager.inside = false;
		}
		Application.LoadLevel("LevelSelection");
		if (this.cga != null)
		{
			this.cga.hideIngameAd();
		}
		MoPubAndroid.hideBanner(false);
	}

	/// <summary>
	/// Like the other share and store methods below, this logs an event and opens an external link
	/// only when the network is reachable; otherwise it shows the no-network popup.
	/// </summary>
	private void whatsApp()
	{
		FlurryHelper.LogEvent("WhatsApp Share");
		if (Application.internetReachability != NetworkReachability.NotReachable)
		{
			Application.OpenURL("whatsapp://send?text=Take charge of your team’s World Cup bus and drive them to their big win! Get Cricket World Cup 3D Parking 2015 from get.example/app");
		}
		else
		{
			ExitPause.NoNetworkpopup();
		}
	}

	private void facebook()
	{
		FlurryHelper.LogEvent("FB Share");
		if (Application.internetReachability != NetworkReachability.NotReachable)
		{
			Application.OpenURL("http://share.example/appsharer/index.php?appID=com.example.worldcupparking&feed=FB&source=android");
		}
		else
		{
			ExitPause.NoNetworkpopup();
		}
	}

	private void Twitter()
	{
		FlurryHelper.LogEvent("Twitter Share");
		if (Application.internetReachability != NetworkReachability.NotReachable)
		{
			Application.OpenURL("http://share.example/appsharer/index.php?appID=com.example.worldcupparking&feed=Tweet&source=android");
		}
		else
		{
			ExitPause.NoNetworkpopup();
		}
	}

	private void rateus()
	{
		FlurryHelper.LogEvent("Rate Us");
		if (Application.internetReachability != NetworkReachability.NotReachable)
		{
			Application.OpenURL("market://details?id=com.example.worldcupparking");
		}
		else
		{
			ExitPause.NoNetworkpopup();
		}
	}

	private void moregames()
	{
		FlurryHelper.LogEvent("More Games");
		if (Application.internetReachability != NetworkReachability.NotReachable)
		{
			Application.OpenURL("http://www.studio.example/?utm_source=game&utm_medium=world_cup_3d_parking_android&utm_campaign=android_more_games");
		}
		else
		{
			ExitPause.NoNetworkpopup();
		}
	}

	/// <summary>
	/// When not signed in, this only starts sign-in; the achievement list is not shown in the same
	/// call.
	/// </summary>
	private void achivements()
	{
		if (Application.internetReachability != NetworkReachability.NotReachable)
		{
			if (PlayGameServices.isSignedIn())
			{
				PlayGameServices.showAchievements();
			}
			else
			{
				PlayGameServices.authenticate();
			}
		}
		else
		{
			ExitPause.NoNetworkpopup();
		}
	}

	/// <summary>
	/// Builds the message body line by line and opens the email composer with no recipient and
	/// without HTML.
	/// </summary>
	public void mail()
	{
		FlurryHelper.LogEvent("Email Share");
		if (Application.internetReachability != NetworkReachability.NotReachable)
		{
			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
			stringBuilder.Append("Hey!\n");
			stringBuilder.Append("Woohhh! I just downloaded this awesome game where I get to drive my team’s World Cup bus! Can you believe it that I’m driving our players to their matches?\n\n");
			stringBuilder.Append("I’m on the edge of my seat as I have to get them there in time. I absolutely enjoyed the thrill. What’s more, I beat the opponents to the best spot and gave my team a huge heads up ;) \n\n");
			stringBuilder.Append("Download Cricket World Cup 2015 3D Parking @ExampleStudio from the Google Play Store and join in the fun! get.example/app\n\n");
			EtceteraAndroid.showEmailComposer(string.Empty, "Steer your team to the Big Win!", stringBuilder.ToString(), false);
		}
		else
		{
			ExitPause.NoNetworkpopup();
		}
	}

	/// <summary>
	/// Unity calls this after a scene loads; it sets fromEnd as described on the field.
	/// </summary>
	public void OnLevelWasLoaded()
	{
		if (Application.loadedLevelName == "ModeSelect" || Application.loadedLevelName == "LevelSelection")
		{
			MatchManager.fromEnd = false;
		}
		else if (Application.loadedLevelName.Contains("lvl"))
		{
			MatchManager.fromEnd = true;
		}
	}
}
