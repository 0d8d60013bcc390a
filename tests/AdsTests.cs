/*
 * Drives the ads script through the Prime31 classes and checks what it writes to the AdmobInfo
 * text, PlayerPrefs, the banner and interstitial state, the leaderboard scores and the starter
 * arrays. Each test first builds the AdmobInfo text and the Ads object and runs one frame. Tests
 * then raise the plug-in's static events by hand, or call Host.Frame with large steps to move
 * Time.time past the ad timers. Sell fills the store catalogue, Bought makes purchase records, and
 * Dialog builds the BuySuits dialog.
 */
using System.Collections.Generic;
using System.Linq;
using Prime31;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AdsTests : Scene {
	Text info;

	ads StartAds() {
		info = new GameObject("AdmobInfo").AddComponent<Text>();
		ads a = new GameObject("Ads").AddComponent<ads>();
		// After this single frame the first test already sees the billing and inventory lines and
		// a shown banner, because the store and ad classes answer inside the calls themselves.
		Host.Frame(0.1f);
		return a;
	}

	static GooglePurchase Bought(string sku, GooglePurchase.GooglePurchaseState state = GooglePurchase.GooglePurchaseState.Purchased) {
		return new GooglePurchase { productId = sku, purchaseState = state };
	}

	static void Sell(params int[] packs) {
		// Pack n gets SKU kombinezon2015_n, title "Pack n" and price "n,49 zl", so pack 40 costs
		// "40,49 zl", as the buy dialog test reads back.
		foreach(int n in packs)
			GoogleIAB.catalogue.Add(new GoogleSkuInfo { productId = "kombinezon2015_" + n, title = "Pack " + n, price = n + ",49 zl" });
	}

	[Fact]
	public void StartUpQueriesTheStoreAndAsksForABanner() {
		// Fifty rows are offered (packs 31 to 80), yet userBoughtInfo is expected to hold 35
		// entries.
		Sell(Enumerable.Range(31, 50).ToArray());
		ads a = StartAds();

		// -1 and -2 are Unity's SleepTimeout.NeverSleep and SleepTimeout.SystemSetting: the screen
		// never sleeps while running, and the system setting is restored on quit.
		Assert.Equal(-1, Screen.sleepTimeout);
		Assert.Contains("Billing OK\n", info.text);
		Assert.Contains("Inventory OK\n", info.text);
		Assert.Equal(35, a.userBoughtInfo.Count);
		// The -1 default proves that the key was actually written as 0 when no ad-removal purchase
		// exists.
		Assert.Equal(0, PlayerPrefs.GetInt("adsremoved", -1));
		Assert.Equal("shown", AdMob.banner);

		Application.Quit();
		Assert.Equal(-2, Screen.sleepTimeout);
	}

	[Fact]
	public void EscapeQuitsOrClicksTheFirstButtonThere() {
		StartAds();
		List<string> clicked = new List<string>();
		// Each helper button records its own name when clicked. escape holds Escape for exactly
		// one frame, since Frame clears the keys at its end.
		System.Action<string> button = name => new GameObject(name).AddComponent<Button>().onClick.AddListener(() => clicked.Add(name));
		System.Action escape = () => { Input.keysDown.Add(KeyCode.Escape); Host.Frame(0.1f); };

		button("Back Button");
		escape();
		new GameObject("StartMenu");
		// Back Button is still in the scene, yet the press quits and records no second click, so
		// StartMenu outranks it.
		escape();
		Assert.True(Application.quit);

		Application.loadedLevel = 3;
		button("PauseBtn");
		escape();
		button("ExitButton");
		escape();
		button("UnpauseBtn");
		escape();
		// Each press clicks only the newest button: ExitButton wins over PauseBtn, and UnpauseBtn
		// over both. At level 3, StartMenu no longer quits instead.
		Assert.Equal(new[] { "Back Button", "PauseBtn", "ExitButton", "UnpauseBtn" }, clicked);
	}

	[Fact]
	public void BannerIsHiddenShownOrAskedForAgain() {
		ads a = StartAds();
		a.bannerHide(true);
		Assert.Equal("hidden", AdMob.banner);
		a.bannerHide(false);
		Assert.Equal("shown", AdMob.banner);

		// Calls the handler that the ads script put on the static event, as a failed banner load
		// would.
		AdMob.failedToReceiveAdEvent("no fill");
		Assert.False(a.adLoaded);
		Assert.EndsWith("Billing OK\nBłąd:no fill\n", info.text);
		a.bannerHide(false);
		Assert.False(a.adLoaded);
		// A re-request made right after the failure loads nothing. Moving Time.time from 0.1 to
		// 61.1 lets the next bannerHide(false) ask again, and the banner's received event logs the
		// load.
		Host.Frame(61);
		a.bannerHide(false);
		Assert.True(a.adLoaded);
		Assert.EndsWith("Błąd:no fill\nReklama załadowana\n", info.text);

		// Once ads are removed, a hide request leaves the banner shown.
		ads.bRemoveTrue = true;
		a.bannerHide(true);
		Assert.Equal("shown", AdMob.banner);
	}

	[Fact]
	public void InterstitialIsLoadedAfter40sAndShownEvery200s() {
		ads a = StartAds();
		a.showFull();
		Assert.False(AdMob.isInterstitalReady());
		// At 0.1 s showFull requests nothing. At 41.1 s it requests an interstitial, but it does
		// not display it yet.
		Host.Frame(41);
		a.showFull();
		Assert.True(AdMob.isInterstitalReady());
		a.showFull();
		Assert.Equal(0, AdMob.interstitialsDisplayed);

		// At 201.1 s the ready interstitial is displayed once. The following call does not request
		// a new one.
		Host.Frame(160);
		a.showFull();
		Assert.Equal(1, AdMob.interstitialsDisplayed);
		a.showFull();
		Assert.False(AdMob.isInterstitalReady());

		// After removal, even at 601.1 s, nothing is requested.
		ads.bRemoveTrue = true;
		Host.Frame(400);
		a.showFull();
		Assert.False(AdMob.isInterstitalReady());
	}

	/// <summary>
	/// Ad removal shows in three places: the static flag, the "adsremoved" pref set to 1, and a
	/// destroyed banner.
	/// </summary>
	static void AdsRemoved() {
		Assert.True(ads.bRemoveTrue);
		Assert.Equal(1, PlayerPrefs.GetInt("adsremoved"));
		Assert.Equal("destroyed", AdMob.banner);
	}

	[Fact]
	public void InventoryUnlocksPurchasedPacksAndRemovesAds() {
		Sell(31, 32);
		ads a = StartAds();
		// The handler is called directly. The SKU list is empty, so titles and prices come from
		// the catalogue read at start-up. The canceled pack 32 stays unbought, and
		// adsremove_skijump triggers the removal.
		GoogleIABManager.queryInventorySucceededEvent(new List<GooglePurchase> { Bought("kombinezon2015_31"), Bought("kombinezon2015_32", GooglePurchase.GooglePurchaseState.Canceled),
			Bought("adsremove_skijump") }, new List<GoogleSkuInfo>());

		Assert.Equal(new[] { "31 Pack 31 True 31,49 zl", "32 Pack 32 False 32,49 zl" }, a.userBoughtInfo.Select(b => b.index + " " + b.name + " " + b.bought + " " + b.price));
		// Pack 31 sets index 30 in all three arrays. The canceled pack 32 leaves kombi[31] at 0.
		Assert.Equal(new[] { 1, 1, 1, 0 }, new[] { starter.kombi[30], starter.kaski[30], starter.narty[30], starter.kombi[31] });
		// The narty array is already saved to PlayerPrefs, not only changed in memory.
		Assert.Equal(1, Helpers.StrToObject<int[]>(PlayerPrefs.GetString("narty"))[30]);
		AdsRemoved();
	}

	[Fact]
	public void BillingOrInventoryErrorsKeepAdsOn() {
		StartAds();
		ads.bRemoveTrue = true;
		// Clearing the banner first makes the next assert prove that the billing error creates a
		// banner again, and that the removal flag is reset.
		AdMob.banner = null;
		GoogleIABManager.billingNotSupportedEvent("no store");
		Assert.False(ads.bRemoveTrue);
		Assert.Equal("shown", AdMob.banner);
		Assert.EndsWith("Billing error: no store\n", info.text);

		AdMob.banner = null;
		GoogleIABManager.queryInventoryFailedEvent("timeout");
		Assert.Equal("shown", AdMob.banner);
		Assert.EndsWith("Bad inventory: timeout\n", info.text);
	}

	// The BuySuits dialog's Image with BoughtText, then OK, Cancel and BackButton, all shown.
	static GameObject[] Dialog(GameObject dialog) {
		// parts[0] (Image) hangs under the dialog and the other four under Image. Only BoughtText
		// gets a Text.
		GameObject[] parts = { new GameObject("Image"), new GameObject("BoughtText"), new GameObject("OK"), new GameObject("Cancel"), new GameObject("BackButton") };
		parts[0].transform.parent = dialog.transform;
		parts[1].AddComponent<Text>();
		foreach(GameObject p in parts.Skip(1))
			p.transform.parent = parts[0].transform;
		return parts;
	}

	[Fact]
	public void PurchaseUnlocksThePackAndThanks() {
		Sell(33);
		ads a = StartAds();
		GameObject[] dialog = Dialog(new GameObject("BuySuits"));

		GoogleIABManager.purchaseSucceededEvent(Bought("kombinezon2015_33"));
		Assert.True(a.userBoughtInfo[0].bought);
		Assert.Equal(1, starter.kaski[32]);
		Assert.Equal(1, Helpers.StrToObject<int[]>(PlayerPrefs.GetString("kombi"))[32]);
		Assert.Equal("Thank you for your purchase.", dialog[1].GetComponent<Text>().text);
		// After the purchase, OK and Cancel are hidden and BackButton is shown.
		Assert.Equal(new[] { false, false, true }, dialog.Skip(2).Select(b => b.activeSelf));

		GoogleIABManager.purchaseSucceededEvent(Bought("adsremove_skijump"));
		AdsRemoved();
	}

	[Fact]
	public void DistanceGoesToTheHillsLeaderboardWhenSignedIn() {
		ads a = StartAds();
		Application.loadedLevel = 5;
		a.sendScoreToGoogle(123.456f);
		Assert.Empty(PlayGameServices.scores);

		PlayGameServices.signedIn = true;
		a.sendScoreToGoogle(123.456f);
		// Level 5 picks leads[55-5], which is leads[50]. The distance 123.456 is stored in
		// hundredths, so 12345.6 rounds to 12346.
		Assert.Equal(12346, PlayGameServices.scores[starter.leads[50]]);
	}

	[Fact]
	public void OnlineScoreAddsToTheLoadedTotal() {
		ads a = StartAds();
		PlayGameServices.signedIn = true;
		a.googleOnlineScore(50);
		// Until gpg has loaded the stored total, no score is sent.
		Assert.Empty(PlayGameServices.scores);

		PlayerPrefs.SetInt("leadScore", 1000);
		new GameObject("gpg").AddComponent<gpg>();
		Host.Frame(0.1f);
		// gpg has loaded 1000 from "leadScore", so adding 50 gives 1050. That value lands in
		// onlinePoints, on the leaderboard and back in the pref.
		a.googleOnlineScore(50);
		Assert.Equal(1050, gpg.onlinePoints);
		Assert.Equal(1050, PlayGameServices.scores["YOUR_LEADERBOARD_ID"]);
		Assert.Equal(1050, PlayerPrefs.GetInt("leadScore"));
	}

	GameObject PickButton(int type, int index) {
		GameObject b = Obj("Pick");
		b.AddComponent<UnityEngine.UI.Outline>();
		availableCheck check = b.AddComponent<availableCheck>();
		check.type = type;
		check.index = index;
		Add<Image>("Image", b.transform).gameObject.SetActive(true);
		Add<Text>("Text", Obj("SuitBuyButton", b.transform).transform).gameObject.SetActive(true);
		// The button itself is switched on last, after its Image and SuitBuyButton/Text children
		// exist.
		b.SetActive(true);
		return b;
	}

	[Fact]
	public void PickButtonsShowWhatIsOwnedAndWhatCanBeBought() {
		Sell(32, 33);
		ads a = StartAds();
		a.userBoughtInfo[1].bought = true;
		starter.kombi[30] = starter.narty[4] = 1;
		Color dimmed = new Color32(255, 255, 255, 180);

		GameObject[] buttons = { PickButton(1, 31), PickButton(2, 32), PickButton(2, 33), PickButton(3, 5) };
		// The name comes from type and index: 1 gives Komb, 2 Kask and 3 Narty.
		Assert.Equal(new[] { "ButtonKombPick31", "ButtonKaskPick32", "ButtonKaskPick33", "ButtonNartyPick5" }, buttons.Select(b => b.name));
		// Owned items (kombi[30] for item 31, narty[4] for item 5) keep full alpha. Unowned ones
		// are dimmed to 180/255, about 0.71.
		Assert.Equal(new[] { 1, dimmed.a, dimmed.a, 1 }, buttons.Select(b => b.transform.FindChild("Image").GetComponent<Image>().color.a));
		// Only pack 32 shows BUY: it is sold and not yet bought. Pack 33 is marked bought in
		// userBoughtInfo but not owned, so it is dimmed with no buy button.
		Assert.Equal(new[] { false, true, false, false }, buttons.Select(b => b.transform.FindChild("SuitBuyButton").gameObject.activeSelf));
		Assert.Equal("BUY", buttons[1].transform.FindChild("SuitBuyButton/Text").GetComponent<Text>().text);

		buttons[0].GetComponent<UnityEngine.UI.Outline>().enabled = true;
		// Switching the button off also turns its Outline off.
		buttons[0].SetActive(false);
		Assert.False(buttons[0].GetComponent<UnityEngine.UI.Outline>().enabled);
	}

	[Fact]
	public void BuyDialogHidesThePreviewAndAsksThePrice() {
		Sell(40);
		ads a = StartAds();
		GameObject preview = new GameObject("PlayerVisKask");
		buyInfoEnable dialog = Add<buyInfoEnable>("BuySuits");
		GameObject[] parts = Dialog(dialog.gameObject);
		Text text = parts[1].GetComponent<Text>();

		a.currentlyPickedSuit = 40;
		// Showing the dialog hides the PlayerVisKask preview and asks the catalogue price of the
		// picked pack. OK and Cancel are shown and BackButton hidden. Hiding the dialog brings the
		// preview back.
		dialog.gameObject.SetActive(true);
		Assert.False(preview.activeSelf);
		Assert.Equal("Do you want to buy this package (suit, helmet and skis) for 40,49 zl?", text.text);
		Assert.Equal(new[] { true, true, false }, parts.Skip(2).Select(b => b.activeSelf));
		dialog.gameObject.SetActive(false);
		Assert.True(preview.activeSelf);

		a.currentlyPickedSuit = 41;
		dialog.gameObject.SetActive(true);
		// Pack 41 is not in the catalogue, so the question falls back to "0,99$".
		Assert.EndsWith("for 0,99$?", text.text);
	}
}
