using UnityEngine;



/// <summary>
/// Scores a finished level, keeps the best score and stars in PlayerPrefs, and grants achievements
/// and city unlocks from the star totals.
/// </summary>
public class ScoreManager : MonoBehaviour {
 	
    /// <summary>
    /// variables for storing score
    /// </summary>
    public int healthLost;
	public int maxHealth;
	public int healthRemaining;	
	public int timetaken;
	public static int finalscore;
	public int highscore;
	public int timeScore;
	
	public string levelname;
	public string levelstar;
	public string levellock;

	//Text mesh to display score for level 25-35;
	public TextMesh scoredisplay; 
	public static int stars;   
	public GameObject star1;
	public GameObject star2;
	public GameObject star3;
	
	public static int levelcount;
	public static int centpercentage;
	public static int percentage;

	// Use this for initialization
	void Start () {

		maxHealth=3;
		levelcount=0;
		
		stars=0;
		
		levelstar = Application.loadedLevelName;		
		// The scene "lvl12" gives "level12" and the lock key "l13". What remains after trimming
		// must parse as an int, or Parse throws.
		levelname = "level" + levelstar.TrimStart(new char[]{'l','v','l'});
		levellock = "l" + (int.Parse(levelstar.TrimStart(new char[]{'l','v','l'}))+1).ToString();	
		
	}
	public void Scoremanager(int levelNumber)  //storing score checking numbner of stars
	{
		timetaken = carparkcontrol.totalTime-carparkcontrol.time;
		healthRemaining=carparkcontrol.healthCount;
		// Integer division happens before the float cast. For 100 s and 2 health: (600-100)*10/3 =
		// 1666. A run over 600 s scores below zero.
		timeScore=(600-timetaken)*10;
		float score = (float)(timeScore*1/(healthRemaining+1)) ;
		
		finalscore = Mathf.RoundToInt( score);
		
		// Below percentage gives 1 star, percentage to centpercentage inclusive gives 2, and above
		// gives 3.
		if(finalscore<percentage)
		{
		stars=1;

		}			// checking score with stars
		
		else if(finalscore>=percentage & finalscore<=centpercentage) 
		{
		stars=2; 
		
		}																
		
		else if(finalscore>centpercentage) 
		{
		stars=3;
		}
		
		// Flurry analytics event: city + level number + stars scored, or the one-on-one level won

		if(Application.loadedLevel<35)
			FlurryHelper.LogEvent(PlayerPrefs.GetString("SelectedCity","Perth")+" - Win Level "+PlayerPrefs.GetInt("SelectedLevel",1).ToString(),new string[]{"Stars Scored",stars.ToString()});
		else
			FlurryHelper.LogEvent("One-on-One - Win Level "+PlayerPrefs.GetInt("SelectedLevel",1).ToString());

			
		highscorecheck(levelname);
		
	}
	

	private void highscorecheck(string level)
	{
		// Missing keys read as 0, so the first positive score is always stored.
		if(finalscore >PlayerPrefs.GetInt(level))
		{
		
			PlayerPrefs.SetInt(level, finalscore);
			PlayerPrefs.Save();
		}
		int totalStars = 0;
		for(int counter = 1 ; counter <= 40 ; counter++)
		{
			totalStars += PlayerPrefs.GetInt("lvl"+counter.ToString(),0);
		}
		
		PlayerPrefs.SetInt("totalStars", totalStars);
		
		checkstar();
	}
		
		
		private void checkstar()// while storing score , it displays stars also//
		{
			
		 
			// Written as the value of the next level's lock key.
			levelcount=1;
			switch (stars)
			{
			
			case 1 :
				star1.SetActive(true);
			break;
			
			case 2:
				star1.SetActive(true);
			star2.SetActive(true);
			break;
			
			case 3:
				star1.SetActive(true);
			star2.SetActive(true);
			star3.SetActive(true);
			break;
			
			default:
			
			break;
			
			}
			storestars(levelstar);
			
			// The next level's key is written only while it is still 0.
			if(PlayerPrefs.GetInt(levellock)==0)
			checklevellock();
		
	}
		
	private void checklevellock()
	{
		PlayerPrefs.SetInt(levellock ,levelcount);
		PlayerPrefs.Save();
		
		
	}
	
