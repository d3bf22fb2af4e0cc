/*
 * Shows one unlock popup from the unlocker array when the scene starts and handles its two
 * buttons. Start shows either the one-on-one popup at index 5, once only by way of a PlayerPrefs
 * flag, or the popup at the stored currentUnlock index, which it then advances. ViewNow and Skip
 * set time scale to 1, log the choice and destroy this object, and ViewNow also loads a scene.
 */
using UnityEngine;

public class UnlockerScript : MonoBehaviour {
    public GameObject[] unlocker;
    public int CurrentUnlockIndex;
    /// <summary>
    /// True when Start chose the one-on-one popup, which decides both the logged event name and the
    /// scene ViewNow loads.
    /// </summary>
    bool showoneononepopup;

    void Start () {
        if (PlayerPrefs.GetInt("unlockMode") == 1 && PlayerPrefs.GetInt("isOnenOneShown") == 0) {
            unlocker[5].SetActive (true);
            PlayerPrefs.SetInt("isOnenOneShown", 1);
            showoneononepopup = true;
        }
        else {
            CurrentUnlockIndex = PlayerPrefs.GetInt("currentUnlock");
            unlocker[CurrentUnlockIndex].SetActive (true);
            // Each later Start shows the next entry; for example, stored 2 shows unlocker[2] and
            // saves 3.
            PlayerPrefs.SetInt ("currentUnlock", PlayerPrefs.GetInt ("currentUnlock") + 1);

            if (GameObject.Find ("Gamemanager") != null && GameObject.Find ("Gamemanager").GetComponent<MatchManager> ().cga != null) {
                GameObject.Find ("Gamemanager").GetComponent<MatchManager> ().cga.hideIngameAd ();
            }
        }
    }

    void Update () {
    
    }

    public void ViewNow() {
        Time.timeScale = 1;
        if (showoneononepopup) {
            FlurryHelper.LogEvent ("Unlock - One-On-One - View Now");
            Application.LoadLevel ("ModeSelect");
        } else {
            FlurryHelper.LogEvent ("Unlock - " + unlocker[CurrentUnlockIndex].name + " - View Now");
            PlayerPrefs.SetString ("Mode", "parkingMode");
            Application.LoadLevel ("CitySelection");
        }
        Destroy (gameObject);
    }

    public void Skip() {
        Time.timeScale = 1;
        if (!showoneononepopup) {
            FlurryHelper.LogEvent ("Unlock - " + unlocker[CurrentUnlockIndex].name + " - Skip");
        }
        else {
            FlurryHelper.LogEvent ("Unlock - One-On-One - Skip");
        }
        Destroy (gameObject);
    }

}
