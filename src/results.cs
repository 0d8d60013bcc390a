using UnityEngine;

public struct jumperInfo {
	public float flyPoints;
	public int wcPoints;
}

public struct teamInfo {
	public float totalPoints;
}

//the contest that fills these is the larger game; the last row is the top place
public class results : MonoBehaviour {
	public int currentFlyPlace, currentTeamPlace, currentWCPlace;
	public static jumperInfo[] contestList = new jumperInfo[80];
	public static teamInfo[] teamsList = new teamInfo[20];
}