	private void storestars(string star)
	{
		//bools for each of the bus are stored in playerprefs.
		PlayerPrefs.SetInt("PlayedWith"+PlayerPrefs.GetInt("SelectedBus",0).ToString() , 1);//storing each car  
		
		// Requires all ten cars, 0 to 9, and fires only once.
		if(PlayerPrefs.GetInt("PlayedWith0",0)==1 && PlayerPrefs.GetInt("PlayedWith1",0)==1 && PlayerPrefs.GetInt("PlayedWith2",0)==1 && PlayerPrefs.GetInt("PlayedWith3",0)==1 && PlayerPrefs.GetInt("PlayedWith4",0)==1  && PlayerPrefs.GetInt("PlayedWith5",0)==1  && PlayerPrefs.GetInt("PlayedWith6",0)==1  && PlayerPrefs.GetInt("PlayedWith7",0)==1   && PlayerPrefs.GetInt("PlayedWith8",0)==1   && PlayerPrefs.GetInt("PlayedWith9",0)==1 && PlayerPrefs.GetInt("TrulyInternational",0)==0)//if all cars bools are 1 , it means all cars are played and so then we give the achievement truly ine
		{
			PlayerPrefs.SetInt("TrulyInternational",1);
			PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_TRULY_INTERNATIONAL",true);
                FlurryHelper.LogEvent("Achievement - Truly International");
		}
		
		//store the highest earned score for each stars	
		
		if(stars>=PlayerPrefs.GetInt(star))
		{
			// Keeps the best star count, so a worse replay never lowers it.
			PlayerPrefs.SetInt(star ,stars);
			PlayerPrefs.Save();
		}
		
	
		int totalstars = 0;
		
		for(int ii=1 ; ii<=40 ; ii++)
		{
			totalstars += PlayerPrefs.GetInt("lvl"+ii.ToString(),0);//it takes the values of each of 40 levels ans store it in totalstars
		}
		
		// 120 is 40 levels times 3 stars.
		if(totalstars>=120 && PlayerPrefs.GetInt("GrandMaster",0)==0)//if 120 stars are acquired, grand master achievement is there. 
      	{ 
			PlayerPrefs.SetInt("GrandMaster",1);
            FlurryHelper.LogEvent("Achievement - Grand Master");
			PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_GRAND_MASTER",true);
		}
			PlayerPrefs.SetInt("totalStars", totalstars);     //save total stars
		
		//unlock for one on one mode
		if(PlayerPrefs.GetInt("unlockedOneOnOne",0) == 0 && totalstars >= 75)
		{
			PlayerPrefs.SetInt("unlockedOneOnOne",1);
            FlurryHelper.LogEvent("Unlock - One-On-One");
            FlurryHelper.LogEvent("Achievement - Aiming for One-On-One");
            PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_AIMING_FOR_ONE_ON_ONE",true); //set achievment for aiming one on one mode
			
		}
		string[] cities = new string[] {"Perth","Gabba","Sydney","Melbourne","Napier", "Wellington"};//cities are unlocked as enough stars are obtained
		int[] starCount = new int[6];
		// Total-star thresholds per city. Perth's 0 is never used, because the unlock loop starts
		// at index 1.
		int[] requiredStars = new int[] {0,8,20,32,45, 60};
		int unlockModeStars = 35;//to unlock one on one mode
		
		// City i covers levels 5i+1 to 5i+5, so Sydney (i=2) covers levels 11 to 15.
		for(int city = 0 ; city < 6 ; city++)
		{
			for(int level = 1 ; level <= 5 ; level++)
			{
				starCount[city] += PlayerPrefs.GetInt("lvl" + (level + (city * 5)).ToString(), 0);
			}	
		}
		
		
		string[] achievementStrings = new string[]{"ACHIEVEMENT_ID_MASTER_OF_CITY_1","ACHIEVEMENT_ID_MASTER_OF_CITY_2","ACHIEVEMENT_ID_MASTER_OF_CITY_3","ACHIEVEMENT_ID_MASTER_OF_CITY_4","ACHIEVEMENT_ID_MASTER_OF_CITY_5","ACHIEVEMENT_ID_MASTER_OF_CITY_6"};//setting achievment of per each of cities
		
		for(int city = 0 ; city < 6 ; city++)
		{
			// 15 is five levels at 3 stars each.
			if(starCount[city] == 15 && PlayerPrefs.GetInt("MasterOf"+cities[city],0) == 0)
			{
				PlayerPrefs.SetInt("MasterOf"+cities[city],1);
                FlurryHelper.LogEvent("Achievement - Master of " + cities[city]);
				PlayGameServices.unlockAchievement(achievementStrings[city],true);
			}
		}
		
		if(totalstars >= unlockModeStars && PlayerPrefs.GetInt("unlockMode",0)==0 && PlayerPrefs.GetInt("isOnenOneShown",0)==0)
		{
			PlayerPrefs.SetInt("unlockMode",1);
			Instantiate((GameObject)Resources.Load("Unlocker"));
		} 
		
		
		for(int city = 1 ; city <= 5 ; city++)
		{
			// Several cities can unlock at once; each spawns its own Unlocker, and SelectedCity2
			// ends up holding the last one.
			if(PlayerPrefs.GetInt("Unlocked"+cities[city],0) == 0 && totalstars >= requiredStars[city] )
			{
				PlayerPrefs.SetInt("Unlocked"+cities[city],1);

				FlurryHelper.LogEvent ("Unlock " + cities[city]);
				
				if(city < 6)
				{
					// SelectCity reads this key through nextCity to show the unlocked marker.
					if(PlayerPrefs.GetInt(cities[city],0)==0)
					{
						PlayerPrefs.SetInt(cities[city],1);
					}
					
					PlayerPrefs.SetString("SelectedCity2",cities[city]);
				}
				
				
					Instantiate((GameObject)Resources.Load("Unlocker"));
			}
		}
		
				
	}
	
	
		
	// Update is called once per frame
	// when game is won it display score at victory screen
	void Update () {
	if(MatchManager.wingame)
		{
		 scoredisplay.text = "SCORE:"+finalscore;
		}

	}
	}
