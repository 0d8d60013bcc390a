/*
 * Reads the stored "leadScore" into onlinePoints when started, then sets scoreFromLeadLoaded.
 */
using UnityEngine;

public class gpg : MonoBehaviour {
	public static int onlinePoints;
	public static bool scoreFromLeadLoaded;

	void Start () {
		onlinePoints = PlayerPrefs.GetInt("leadScore", 0);
		scoreFromLeadLoaded = true;
	}
}
