/*
 * Awards cash after a World Cup: starting from 500, each place threshold passed adds a bonus and
 * shows a tick object. The total is then added to the saved cash and displayed.
 */
using UnityEngine;
using UnityEngine.UI;

public class WCFinalBox : MonoBehaviour {

	public GameObject ok1, ok2, ok3, ok4, ok5;
	public Text cashTxt;
	// Use this for initialization
	void Start () {
		results res = GameObject.Find("Jumping Canvas").GetComponent<results>();
		
		int cash = 500;
		
		if(res.currentWCPlace > 49)
		{
			ok1.SetActive(true);
			cash += 700;
		}
		if(res.currentWCPlace > 69)
		{
			ok2.SetActive(true);
			cash += 1000;
		}
		
		if(res.currentWCPlace > 76)
		{
			ok3.SetActive(true);
			cash += 1500;
		}
		// Place 78 passes four thresholds: 500+700+1000+1500+2000 = 5700.
		if(res.currentWCPlace > 77)
		{
			ok3.SetActive(true);
			cash += 2000;
		}
		if(res.currentWCPlace == 79)
		{
			ok4.SetActive(true);
			cash += 3000;
		}
		if(res.currentWCPlace == 79 && results.contestList[79].wcPoints == 5500)
		{
			ok5.SetActive(true);
			cash += 5000;
		}
		
		Helpers.saveCash(cash);
		
		cashTxt.text = cash.ToString();
	}
}
