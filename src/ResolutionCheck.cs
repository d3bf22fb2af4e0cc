/*
 * Measures the screen aspect once at start, then after each level load stretches one named scene
 * object horizontally by that aspect over the 5:3 reference, picking the object by scene name. The
 * Running methods test the stored aspect against known ratios within a tolerance and record the
 * matching label in RunningRes.
 */
using UnityEngine;
using System;

public class ResolutionCheck : MonoBehaviour {

public static float Aspect;
	float Width;
	float Height;
	public string RunningRes;
    bool isAspectSet = false;

    public ScoreManager checkres;

    public static float AspectTab  = 1.7066667f;
	public static float Aspect16x10 = 1.6f;
	public static float Aspect16x9 =1.7777778f;
	public static float  Aspect15x9=1.6666666f;
	public static float Aspect4x3=1.3333334f;
	public static float Aspect3x2=1.5f;
	public static float Aspect5x3=1.6666666f;

	// Use this for initialization

	void Start () {
		Width = Screen.width;
		Height = Screen.height;
		// Aspect is static, so every instance shares the value written by the latest Start.
		Aspect = Width/Height;
		if(Width==800f || Height<=4f)
		{
			QualitySettings.masterTextureLimit = 0;
			
		}
	}
	
	// Update is called once per frame
	void Update () {
        // Scaling runs once per scene; OnLevelWasLoaded clears the flag so the next frame
        // reapplies it to the new scene's objects.
        if (!isAspectSet)
        {
        
            if(GameObject.Find("MainResolutionObject2"))
            {
               // Example: on a 16:9 screen, 1.7778 / 1.6667 gives an x scale of about 1.067.
               GameObject.Find("MainResolutionObject2").transform.localScale = new Vector3((Aspect / Aspect5x3), 1f, 1f);
            }
            // These branches need an object with that name in the scene, since the result of Find
            // is used without a null check.
            if (Application.loadedLevelName == "LevelSelection" || Application.loadedLevelName == "CitySelection")
                GameObject.Find("resolution").transform.localScale = new Vector3((Aspect / Aspect5x3), 1f, 1f);

            else if (Application.loadedLevelName == "MainMenu" || Application.loadedLevelName == "ModeSelect" || Application.loadedLevelName == "Garage")
                GameObject.Find("MainResolutionObject").transform.localScale = new Vector3((Aspect / Aspect5x3), 1f, 1f);
            else if (Application.loadedLevelName.Contains("lvl"))
            {
                GameObject.Find("MainResolutionObject").transform.localScale = new Vector3((Aspect / Aspect5x3), 1f, 1f);         
            }
            else if(Application.loadedLevelName == "Settings")
            {
            	GameObject.Find("MainResolutionObject2").transform.localScale = new Vector3((Aspect / Aspect5x3), 1f, 1f);         
            }
            isAspectSet = true;
        }
	}
    void OnLevelWasLoaded()
    {
        isAspectSet = false;
    }


	public bool RunningTab()
	{
		// The tablet check uses a wider tolerance of 0.16, so any aspect from about 1.547 to 1.867
		// passes, which covers 16:10, 5:3 and 16:9.
		if(IsApproximately(Aspect,AspectTab,0.16f))
		{
			RunningRes="Tab";
			return true;
		}
		return false;
	}

	public bool Running16x10()
	{
		if(Approximately(Aspect,Aspect16x10))
	{
		RunningRes="16x10";
		return true;
	}
		return false;
	}

	public bool Running16x9()
	{
		if(Approximately(Aspect,Aspect16x9))
		{
			RunningRes="16x9";
				return true;
		}
		return false;
	}
	public bool Running15x9()
	{
		if(Approximately(Aspect,Aspect15x9))
		{
			RunningRes="15x9";
				return true;
		}
		return false;
	}
	public bool Running4x3()
	{
		if(Approximately(Aspect,Aspect4x3))
		{
			RunningRes="4x3";
				return true;
		}
		return false;
	}
	public bool Running3x2()
	{
		if(Approximately(Aspect,Aspect3x2))
		{
			RunningRes="3x2";
				return true;
		}
		return false;
	}


	/// <summary>
	/// A tolerance of 0.02 keeps neighbouring ratios apart; 16:10 at 1.6 and 5:3 at 1.667 differ by
	/// 0.067.
	/// </summary>
	bool Approximately(float a,float b)
	{
		return IsApproximately(a,b,0.02f);
	}
	
	bool  IsApproximately(float a, float b, float tolerance) {
		return Mathf.Abs(a - b) <= tolerance;
}

			


}
