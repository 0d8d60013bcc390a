/*
 * Turns the object about y towards the slider value. rotateIt snaps to it, while Update eases
 * towards it each frame.
 */
using UnityEngine;

public class rotateVis : MonoBehaviour {
	public UnityEngine.UI.Slider sld;
	public void rotateIt() {
		transform.localRotation = Quaternion.Euler(0,sld.value,0);
	}
	void Update() {
		transform.localRotation = Quaternion.Euler(0,Mathf.Lerp(transform.localRotation.eulerAngles.y,sld.value,3*Time.deltaTime),0);
	}
}
