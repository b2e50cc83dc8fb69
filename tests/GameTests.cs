using System.Collections.Generic;
using System.IO;
using Prime31;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	readonly StringWriter log = new StringWriter();
	readonly string dir = Directory.CreateTempSubdirectory().FullName;
	const string Noads = "com.blast.bike.rush.noads", Unlockall = "com.blast.bike.rush.unlockall";

	string Log => log.ToString();

	public GameTests()
	{
		Engine.Reset();
		System.Console.SetOut(log);
	}

	GameConfigs StartUp(bool portrait = true, string config = "ads.xml")
	{
		File.WriteAllText(dir + "/portrait.png", "");
		// The landscape URL names a file that is never written, so a landscape game's menu-ad
		// image fails to load while the portrait one exists.
		File.WriteAllText(dir + "/ads.xml", $"<gameconfigs><mpad need='true' portrait='file://{dir}/portrait.png' landscape='file://{dir}/none.png' linkto='https://ad.link'/><g16 st='1_0'/></gameconfigs>");
		var startUp = new GameObject();
		var configs = startUp.AddComponent<GameConfigs>();
		configs.xmlPaths3 = "file://" + dir + "/" + config;
		startUp.AddComponent<ImageLoader>().isPortraitGame = portrait;
		startUp.AddComponent<AndroidInApps>();
		Engine.Run(3);
		return configs;
	}

	int Opened()
	{
		Engine.Click(Screen.width / 2, Screen.height / 2);
		// Split yields one more part than there are matches: two openings give three parts, so 2.
		// The count covers the whole log, not just this tap.
		return Log.Split("OpenURL https://ad.link").Length - 1;
	}

	[Fact]
	public void SplashFillsTheScreenAndLoadsTheMenuAfterThreeSeconds()
	{
		var splash = new GameObject();
		var image = splash.AddComponent<GUITexture>();
		splash.AddComponent<AdsetupToMenu>().loadingImg = image;
		// Stops about a frame short of three seconds; the next Run reaches 3.2, so the menu load
		// must happen in between.
		Engine.Run(2.9f);
		Assert.Equal(new Rect(0, 0, Screen.width, Screen.height), image.pixelInset);
		Assert.DoesNotContain("LoadLevel MenuNew", Log);
		Engine.Run(0.3f);
		Assert.Contains("LoadLevel MenuNew", Log);
	}

	[Theory]
	[InlineData(true, 1)]
	[InlineData(false, 0)]
	public void StartUpRequestsAdsLoadsTheMenuAndTakesTheImageOfItsOrientation(bool portrait, int opened)
	{
		var configs = StartUp(portrait);
		Assert.Contains("AdMob interstitial requested", Log);
		Assert.Contains("LoadLevel MenuNew", Log);
		configs.showOurAd();
		Engine.Run(0.2f);
		// The portrait game finds its image and the tap opens the link; the landscape image never
		// loaded, so the tap opens nothing.
		Assert.Equal(opened, Opened());
	}

	[Fact]
	public void AConfigThatFailsIsLoggedAndTheMenuStillLoads()
	{
		StartUp(config: "missing.xml").showOurAd();
		Assert.Contains("Unity XMl S3 ERROR111", Log);
		Assert.Contains("LoadLevel MenuNew", Log);
	}

	[Fact]
	public void MenuAdShowsOnTheFirstCallThenEveryThirdAndATapOpensItsLink()
	{
		var configs = StartUp();
		for (int call = 1; call <= 4; call++)
		{
			configs.showOurAd();
			Engine.Run(0.2f);
			// Calls one to three leave the count at 1, so only the first call shows the ad; the
			// fourth shows it again and makes it 2.
			Assert.Equal(call < 4 ? 1 : 2, Opened());
		}
		// A further tap with no new call opens nothing more.
		Assert.Equal(2, Opened());
	}

	[Fact]
	public void MenuAdIsNotShownWhenAdsAreBoughtOrThereIsNoInternet()
	{
		var configs = StartUp();
		PlayerPrefs.SetInt("NoAdsBuy", 1);
		configs.showOurAd();
		Engine.Run(0.2f);
		PlayerPrefs.SetInt("NoAdsBuy", 0);
		Application.internetReachability = NetworkReachability.NotReachable;
		configs.showOurAd();
		Engine.Run(0.2f);
		Assert.Equal(0, Opened());
		// Engine.Reset leaves this static alone, so it is set back for the tests that follow.
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		configs.showOurAd();
		Engine.Run(0.2f);
		Assert.Equal(1, Opened());
	}

	[Fact]
	public void TheCloseButtonRemovesTheMenuAd()
	{
		var configs = StartUp();
		configs.showOurAd();
		Engine.Run(0.2f);
		// Clicks at x 1195 and 700 from the bottom, which GUI.Button reads as 20 from the top: the
		// top-right spot this test takes as the close button.
		Engine.Click(Screen.width - Screen.width / 15, Screen.height - 20);
		Assert.False(ImageLoader.mee.enabled);
		Assert.Equal(0, Opened());
	}

	[Fact]
	public void InterstitialSkipsTheFirstCallThenShowsAdMobWhenReadyElseUnityAdsAndNoneWhenBought()
	{
		var configs = StartUp();
		configs.ShowAd();
		Assert.DoesNotContain("shown", Log);
		configs.ShowAd();
		Assert.EndsWith("AdMob interstitial shown\n", Log);
		configs.ShowAd();
		Assert.EndsWith("Unity Ads ad shown\n", Log);
		PlayerPrefs.SetInt("NoAdsBuy", 1);
		var before = Log;
		configs.ShowAd();
		Assert.Equal(before, Log);
	}

	[Fact]
	public void MoreGamesOpensTheDeveloperPage()
	{
		new GameObject().AddComponent<GameConfigs>().ShowMoreGames();
		Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=Sample+Studio", Log);
	}

	[Fact]
	public void PurchasesAreUnpaidUntilBoughtThenUnlock()
	{
		StartUp();
		Assert.Equal(0, PlayerPrefs.GetInt("NoAdsBuy"));
		Assert.Equal(0, PlayerPrefs.GetInt(GameEnums.TotalUnlockedLevs));
		// Raises the purchase event as Google Play would; the stub never raises it on its own.
		GoogleIABManager.purchaseSucceededEvent(new GooglePurchase { productId = Noads });
		Assert.Equal(1, PlayerPrefs.GetInt("NoAdsBuy"));
		GoogleIABManager.purchaseSucceededEvent(new GooglePurchase { productId = Unlockall });
		Assert.Equal(15, PlayerPrefs.GetInt(GameEnums.TotalUnlockedLevs));
		Assert.Equal("true", PlayerPrefs.GetString(GameEnums.Bike8UnLocked));
	}

	[Fact]
	public void AFailedPurchaseAsksTheInventoryAgainAndOwnedItemsAreRestored()
	{
		StartUp();
		// Clears start-up's own inventory query from the log, so the check below sees only the
		// query that follows the failure.
		log.GetStringBuilder().Clear();
		GoogleIABManager.purchaseFailedEvent("cancelled", 1);
		// The stub's query answers with no purchases and one info per SKU, so two SKUs were asked
		// for.
		Assert.Contains("total purchases: 0, total skus: 2", Log);
		var owned = new List<GooglePurchase> { new GooglePurchase { productId = Noads }, new GooglePurchase { productId = Unlockall } };
		GoogleIABManager.queryInventorySucceededEvent(owned, new List<GoogleSkuInfo>());
		Assert.Equal(1, PlayerPrefs.GetInt("NoAdsBuy"));
		Assert.Equal(15, PlayerPrefs.GetInt(GameEnums.TotalUnlockedLevs));
		Assert.Equal("true", PlayerPrefs.GetString(GameEnums.Bike5UnLocked));
	}
}
