/*
 * Follows the ski jumper with a camera whose offset and angles depend on the stage of the run.
 * Each LateUpdate picks a target by comparing the camera's x with Cam Point and Jump Point, then
 * checks whether the player has landed, and eases towards that target. camType, loaded from the
 * cameraType preference, chooses the cams entry used in flight.
 */
using UnityEngine;

[System.Serializable]
public class cameraSetting {
	public Vector3 dif3;
	public Vector3 rot3;
}

public class cam : MonoBehaviour {
	player playa;
	Transform go;
	Transform jump;
	Transform camPoint;

	Vector3 dif1 = new Vector3(3,0.5F,-3);
	Vector3 dif2 = new Vector3(2.7F,1,-13);
	public cameraSetting[] cams;
	Vector3 dif4 = new Vector3(3,1,-3);

	Vector3 rot1 = new Vector3(5,320,0);
	Vector3 rot2 = new Vector3(15,10,0);
	Vector3 rot4 = new Vector3(5,320,0);
	
	Vector3 added;
	
	//player set to control camera angle/position
	public static int camType = 1;
	
	void Awake () {
		go = GameObject.Find("Ski Jumper").transform;
		playa = GameObject.Find("Ski Jumper").GetComponent<player>();
		jump = GameObject.Find("Jump Point").transform;
		camPoint = GameObject.Find("Cam Point").transform;
		camType = PlayerPrefs.GetInt("cameraType", 1);
	}
	void Start () 
	{
		transform.position = go.position + dif1;
		// added holds the smoothed offset and starts at dif1, so easing begins from the start
		// position.
		added = dif1;
		transform.rotation = Quaternion.Euler(rot1);
	}
	
	// Update is called once per frame
	void LateUpdate () 
	{
		Vector3 targetOffset,targetAngles;
		// Stages are tested in order: before Cam Point, before Jump Point, airborne, then landed.
		if(transform.position.x < camPoint.position.x) {
			targetOffset = dif1;
			targetAngles = rot1;
		} else if(transform.position.x < jump.position.x) {
			targetOffset = dif2;
			targetAngles = rot2;
		} else if(playa.playerLanded == false) {
			targetOffset = cams[camType].dif3;
			targetAngles = cams[camType].rot3;
		} else {
			targetOffset = dif4;
			targetAngles = rot4;
		}
		// Covers 2*deltaTime of the remaining gap each frame, about 3.3% at 60 fps.
		added = Vector3.Lerp(added,targetOffset,2*Time.deltaTime);

		transform.position = go.position + added;
		transform.rotation = Quaternion.Lerp(Quaternion.Euler(transform.rotation.eulerAngles), Quaternion.Euler(targetAngles),2*Time.deltaTime);
	}
	/// <summary>
	/// Toggles between 0 and 1, and any other value becomes 0. It does not save the preference.
	/// </summary>
	public void changeCam() {
		if(camType == 0) {
			camType = 1;
		} else {
			camType = 0;
		}
	}
	public void bloom() {
		if(GetComponent<UnityStandardAssets.ImageEffects.Bloom>().enabled) {
			GetComponent<UnityStandardAssets.ImageEffects.Bloom>().enabled = false;
		} else {
			GetComponent<UnityStandardAssets.ImageEffects.Bloom>().enabled = true;
		}
	}
}
