using UnityEngine;

public class fpsrate : MonoBehaviour {

	// Use this for initialization
	void Start () {
	// Keeps this object alive across scene loads.
	DontDestroyOnLoad(gameObject);
	}
	
	void Update(){
	Application.targetFrameRate = 60;
	}
}
