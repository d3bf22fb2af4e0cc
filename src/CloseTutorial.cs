using UnityEngine;

public class CloseTutorial : MonoBehaviour {
	
	public GameObject tutorialScreen;
	// Use this for initialization
	void Start () {
	}
	void CloseTut()
	{
		// Saved before hiding, so the shown state persists even if this object is disabled next.
		PlayerPrefs.SetInt("tutalreadyshown",1);
		this.tutorialScreen.SetActive(false);
	}
	// Update is called once per frame
	void Update () {
	
	}
}
