using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using Prime31;

//billing start
[System.Serializable]
public class boughtInfo{
	public int index;
	public string name;
	public bool bought;
	public string price;
	public boughtInfo(int ind, string nm, bool bt, string pr)
	{
		this.index = ind;
		this.name = nm;
		this.bought = bt;
		this.price = pr;
	}
}

/// <summary>
/// Single persistent object for ads, billing and the back key; Start sets _this and keeps it across
/// scene loads.
/// </summary>
public class ads : MonoBehaviour {

	public static ads _this = null;
	/// <summary>
	/// Static so it holds across scenes; once true, no banner or interstitial is requested or
	/// shown.
	/// </summary>
	public static bool bRemoveTrue; //remove status
	
	public bool purchasesLoaded, purchasesNotLoaded = true; //billing
	
	public bool adLoaded; //reklama czy byla zaladowana
	
	public bool fullFailed, loadingFull; //byla proba pelnoekrnanowej i sie nie udalo
	
	public float lastShowedFull;
	
	public float lastLoaded; //kiedy reklama zostala zaladowana
	
	public int stDefault;
	
	//billing
	public List<boughtInfo> userBoughtInfo = new List<boughtInfo>();//purchased info
	public int currentlyPickedSuit;
	
	void Start () {
		_this = this;
  		DontDestroyOnLoad(gameObject);
		
		// -2 restores the system sleep setting on quit, while -1 keeps the screen on.
		stDefault = -2;
		Screen.sleepTimeout = -1; //nigdy nie gasimy wyswietlacza
		
		AdMob.receivedAdEvent += receiveAd;
		AdMob.failedToReceiveAdEvent += receiveAdFail;
		AdMob.interstitialReceivedAdEvent += receiveFull;
		AdMob.interstitialFailedToReceiveAdEvent += receiveFullFail;
		
		//billing
		GoogleIABManager.billingSupportedEvent += billingOK;
		GoogleIABManager.billingNotSupportedEvent += billingERROR;
		GoogleIABManager.queryInventorySucceededEvent += inventoryOK;
		GoogleIABManager.queryInventoryFailedEvent += inventoryERROR;
		GoogleIABManager.purchaseFailedEvent += purchaseERROR;
        GoogleIABManager.purchaseSucceededEvent += purchaseOK;
		
		GoogleIAB.init("YOUR_GOOGLE_PLAY_LICENSE_KEY");
	}

	void OnApplicationQuit(){
		Screen.sleepTimeout = stDefault;
	}

