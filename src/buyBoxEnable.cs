/*
 * Drives the credits-for-equipment dialog. Enabling it resets to the question with OK and Cancel,
 * and boughtSuccess switches to the result with only Back shown. _this is set on each enable, so
 * other code reaches the open dialog.
 */
using UnityEngine;

public class buyBoxEnable : MonoBehaviour {
	public static buyBoxEnable _this;
	public Sprite[] iconSprites;
	public UnityEngine.UI.Text info;
	public GameObject okBtn;
	public GameObject cancelBtn;
	public GameObject backBtn;
	public GameObject unknown;
	public GameObject drawed;
	void OnEnable () {
		_this = this;
		backBtn.SetActive(false);
		okBtn.SetActive(true);
		cancelBtn.SetActive(true);
		unknown.SetActive(true);
		drawed.SetActive(false);

		info.text = "Do you want to spend 5000 credits to get some new equipment?";
	}

	/// <summary>
	/// bought indexes iconSprites; values below 3 keep the unknown placeholder. type is not read.
	/// </summary>
	public void boughtSuccess(int bought, int type = 0) {
		backBtn.SetActive(true);
		okBtn.SetActive(false);
		cancelBtn.SetActive(false);
		if(bought >= 3)  {
			unknown.SetActive(false);
			drawed.GetComponent<UnityEngine.UI.Image>().sprite = iconSprites[bought];
			drawed.SetActive(true);
		}
	}

}
