/*
 * Awards cash after a fly contest: starting from 150, each place threshold passed adds a bonus and
 * shows a tick object. The total is then added to the saved cash and displayed.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlyFinalBox : MonoBehaviour {

	public GameObject ok1, ok2, ok3, ok4, ok5;
	public Text cashTxt;
	// Use this for initialization
	void Start () {
		results res = GameObject.Find("Jumping Canvas").GetComponent<results>();
		
		int cash = 150;
		
		if(res.currentFlyPlace > 64)
		{
			ok1.SetActive(true);
			cash += 150;
		}
		if(res.currentFlyPlace > 69)
		{
			ok2.SetActive(true);
			cash += 300;
		}
		
		if(res.currentFlyPlace > 76)
		{
			ok3.SetActive(true);
			cash += 600;
		}
		// Place 78 passes four thresholds: 150+150+300+600+800 = 2000.
		if(res.currentFlyPlace > 77)
		{
			ok3.SetActive(true);
			cash += 800;
		}
		if(res.currentFlyPlace == 79)
		{
			ok4.SetActive(true);
			cash += 1400;
		}
		if(res.currentFlyPlace == 79 && results.contestList[79].flyPoints == 225)
		{
			ok5.SetActive(true);
			cash += 2000;
		}
		
		Helpers.saveCash(cash);
		
		cashTxt.text = cash.ToString();
	}
}
