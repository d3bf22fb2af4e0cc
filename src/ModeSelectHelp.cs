/*
 * Switches the mode select screen between the mode buttons and the help panel, and hides the star
 * total while help is open. The help event is logged only when help opens. Start calls the banner
 * helper with false.
 */
using UnityEngine;

public class ModeSelectHelp : MonoBehaviour
{
    public GameObject Modes;

    public GameObject Help;

    public GameObject TotalStars;

    private void Start()
    {
        MoPubAndroid.hideBanner(false);
    }

    private void Update()
    {
    }

    private void ToggleHelp()
    {
        if (this.Modes.activeSelf)
        {
            FlurryHelper.LogEvent("Tutorial (Help)", new string[]
            {
                "Source",
                "Mode Select Screen"
            });
            this.Modes.SetActive(false);
            this.Help.SetActive(true);
            this.TotalStars.SetActive(false);
        }
        else
        {
            this.Modes.SetActive(true);
            this.Help.SetActive(false);
            this.TotalStars.SetActive(true);
        }
    }
}
