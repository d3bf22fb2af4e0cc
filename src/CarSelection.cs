using UnityEngine;

public class CarSelection : MonoBehaviour {
	public GameObject fiat, omni, santro;

	// Use this for initialization
	void Start () {
		// With no saved value, the first car is shown; values other than 0, 1 and 2 show no car.
		if(PlayerPrefs.GetInt("SelectedCar",0)==0)
			{
				this.fiat.SetActive(true);
			}
		else if(PlayerPrefs.GetInt("SelectedCar")==1)
		{
			this.omni.SetActive(true);
		}
		else if(PlayerPrefs.GetInt("SelectedCar")==2)
		{
			this.santro.SetActive(true);
		}
	}
	
	// Update is called once per frame
	void Update () {

	}

}
