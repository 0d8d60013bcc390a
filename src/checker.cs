/*
 * Writes a rigidbody's vertical velocity, or its angular speed when someBool is false, to this UI
 * text each frame with three decimals.
 */
using UnityEngine;

public class checker : MonoBehaviour {

	public Rigidbody rb;
	public bool someBool;
	private UnityEngine.UI.Text txt;
	void Awake() {
		txt = GetComponent<UnityEngine.UI.Text> ();
	}

	// Update is called once per frame
	void Update () 
	{
		if(someBool ==true) {
			txt.text = rb.velocity.y.ToString ("F3");
		}
		else {
			txt.text = rb.angularVelocity.magnitude.ToString ("F3"); 
		}
	}
}
