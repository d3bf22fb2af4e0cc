using UnityEngine;

/// <summary>
/// The game's music control: the music on this object (its AudioSource) is muted unless both
/// isplayed and the music switch (Onoffsound.switching) are on, checked every frame.
/// </summary>
public class SoundController : MonoBehaviour {

	public static bool isplayed = true;

	// Update is called once per frame
	void Update () {
		if(audio != null)
		{
			audio.mute = !(isplayed && Onoffsound.switching);
		}
	}
}
