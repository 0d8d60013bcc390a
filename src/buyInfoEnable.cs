/*
 * Shows a purchase prompt for the picked suit package and hides the first found of PlayerVisKomb,
 * PlayerVisKask or PlayerVisNarty, restoring it on disable.
 */
using UnityEngine;

public class buyInfoEnable : MonoBehaviour {
	public GameObject activeBox;
	void OnEnable () {
		// GameObject.Find only returns active objects. If none of the three is found, activeBox
		// keeps its earlier value.
		if(GameObject.Find("PlayerVisKomb")) {
			activeBox = GameObject.Find("PlayerVisKomb");
		} else if(GameObject.Find("PlayerVisKask")) {
			activeBox = GameObject.Find("PlayerVisKask");
		} else if(GameObject.Find("PlayerVisNarty")) {
			activeBox = GameObject.Find("PlayerVisNarty");
		}
		activeBox.SetActive(false);

		// The price text comes from the userBoughtInfo entry matching currentlyPickedSuit. With no
		// entry, a fixed 0,99$ price is shown.
		int infoIndex = ads._this.userBoughtInfo.FindIndex(x => x.index == ads._this.currentlyPickedSuit);
		if(infoIndex >= 0) {
			transform.FindChild ("Image/BoughtText").GetComponent<UnityEngine.UI.Text>().text = "Do you want to buy this package (suit, helmet and skis) for " +ads._this.userBoughtInfo[infoIndex].price+ "?";
		} else {
			transform.FindChild ("Image/BoughtText").GetComponent<UnityEngine.UI.Text>().text = "Do you want to buy this package (suit, helmet and skis) for 0,99$?";
		}
		transform.FindChild ("Image/OK").gameObject.SetActive(true);
		transform.FindChild ("Image/Cancel").gameObject.SetActive(true);
		transform.FindChild ("Image/BackButton").gameObject.SetActive(false);
	}

	void OnDisable() {
		activeBox.SetActive(true);
	}
}
