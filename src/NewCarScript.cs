using UnityEngine;

public class NewCarScript : MonoBehaviour {



	// Use this for initialization
	void Start () {





	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void view()
	{
		// Restores normal time before loading the Garage scene on top, then removes this prompt.
		Time.timeScale = 1;
		Application.LoadLevelAdditive ("Garage");	
		Destroy(gameObject);
	}

	void skip()
	{
		Destroy(gameObject);
	}
}
