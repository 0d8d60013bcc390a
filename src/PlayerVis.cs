using UnityEngine;

public class PlayerVis : MonoBehaviour {

	GameObject go;

	void Awake () {
		go = GameObject.Find("Jumper Collision");
	}
	
	// Update is called once per frame
	void LateUpdate () {
		transform.position = go.transform.position;
		transform.rotation = go.transform.rotation;
	}
}
