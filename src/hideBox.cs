/*
 * Clears the animator's isOn flag, then deactivates the object after 0.7 seconds.
 */
using UnityEngine;
using System.Collections;

public class hideBox : MonoBehaviour {

	public void hide() {
		GetComponent<Animator>().SetBool("isOn", false);
		StartCoroutine(Disable());
	}

	IEnumerator Disable() {
		yield return new WaitForSeconds(0.7f);
		this.gameObject.SetActive(false);
	}
}
