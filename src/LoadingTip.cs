/*
 * Picks one of 21 two-line loading tips at random and writes its halves to this TextMesh and to
 * loading2, both sorted to the front. Progress narrows the pick by dropping entries from the end
 * of the table.
 */
using UnityEngine;

public class LoadingTip : MonoBehaviour {
		public TextMesh loading2;
		/// <summary>
		/// Each row is one tip: column 0 holds the first line and column 1 the second.
		/// </summary>
		string[,] tips;
	// Use this for initialization
	void Start () {
		tips = new string[,] {{"Earn  stars  at  every  level  to", " unlock  the  One-On-One  mode."},
			{"Drive  14  amazing", "participating  team’s"},
			{"30  insane  levels  to  play", "in  the  Parking  Mode."},
			{"Compete  with  your  choice  of", "opponent  in  the  One-On-One  Mode."},
			{"Play  across  6  stadiums  of  the", "World  Cup  2015  host  countries."},
			{"Australia  has  won  the  World  Cup  a  record", "4  times  in  1987,  1999,  2003  &  2007."},
			{"India  scored  the  highest  World  Cup  total", "of  413  against  Bermuda  in  the  2007  edition."},
			{"Canada  scored  the  lowest  World  Cup  total  of", "36  against  Sri  Lanka  in  the  2003  edition."},
			{"South  Africa  &  Australia  competed  in  the  first", "ever  tied  match  in  World  Cup  1999  semi-finals."},
			{"Play  across  stadiums  in  PERTH,  GABBA,  SYDNEY,", "MELBOURNE,  NAPIER  and  WELLINGTON."},
			{"Tap  on  the  camera  icon  to", "access  3  different  camera  views."},
			{"You  can  turn  off  the  auto", "camera  reverse  assist."},
			{"The  Cricket  World  Cup", "competition  started  in  1975."},
			{"Neutral  umpires  stood  in  a", "match  for  the  first  time  in  1987."},
			{"Coloured  uniform  with  the  player's", "name  was  introduced  only  in  1992."},
			{"The  3rd  umpire  studied", "his  first  monitor  in  1996."},
			{"The  controversial  Super  Sixes", "were  introduced  in  1999."},
			{"Sri  Lanka  was  the  first  team  to  have  won", "World  Cup  in  1996  by  batting  second."},
			{"Canada’s  John  Davison  smashed  the  fastest  World  Cup", "century  of  67  ball  against  the  West  Indies  in  2003."},
			{"India’s  Sachin  Tendulkar  has  won  the  Man  of  the", "Match  award  eight  (8)  times  at  the  World  Cup."},
			{"Ricky  Ponting  has  played  forty-six  (46)  matches", "at  the  World  Cup,  the  most  for  an  individual."}};
		// Both lines get the same layer and order, so neither is drawn under the loading screen or
		// under the other.
		renderer.sortingOrder = 5000;
		renderer.sortingLayerName = "front";
		loading2.renderer.sortingOrder = 5000;
		loading2.renderer.sortingLayerName = "front";
				// Omni adds 1 and Santro adds 2, so having both gives 3.
				int carsFactor = ((PlayerPrefs.GetInt ("unlockedOmni", 0) > 0) ? 1 : 0) + ((PlayerPrefs.GetInt ("unlockedSantro", 0) > 0) ? 2 : 0);
				int starsFactor;
				if (PlayerPrefs.GetInt ("totalStars", 0) >= 35) {
						starsFactor = 1;
				} else {
						starsFactor = 0;
				}
				int correctingFactor = carsFactor + starsFactor;
				// The max is exclusive. With both cars and 35+ stars the factor is 4, so Range(0,
				// 17) picks rows 0 to 16. With no progress all 21 rows can be picked.
				int randomNumber = UnityEngine.Random.Range (0, 21 - correctingFactor);
		gameObject.GetComponent<TextMesh>().text = tips [randomNumber,0];
		loading2.text = tips [randomNumber,1];
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