	void Update () {
		// Back key: in scene 0 quits from the start menu or presses Back; elsewhere presses the
		// first found of UnpauseBtn, ExitButton, PauseBtn.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			if(Application.loadedLevel == 0)//menu glowne
			{
			    if(GameObject.Find("StartMenu")) //jesli startowe menu
				{
					Application.Quit();
				}
				else//jesli jakies przejscie to wchodzimy do startowego menu
				{
					if(GameObject.Find("Back Button"))
					{
						GameObject.Find("Back Button").GetComponent<Button>().onClick.Invoke();
					}
				}
			}
			else//gdzies poza menu glownym wiadomo wychodzimy
			{
				//czy pauza
				if(GameObject.Find("UnpauseBtn"))
				{
					GameObject.Find("UnpauseBtn").GetComponent<Button>().onClick.Invoke();
				}
				else //czy wracamy do simple menu
				{
					if(GameObject.Find("ExitButton"))
					{
						GameObject.Find("ExitButton").GetComponent<Button>().onClick.Invoke();
					}
					else //czy wchodzimy na pauze, nie nie jest to wazna rzecz
					{
						if(GameObject.Find("PauseBtn"))
						{
							GameObject.Find("PauseBtn").GetComponent<Button>().onClick.Invoke();
						}
					}
				}
			}
		}
	}
	
	private IEnumerator screens()//potrzebne do podobania zdjec w social
	{
		// Captured at 3x screen resolution; Time.time in the name keeps captures taken at
		// different times apart.
		Application.CaptureScreenshot("Screenshot_" + Time.time + ".png", 3);
		yield return null;
	}

	void newBanner() { //stworz banner
		adLoaded = false;
		// Stamped at request time, so bannerHide waits 60 s before asking again.
		lastLoaded = Time.realtimeSinceStartup;
		AdMob.createBanner ("YOUR_ADMOB_BANNER_UNIT_ID_1", "YOUR_ADMOB_BANNER_UNIT_ID_2", AdMobBanner.SmartBannerPortrait, AdMobLocation.BottomCenter);
	}
	
	void newFull(){//zladuj pelna reklame
		// loadingFull blocks a second request until receiveFull or receiveFullFail clears it.
		fullFailed = false;
		loadingFull = true;
		AdMob.requestInterstital("YOUR_ADMOB_INTERSTITIAL_UNIT_ID_1", "YOUR_ADMOB_INTERSTITIAL_UNIT_ID_2");
	}

	/// <summary>
	/// Shows a ready interstitial at most once per 200 s; if none is ready and none loading,
	/// requests one only 40 s after the last show, e.g. shown at 100 s, next request after 140 s,
	/// next show after 300 s.
	/// </summary>
	public void showFull(){
		if (!bRemoveTrue) {			
			if(AdMob.isInterstitalReady()) //zrobione i ladujemy
			{
				if(Time.realtimeSinceStartup - lastShowedFull > 200)//mozna wyswietlic nowa reklame
				{
					lastShowedFull = Time.realtimeSinceStartup;
					AdMob.displayInterstital();
				}
			}
			else //jesli nie ma nic do wyswietlania (np pierwsza przy zaladowaniu)
			{	
				if((fullFailed && !loadingFull) || (!AdMob.isInterstitalReady() && !loadingFull)) //proba wczesniejsza padla albo nie jest gotowy a nie laduje sie to laduj teraz, jesli laduje sie to nie chcemy nowych bo i tak zaladuje sie popsuta
				{
					if(Time.realtimeSinceStartup - lastShowedFull > 40)//jestesmy w stanie sprobowac wyswietlic
					{
						newFull();
					}
					
				}
			}
		}	
	}

	private void receiveAd()//daj ze udalo sie załadować banner
	{		
		adLoaded = true;
		if(GameObject.Find("AdmobInfo"))
		{
			GameObject.Find("AdmobInfo").GetComponent<Text>().text += "Reklama załadowana\n";	
		}
	}
	
	private void receiveAdFail( string info ) //daj ze nie udalo sie zaladowac banneru. twoja komenda
	{
		adLoaded = false;
		if(GameObject.Find("AdmobInfo"))
		{
			Text inf = GameObject.Find("AdmobInfo").GetComponent<Text>();
			inf.text = inf.text + "Błąd:" + info + "\n";	
		}
	}
	
	private void receiveFull()
	{
		fullFailed = false;
		loadingFull = false;
	}
	
	private void receiveFullFail( string info )
	{
		fullFailed = true;
		loadingFull = false;
	}

	public void bannerHide(bool hide) { //ukryj banner
		if (!bRemoveTrue) { //brak usunietych
			// Unhiding with no banner loaded requests a new one at most once per 60 s; otherwise
			// this just hides or shows the current banner.
			if(!hide && !adLoaded && (Time.realtimeSinceStartup - lastLoaded > 60))
			{
				newBanner();
			}
			else
			{
				AdMob.hideBanner (hide); //dostaniemy oba
			}
		} 
	}
	
	/// <summary>
	/// On failure ads stay on: removal is taken as not bought and a banner is requested.
	/// </summary>
	private void billingERROR(string error) { //porzadek i info
		//zapobiegawczo
		bRemoveTrue = false;
		purchasesNotLoaded = true;
		newBanner();
		if(GameObject.Find("AdmobInfo"))
		{
			Text inf = GameObject.Find("AdmobInfo").GetComponent<Text>();
			inf.text = inf.text + "Billing error: " + error + "\n";	
		}
	}
	
	private void billingOK() {
		// Only the SKUs listed here come back in inventoryOK; suit ids are the prefix plus a
		// number parsed into an index.
		string[] skus = new string[]{
											"adsremove_skijump",
											"kombinezon2015_31",
											"kombinezon2015_32",
											"kombinezon2015_33",
											"kombinezon2015_34",
											"kombinezon2015_35",
											"kombinezon2015_36",
											"kombinezon2015_37",
											"kombinezon2015_38",
											"kombinezon2015_39",
											"kombinezon2015_40",
											"kombinezon2015_41",
											"kombinezon2015_42",
											"kombinezon2015_43",
											"kombinezon2015_44",
											"kombinezon2015_45",
											"kombinezon2015_61",
											"kombinezon2015_62",
											"kombinezon2015_63",
											"kombinezon2015_64",
											"kombinezon2015_65",
											"kombinezon2015_66",
											"kombinezon2015_67",
											"kombinezon2015_68",
											"kombinezon2015_69",
											"kombinezon2015_70",
											"kombinezon2015_71",
											"kombinezon2015_72",
											"kombinezon2015_73",
											"kombinezon2015_74",
											"kombinezon2015_75",
											"kombinezon2015_76",
											"kombinezon2015_77",
											"kombinezon2015_78",
											"kombinezon2015_79",
											"kombinezon2015_80"
										};
		
		GoogleIAB.queryInventory(skus);
		if(GameObject.Find("AdmobInfo"))
		{
			GameObject.Find("AdmobInfo").GetComponent<Text>().text += "Billing OK\n";	
		}
	}
	
	private void inventoryERROR(string error) {
		//zapobiegawczo
		bRemoveTrue = false;
		purchasesNotLoaded = true;
		newBanner();
		if(GameObject.Find("AdmobInfo"))
		{
			Text inf = GameObject.Find("AdmobInfo").GetComponent<Text>();
			inf.text = inf.text + "Bad inventory: " + error + "\n";	
		}
	}
	
	/// <summary>
	/// Fills userBoughtInfo from the listing before the purchase loop, which looks each index up
	/// there; each call appends without clearing.
	/// </summary>
	private void inventoryOK(List<GooglePurchase> gp_list , List<GoogleSkuInfo> ginfo_list) {
		
		purchasesLoaded = true;
		if(GameObject.Find("AdmobInfo"))
		{
			GameObject.Find("AdmobInfo").GetComponent<Text>().text += "Inventory OK\n";	
		}
				
		foreach(GoogleSkuInfo it in ginfo_list)//aktualizujemy info o kasce bo pieniądze leca potem wszedzie pozniej
		{
			if(it.productId == "adsremove_skijump")
			{
				
			}
			else
			{
				// Every id queried in billingOK has at least 15 characters, as Substring(0,15)
				// requires.
				if(it.productId.Substring(0,15) == "kombinezon2015_")
				{
					// kombinezon2015_45 gives index 45.
					int komIndex = int.Parse(it.productId.Substring(15));
					userBoughtInfo.Add(new boughtInfo(komIndex,it.title, false, it.price));
					if(GameObject.Find("AdmobInfo"))
					{
						Text inf = GameObject.Find("AdmobInfo").GetComponent<Text>();
						inf.text = inf.text + "B:" + "Produkt " + it.productId.Substring(15) + ":" + it.productId + " - " + it.price + " index: " + komIndex.ToString() + "\n";	
					}
				}
			}
		}
		
		foreach(GooglePurchase it in gp_list)
		{
			if(GameObject.Find("AdmobInfo"))
			{
				Text inf = GameObject.Find("AdmobInfo").GetComponent<Text>();
				inf.text = inf.text + "A:" + "Produkt:"+it.productId + " - " + it.purchaseState + " - " + (int)it.purchaseState + "\n";	
			}
		}
		
		foreach(GooglePurchase it in gp_list) {
			if(it.productId == "adsremove_skijump")
			{
				if(it.purchaseState == GooglePurchase.GooglePurchaseState.Purchased)
				{
					bRemoveTrue = true; //usuwamy reklamy dan index
					PlayerPrefs.SetInt ("adsremoved", 1);
					
					if(adLoaded)
					{
						AdMob.destroyBanner ();
						adLoaded = false;
					}
				}
			}
			else
			{
				if(it.productId.Substring(0,15) == "kombinezon2015_")
				{
					if(it.purchaseState == GooglePurchase.GooglePurchaseState.Purchased)
					{
						int komIndex = int.Parse (it.productId.Substring(15));
						//ustaw w liscie opcji bought na true (na poczatek indeks kasku jest 0) w przypadku customa
						int x = userBoughtInfo.FindIndex
							(
								delegate (boughtInfo p)
								{
									return p.index == komIndex;
								}
							);
						//zmien wartosc
						userBoughtInfo[x].bought = true;
						
						//od razu zapiszmy tez
						starter.kaski[komIndex-1] = 1;
						starter.kombi[komIndex-1] = 1;
						starter.narty[komIndex-1] = 1;
					}
				}
			}
		}
		
		// Saved on every inventory answer, even with no purchases.
		starter.saveKaski();
		starter.saveKombi();
		starter.saveNarty();
		
		// adsremoved is set to 0 only after all purchases were checked, so an owned removal is
		// never overwritten here.
		if(!bRemoveTrue)
		{
			PlayerPrefs.SetInt ("adsremoved", 0);
			newBanner();
		}
	}
	
	
	/// <summary>
	/// Applies one fresh purchase the same way as inventoryOK; the suit index must already be in
	/// userBoughtInfo from the inventory query.
	/// </summary>
	private void purchaseOK(GooglePurchase gp) {
		
		
		if(gp.productId == "adsremove_skijump")
		{
			if(gp.purchaseState == GooglePurchase.GooglePurchaseState.Purchased)
			{
				if(adLoaded)
				{
					AdMob.destroyBanner ();
					adLoaded = false;
				}
				bRemoveTrue = true;
				PlayerPrefs.SetInt ("adsremoved", 1);
			}
		}
		else
		{
			if(gp.productId.Substring(0,15) == "kombinezon2015_")
			{
				if(gp.purchaseState == GooglePurchase.GooglePurchaseState.Purchased)
				{
					int komIndex = int.Parse (gp.productId.Substring(15));
					//ustaw w liscie opcji bought na true (na poczatek indeks kasku jest 0) w przypadku customa
					int x = userBoughtInfo.FindIndex
						(
							delegate (boughtInfo p)
							{
								return p.index == komIndex;
							}
						);
					//zmien wartosc
					userBoughtInfo[x].bought = true;
					
					//od razu zapiszmy tez
					starter.kaski[komIndex-1] = 1;
					starter.kombi[komIndex-1] = 1;
					starter.narty[komIndex-1] = 1;

					if(GameObject.Find("BuySuits"))
					{
						//na wszelki wypadek info o udanym kupieniu, jezeli daze do tego podczas wczytywania danych o kasku
						GameObject.Find("BuySuits").transform.FindChild("Image/BoughtText").GetComponent<Text>().text = "Thank you for your purchase.";
						GameObject.Find("BuySuits").transform.FindChild("Image/OK").gameObject.SetActive(false);
						GameObject.Find("BuySuits").transform.FindChild("Image/Cancel").gameObject.SetActive(false);
						GameObject.Find("BuySuits").transform.FindChild("Image/BackButton").gameObject.SetActive(true);
					}
				}
			}
		}	
		starter.saveKaski();
		starter.saveKombi();
		starter.saveNarty();
		
		if(GameObject.Find("AdmobInfo"))
		{
			Text inf = GameObject.Find("AdmobInfo").GetComponent<Text>();
			inf.text = inf.text + "B:" + "Produkt:"+gp.productId + "\n";	
		}
    }
	
	private void purchaseERROR(string error,int x) {
    }

	public void sendScoreToGoogle(float dis) { //ladna podstawa pod max punktow z historii
		if (PlayGameServices.isSignedIn())
		{
			// Distance is sent in hundredths, e.g. 123.456 becomes 12346.
			int submit = Mathf.RoundToInt(dis*100);
			// Leaderboard is picked by 55 minus the scene index, which must be a valid index of
			// starter.leads.
			PlayGameServices.submitScore(starter.leads[55-Application.loadedLevel], submit , string.Empty);
		}
	}
	
	public void googleOnlineScore(int score) {
		// Adds only once gpg.scoreFromLeadLoaded is set; the new total is submitted and also kept
		// in leadScore.
		if (PlayGameServices.isSignedIn() && gpg.scoreFromLeadLoaded)
		{
			gpg.onlinePoints += score;
			PlayGameServices.submitScore("YOUR_LEADERBOARD_ID", gpg.onlinePoints, string.Empty);
			PlayerPrefs.SetInt ("leadScore",gpg.onlinePoints);
		}
	}
}
