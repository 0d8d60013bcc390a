/*
 * On enable, the Buy Button is enabled and purple when saved cash is at least 5000. Otherwise it
 * is disabled, greyed and shows the cash against 5000; for example, 3200 shows YOU GOT
 * $3200/$5000.
 */
using UnityEngine;

public class playerMenuEnable : MonoBehaviour {
	public Color purple;
	public Color grey;
	void OnEnable () {
		int cashCr = Helpers.loadCash();
		if(cashCr >= 5000) {
			GameObject.Find("Buy Button").GetComponent<UnityEngine.UI.Button>().enabled = true;
			GameObject.Find("Buy Button").transform.FindChild("Image").GetComponent<UnityEngine.UI.Image>().color = purple;
			GameObject.Find("Buy Button").transform.FindChild("Text").GetComponent<UnityEngine.UI.Text>().text = "NEW EQUIPMENT 5000 CREDITS";
		} else {
			GameObject.Find("Buy Button").GetComponent<UnityEngine.UI.Button>().enabled = false;
			GameObject.Find("Buy Button").transform.FindChild("Image").GetComponent<UnityEngine.UI.Image>().color = grey;
			GameObject.Find("Buy Button").transform.FindChild("Text").GetComponent<UnityEngine.UI.Text>().text = "YOU GOT $" +cashCr+"/$5000";
		}
	}
}
