using UnityEngine;

public class OpenHelpScreen : MonoBehaviour {
	public GameObject HelpScreen;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Logs the mode select screen as the source, then shows the help screen.
    /// </summary>
    void OpenHelp()
    {
		FlurryHelper.LogEvent ("Tutorial (Help)",new string[]{ "Source", "Select Mode Screen" }); //Help screen!
        HelpScreen.SetActive(true);
    } 
	void CloseHelp()
    {
        HelpScreen.SetActive(false);
    }
}
