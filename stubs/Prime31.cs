// Stand-in for the Prime31 Google Play billing and AdMob plug-ins: billing answers unpaid,
// and a purchase event is raised only by a test's own call.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public class GooglePurchase { public string productId; }
	public class GoogleSkuInfo { public string productId; }

	public static class GoogleIABManager
	{
		public static Action<GooglePurchase> purchaseSucceededEvent;
		public static Action<string, int> purchaseFailedEvent;
		public static Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
		public static Action<string> queryInventoryFailedEvent;
	}

	public static class GoogleIAB
	{
		public static void init(string publicKey) { }

		public static void queryInventory(string[] skus)
		{
			var infos = new List<GoogleSkuInfo>();
			foreach (var sku in skus) infos.Add(new GoogleSkuInfo { productId = sku });
			// Answers inside the call, with no owned purchases and SKU infos holding only ids;
			// Prime31's plug-in answers later, from Google Play.
			GoogleIABManager.queryInventorySucceededEvent?.Invoke(new List<GooglePurchase>(), infos);
		}
	}

	public static class Utils
	{
		public static void logObject(object obj) { Debug.Log(obj); }
	}

	public static class AdMobAndroid
	{
		static bool ready;
		public static void requestInterstital(string adUnitId) { ready = true; Debug.Log("AdMob interstitial requested"); }
		public static bool isInterstitalReady() { return ready; }
		public static void displayInterstital() { ready = false; Debug.Log("AdMob interstitial shown"); }
	}
}
