/*
 * Shows the guide arrows for one zero-based slot. Every arrow in directionArrows is switched off,
 * then a fixed set picked by slot+1 is switched on. Slot 0, and any slot+1 outside 2..11, ends
 * with all arrows hidden.
 */
using UnityEngine;

public class DirectionScript : MonoBehaviour {

	public GameObject[] directionArrows;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// The largest index used is 31 (slot 10), so directionArrows needs at least 32 entries for
	/// that slot. Each listed entry, and every element cleared in erasePrev, must be assigned.
	/// </summary>
	public void activateArrows(int slot)
	{
		erasePrev();
		Debug.Log("Haha "+(slot+1));
		// Example: slot 2 gives case 3, which turns on arrows 19, 11, 9 and 1.
		switch(slot+1)
		{
		case 1:
			break;
		case 2:
			activateFor(new GameObject[]{directionArrows[21],directionArrows[13],directionArrows[5]});

			break;
		case 3:
			activateFor(new GameObject[]{directionArrows[19],directionArrows[11],directionArrows[9],directionArrows[1]});
			break;
		case 4:
			activateFor(new GameObject[]{directionArrows[0],directionArrows[20],directionArrows[22],directionArrows[24],directionArrows[26]});
			break;
		case 5:
			activateFor(new GameObject[]{directionArrows[3],directionArrows[11],directionArrows[13],directionArrows[21],directionArrows[24],directionArrows[28]});
			break;
		case 6:
			activateFor(new GameObject[]{directionArrows[5],directionArrows[8],directionArrows[10],directionArrows[14],directionArrows[23],directionArrows[29]});
			break;
		case 7:
			activateFor(new GameObject[]{directionArrows[6],directionArrows[7],directionArrows[25],directionArrows[27]});
			break;
		case 8:
			activateFor(new GameObject[]{directionArrows[1],directionArrows[9],directionArrows[11],directionArrows[13],directionArrows[20],directionArrows[21],directionArrows[22],directionArrows[28],directionArrows[29]});
			break;
		case 9:
			activateFor(new GameObject[]{directionArrows[7],directionArrows[8],directionArrows[14],directionArrows[23],directionArrows[25],directionArrows[27]});
			break;
		case 10:
			activateFor(new GameObject[]{directionArrows[3],directionArrows[4],directionArrows[5],directionArrows[8],directionArrows[10],directionArrows[13],directionArrows[14],directionArrows[15],directionArrows[21],directionArrows[23],directionArrows[29],directionArrows[30]});
			break;
		case 11:
			activateFor(new GameObject[]{directionArrows[0],directionArrows[1],directionArrows[7],directionArrows[9],directionArrows[17],directionArrows[18],directionArrows[19],directionArrows[22],directionArrows[24],directionArrows[27],directionArrows[29],directionArrows[30],directionArrows[31]});
			break;
		default:break;
		}
	}



	/// <summary>
	/// Clearing first makes the sets exclusive, so switching from slot 10 to slot 1 leaves none of
	/// slot 10's arrows on.
	/// </summary>
	void erasePrev()
	{
		for(int i=0;i<directionArrows.Length;i++)
		{
			directionArrows[i].SetActive(false);
		}
	}
	void activateFor(GameObject[] arrows)
	{
		for(int i=0;i<arrows.Length;i++)
		{
			arrows[i].SetActive(true);
		}
	}
}
