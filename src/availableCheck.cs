/*
 * Marks an equipment pick button as owned or not and decides whether its buy button shows. On
 * enable, type picks which of starter's arrays (kombi, kaski or narty) is read at index-1. Owned
 * items get a fully opaque image and others alpha 180, and the object is renamed after type and
 * index. For index above 30, the bought list in ads._this is also checked to show or hide
 * SuitBuyButton.
 */
using UnityEngine;

public class availableCheck : MonoBehaviour {
	/// <summary>
	/// One-based position of the item, since the arrays are read at index-1; index 1 reads element
	/// 0.
	/// </summary>
	public int index;
	/// <summary>
	/// 1 reads kombi, 2 kaski and 3 narty. Any other value leaves colour and name unchanged but
	/// still runs the index above 30 check.
	/// </summary>
	public int type;
	void OnEnable () {
		if(type == 1) {
			if(starter.kombi[index-1] == 1) {
				transform.FindChild("Image").GetComponent<UnityEngine.UI.Image>().color = new Color32(255,255,255,255);
			} else {
				transform.FindChild("Image").GetComponent<UnityEngine.UI.Image>().color = new Color32(255,255,255,180);
			}
			this.name = "ButtonKombPick" +index;
		} else if(type == 2) {
			if(starter.kaski[index-1] == 1) {
				transform.FindChild("Image").GetComponent<UnityEngine.UI.Image>().color = new Color32(255,255,255,255);
			} else {
				transform.FindChild("Image").GetComponent<UnityEngine.UI.Image>().color = new Color32(255,255,255,180);
			}
			this.name = "ButtonKaskPick" +index;
		} else if(type == 3) {
			if(starter.narty[index-1] == 1) {
				transform.FindChild("Image").GetComponent<UnityEngine.UI.Image>().color = new Color32(255,255,255,255);
			} else {
				transform.FindChild("Image").GetComponent<UnityEngine.UI.Image>().color = new Color32(255,255,255,180);
			}
			this.name = "ButtonNartyPick" +index;
		}
		// Only items above 30 have their buy button handled here. A bought entry or an owned item
		// hides it, otherwise it shows.
		if(index > 30) {
			int infoIndex = ads._this.userBoughtInfo.FindIndex(x => x.index == index);
			if(infoIndex >= 0) {
				transform.FindChild("SuitBuyButton").transform.FindChild("Text").GetComponent<UnityEngine.UI.Text>().text = "BUY";
				if(ads._this.userBoughtInfo[infoIndex].bought == true) {
					transform.FindChild("SuitBuyButton").gameObject.SetActive(false);
				} else if(starter.kombi[index-1] == 1 && type == 1) {
					transform.FindChild("SuitBuyButton").gameObject.SetActive(false);
				} else if(starter.kaski[index-1] == 1 && type == 2) {
					transform.FindChild("SuitBuyButton").gameObject.SetActive(false);
				} else if(starter.narty[index-1] == 1 && type == 3) {
					transform.FindChild("SuitBuyButton").gameObject.SetActive(false);
				} else {
					transform.FindChild("SuitBuyButton").gameObject.SetActive(true);
				}
			} else {
				if(starter.kombi[index-1] == 1 && type == 1) {
					transform.FindChild("SuitBuyButton").gameObject.SetActive(false);
				} else if(starter.kaski[index-1] == 1 && type == 2) {
					transform.FindChild("SuitBuyButton").gameObject.SetActive(false);
				} else if(starter.narty[index-1] == 1 && type == 3) {
					transform.FindChild("SuitBuyButton").gameObject.SetActive(false);
				} else {
					transform.FindChild("SuitBuyButton").gameObject.SetActive(true);
				}
			}
		}
		
	}

	/// <summary>
	/// Turns the outline off, so it starts disabled when the button is enabled again.
	/// </summary>
	void OnDisable() {
		this.GetComponent<UnityEngine.UI.Outline>().enabled = false;
	}
}
