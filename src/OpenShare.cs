using UnityEngine;

public class OpenShare : MonoBehaviour {
	public GameObject SocialPatch;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Each call flips the social panel between shown and hidden.
	/// </summary>
	void OpenSh()
	{
		if(SocialPatch.activeSelf)
		{
			SocialPatch.SetActive(false);
		}
		else
		{
			SocialPatch.SetActive(true);
		}
	}
}
