/*
 * Sets a label's text, and for longer names its font size, from the number that follows the first
 * three characters of the scene name.
 */
using UnityEngine;

public class DepotName : MonoBehaviour 
{
	int levelnumber;
	public TextMesh depotLabel;
	// Use this for initialization
	void Start ()
	{
		Debug.Log(Application.loadedLevelName.Substring(3,Application.loadedLevelName.Length-3));
		// Example: "lvl12" gives "12" and so case 12. The name must be at least three characters
		// long; a tail that does not parse leaves levelnumber 0, which matches no case and leaves
		// the label as it was.
		int.TryParse(Application.loadedLevelName.Substring(3,Application.loadedLevelName.Length-3),out levelnumber);
		// Numbers outside 1..21 also leave the text unchanged, and cases without a fontSize keep
		// the label's existing size.
		switch(levelnumber)
		{
		case 1: depotLabel.text = "Nerul"; break;
		case 2: depotLabel.text = "Elphinston  Road";depotLabel.fontSize = 25; break;
		case 3:	depotLabel.text = "Bandra"; break;
		case 4: depotLabel.text = "Clock Tower";depotLabel.fontSize = 35; break;
		case 5: depotLabel.text = "Vashi"; break;
		case 6: depotLabel.text = "Sion"; break;
		case 7: depotLabel.text = "Mahim"; break;
		case 8: depotLabel.text = "N. S. C."; break;
		case 9: depotLabel.text = "Parel"; break;
		case 10: depotLabel.text = "Grant Road";depotLabel.fontSize = 35; break;
		case 11: depotLabel.text = "Dadar"; break;
		case 12: depotLabel.text = "Siddhivinayak";depotLabel.fontSize = 30; break;
		case 13: depotLabel.text = "Matunga"; break;
		case 14: depotLabel.text = "Byculla"; break;
		case 15: depotLabel.text = "Charni Road";depotLabel.fontSize = 35; break;
		case 16: depotLabel.text = "Gateway"; break;
		case 17: depotLabel.text = "Kurla"; break;
		case 18: depotLabel.text = "Lower Parel";depotLabel.fontSize = 35; break;
		case 19: depotLabel.text = "Mumbai Central";depotLabel.fontSize = 28;  break;
		case 20: depotLabel.text = "C. S. T."; break;
		case 21: depotLabel.text = "Vadala"; break;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
