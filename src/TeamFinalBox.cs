/*
 * Awards cash after a team contest: starting from 200, each place threshold passed adds a bonus
 * and shows a tick object. The total is then added to the saved cash and displayed.
 */
using UnityEngine;
using UnityEngine.UI;

public class TeamFinalBox : MonoBehaviour {

	public GameObject ok1, ok2, ok3, ok4, ok5;
	public Text cashTxt;
	// Use this for initialization
	void Start () {
		results res = GameObject.Find("Jumping Canvas").GetComponent<results>();
		
		int cash = 200;
		
		if(res.currentTeamPlace > 9)
		{
			ok1.SetActive(true);
			cash += 350;
		}
		if(res.currentTeamPlace > 14)
		{
			ok2.SetActive(true);
			cash += 500;
		}
		
		if(res.currentTeamPlace > 16)
		{
			ok3.SetActive(true);
			cash += 800;
		}
		// Place 18 passes four thresholds: 200+350+500+800+1200 = 3050.
		if(res.currentTeamPlace > 17)
		{
			ok3.SetActive(true);
			cash += 1200;
		}
		if(res.currentTeamPlace == 19)
		{
			ok4.SetActive(true);
			cash += 1800;
		}
		if(res.currentTeamPlace == 19 && results.teamsList[19].totalPoints == 3200)
		{
			ok5.SetActive(true);
			cash += 3000;
		}
		
		Helpers.saveCash(cash);
		
		cashTxt.text = cash.ToString();
	}
	
}
