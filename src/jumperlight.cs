using UnityEngine;

public class jumperlight : MonoBehaviour {
	public Transform go;
	Vector3 lightUp = new Vector3(1,5,0);

	// Use this for initialization
	void Start () {
		transform.position = go.position + lightUp;
	}
	
	// Update is called once per frame
	void Update () {
		transform.position = go.position + lightUp;
	}
}
