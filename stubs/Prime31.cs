// Stand-in for the Prime31 AdMob, Google In-App Billing and Play Game Services plug-ins: no ad,
// store or sign-in service is reached. Ads load at once and raise their events; the store answers
// unpaid, with only the catalogue rows and purchases that a test's own call puts in; nobody is
// signed in unless a test's own call says so. The events are plain static delegates, so a test can
// raise one itself.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prime31 {
	public enum AdMobBanner { SmartBannerPortrait }
	public enum AdMobLocation { BottomCenter }

	public static class AdMob {
		public static Action receivedAdEvent, interstitialReceivedAdEvent;
		public static Action<string> failedToReceiveAdEvent, interstitialFailedToReceiveAdEvent;
		// What the plug-in shows: the banner ("shown", "hidden", "destroyed" or null) and how many interstitials were displayed.
		public static string banner;
		public static int interstitialsDisplayed;
		internal static bool interstitialReady;

		public static void createBanner(string phoneUnitId, string tabletUnitId, AdMobBanner type, AdMobLocation placement) {
			banner = "shown";
			receivedAdEvent?.Invoke();
		}
		public static void hideBanner(bool shouldHide) {
			if(banner == "shown" || banner == "hidden") banner = shouldHide ? "hidden" : "shown";
		}
		public static void destroyBanner() { banner = "destroyed"; }
		public static void requestInterstital(string phoneUnitId, string tabletUnitId) {
			interstitialReady = true;
			interstitialReceivedAdEvent?.Invoke();
		}
		public static bool isInterstitalReady() { return interstitialReady; }
		public static void displayInterstital() {
			if(!interstitialReady) return;
			interstitialReady = false;
			interstitialsDisplayed++;
		}
	}

	public class GooglePurchase {
		public enum GooglePurchaseState { Purchased, Canceled, Refunded }
		public string productId;
		public GooglePurchaseState purchaseState;
	}

	public class GoogleSkuInfo {
		public string productId, title, price;
	}

	public static class GoogleIABManager {
		public static Action billingSupportedEvent;
		public static Action<string> billingNotSupportedEvent, queryInventoryFailedEvent;
		public static Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
		public static Action<GooglePurchase> purchaseSucceededEvent;
		public static Action<string, int> purchaseFailedEvent;
	}

	public static class GoogleIAB {
		public static List<GoogleSkuInfo> catalogue = new List<GoogleSkuInfo>();
		public static List<GooglePurchase> purchases = new List<GooglePurchase>();

		public static void init(string publicKey) { GoogleIABManager.billingSupportedEvent?.Invoke(); }
		public static void queryInventory(string[] skus) {
			GoogleIABManager.queryInventorySucceededEvent?.Invoke(purchases.Where(p => skus.Contains(p.productId)).ToList(),
				catalogue.Where(s => skus.Contains(s.productId)).ToList());
		}
	}

	public static class PlayGameServices {
		public static bool signedIn;
		public static Dictionary<string, long> scores = new Dictionary<string, long>();
		public static bool isSignedIn() { return signedIn; }
		public static void submitScore(string leaderboardId, long score, string scoreTag) { scores[leaderboardId] = score; }
	}
}
