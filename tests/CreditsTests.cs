/*
 * Tests for the game's saved credits and equipment: each test builds objects in the empty scene
 * that the Scene base prepares, then drives them directly or with Host.Frame and checks texts,
 * active flags and stored values. Equipment arrays are saved with starter's save methods and read
 * back when a new starter component is added. Credits go through Helpers.saveCash and loadCash,
 * which also refresh a "CreditsText" label, and start from the 100 that empty PlayerPrefs yield.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CreditsTests : Scene {
	[Fact]
	public void StarterFindsSavedEquipmentAgain() {
		new GameObject("starter").AddComponent<starter>();
		// On empty PlayerPrefs a fresh starter leaves all three arrays as 80 zeros.
		Assert.All(new[] { starter.kombi, starter.kaski, starter.narty }, a => Assert.Equal(new int[80], a));

		starter.kombi[4] = starter.kaski[9] = starter.narty[79] = 1;
		starter.saveKombi();
		starter.saveKaski();
		starter.saveNarty();
		// Nulling the statics means the second starter can only get the arrays back from what was
		// saved.
		starter.kombi = starter.kaski = starter.narty = null;
		new GameObject("starter").AddComponent<starter>();

		// The AND is 1 only when all three marked slots are 1, and a total of 3 shows that no
		// other slot came back set.
		Assert.Equal(1, starter.kombi[4] & starter.kaski[9] & starter.narty[79]);
		Assert.Equal(3, starter.kombi.Sum() + starter.kaski.Sum() + starter.narty.Sum());
	}

	/// <summary>
	/// Each row gives the box type, the place written to all three place fields, the expected award
	/// and how many ok marks should end up active.
	/// </summary>
	[Theory]
	[InlineData(typeof(WCFinalBox), 79, 13700, 5)]
	[InlineData(typeof(TeamFinalBox), 12, 550, 1)]
	[InlineData(typeof(FlyFinalBox), 0, 150, 0)]
	[InlineData(typeof(FlyFinalBox), 79, 3400, 4)]
	public void FinalBoxRewardsThePlace(Type box, int place, int cash, int marks) {
		Text credits = new GameObject("CreditsText").AddComponent<Text>();
		results res = new GameObject("Jumping Canvas").AddComponent<results>();
		res.currentFlyPlace = res.currentTeamPlace = res.currentWCPlace = place;
		results.contestList[79].wcPoints = 5500;
		// AddComponent<T> is generic, so the Type from the row is bound with MakeGenericMethod and
		// invoked on a new GameObject.
		MonoBehaviour b = (MonoBehaviour)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(box).Invoke(new GameObject("Box"), null);
		// The marks start inactive, so the count checks only those the box switched on.
		GameObject[] oks = Enumerable.Range(1, 5).Select(i => Obj("ok" + i)).ToArray();
		for(int i = 0; i < 5; i++)
			box.GetField("ok" + (i + 1)).SetValue(b, oks[i]);
		Text cashTxt = new GameObject("Cash").AddComponent<Text>();
		box.GetField("cashTxt").SetValue(b, cashTxt);

		Host.Frame(0.1f);

		Assert.Equal(cash.ToString(), cashTxt.text);
		// The label shows the 100 baseline plus the award, e.g. 100 + 550 = 650 for team place 12.
		Assert.Equal((100 + cash).ToString(), credits.text);
		Assert.Equal(marks, oks.Count(o => o.activeSelf));
	}

	[Fact]
	public void CreditsAreSignedNeverNegativeAndFallBackWhenTampered() {
		Text credits = new GameObject("CreditsText").AddComponent<Text>();
		Assert.Equal(100, Helpers.loadCash());

		// The amount is added to the stored total, 100 + 150 = 250, and the label is refreshed.
		Helpers.saveCash(150);
		Assert.Equal(250, Helpers.loadCash());
		Assert.Equal("ad9ed278142d04fcce9fcec236115731", PlayerPrefs.GetString("earnedHash"));
		Assert.Equal("250", credits.text);

		// 250 - 1000 would give -750, and the total is held at 0 instead.
		Helpers.saveCash(-1000);
		Assert.Equal(0, Helpers.loadCash());

		// Writing earnedCash directly leaves earnedHash unchanged, so loadCash falls back to 100.
		PlayerPrefs.SetInt("earnedCash", 99999);
		Assert.Equal(100, Helpers.loadCash());
		Assert.Equal("100", credits.text);
	}

	[Fact]
	public void ObjectsTurnIntoStringsAndBack() {
		int[] owned = { 0, 1, 0, 1 };
		Assert.Equal(owned, Helpers.StrToObject<int[]>(Helpers.ObjectToStr(owned)));
		// Empty or non-base64 input gives null rather than an exception.
		Assert.Null(Helpers.StrToObject<int[]>(""));
		Assert.Null(Helpers.StrToObject<int[]>("not base64!"));
	}

	[Fact]
	public void CashTextShowsCreditsWhenEnabled() {
		// The object stays inactive until the 200 credits are saved, so cashText's OnEnable shows
		// 100 + 200.
		Text txt = Add<Text>("Cash");
		txt.gameObject.AddComponent<cashText>();
		Helpers.saveCash(200);
		txt.gameObject.SetActive(true);
		Assert.Equal("300", txt.text);
	}

	[Fact]
	public void PlayerMenuOffersEquipmentFrom5000Credits() {
		playerMenuEnable menu = Add<playerMenuEnable>("Player Menu");
		menu.purple = new Color(0.5f, 0, 0.5f);
		menu.grey = new Color(0.5f, 0.5f, 0.5f);
		Button buy = new GameObject("Buy Button").AddComponent<Button>();
		Image image = Add<Image>("Image", buy.transform);
		Text text = Add<Text>("Text", buy.transform);
		// 100 + 1100 = 1200 is short of 5000, so the button is off and grey and shows the
		// progress.
		Helpers.saveCash(1100);

		menu.gameObject.SetActive(true);
		Assert.False(buy.enabled);
		Assert.Equal(menu.grey, image.color);
		Assert.Equal("YOU GOT $1200/$5000", text.text);

		menu.gameObject.SetActive(false);
		// 1200 + 3800 reaches 5000 exactly, so the price is met at equality; toggling the object
		// reruns OnEnable.
		Helpers.saveCash(3800);
		menu.gameObject.SetActive(true);
		Assert.True(buy.enabled);
		Assert.Equal(menu.purple, image.color);
		Assert.Equal("NEW EQUIPMENT 5000 CREDITS", text.text);
	}

	[Fact]
	public void BuyBoxResetsOnEnableAndShowsTheDrawnItem() {
		buyBoxEnable box = Add<buyBoxEnable>("Buy Box");
		box.iconSprites = Enumerable.Range(0, 6).Select(i => new Sprite()).ToArray();
		box.info = Add<Text>("Info");
		GameObject[] parts = { box.okBtn = Obj("OK"), box.cancelBtn = Obj("Cancel"), box.backBtn = Obj("Back"), box.unknown = Obj("Unknown"),
			 box.drawed = Add<Image>("Drawn").gameObject };
		// The string holds the active flags in the order OK, Cancel, Back, Unknown, Drawn.
		Func<string> shown = () => string.Concat(parts.Select(p => p.activeSelf ? "1" : "0"));

		box.gameObject.SetActive(true);
		Assert.Equal("11010", shown());
		Assert.Equal("Do you want to spend 5000 credits to get some new equipment?", box.info.text);

		// Both results hide OK and Cancel and show Back; item 2 keeps Unknown showing, while item
		// 5 hides it and shows Drawn with sprite 5.
		box.boughtSuccess(2);
		Assert.Equal("00110", shown());
		box.boughtSuccess(5);
		Assert.Equal("00101", shown());
		Assert.Same(box.iconSprites[5], box.drawed.GetComponent<Image>().sprite);

		box.gameObject.SetActive(false);
		box.gameObject.SetActive(true);
		Assert.Equal("11010", shown());
	}
}
