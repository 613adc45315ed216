/*
 * Checks how the splash and the main menu react to the two interstitial networks failing, and that
 * owning the no-ads item hides the banner and stops interstitial attempts, also after a restart.
 * It also checks that a shown Chartboost ad is no longer counted as cached. The splash tests rely
 * on the order of lines in the log. The bridge tests call static methods directly and remove their
 * event handler before asserting.
 */
using System;
using Soomla.Store;
using UnityEngine;
using Xunit;

public class AdsTests : Play
{
	[Fact]
	public void TheSplashGoesOnAsSoonAsBothNetworksHaveFailed()
	{
		string log = Start("wait 0.5\nlook");
		// The trailing newline makes this match only the ADMOB-only line and not the combined
		// ADMOB&CHARTBOOST one.
		int admob = log.IndexOf("SPLASH AdFailToLoad ADMOB\n");
		int chartboost = log.IndexOf("SPLASH AdFailToLoad CHARTBOOST");
		int both = log.IndexOf("SPLASH AdFailToLoad ADMOB&CHARTBOOST");
		// Each network's failure is logged before the combined one, and the menu follows at once
		// without the timeout message.
		Assert.True(admob >= 0 && admob < chartboost && chartboost < both);
		Assert.Contains("level MainMenu", log);
		Assert.DoesNotContain("SPLASH Wait Time Reached", log);
	}

	[Fact]
	public void OneNetworkFailingAloneKeepsTheSplashWaitingUpToTenSeconds()
	{
		Start("wait 0.03");
		Splash splash = GameObject.Find("Splash").GetComponent<Splash>();
		// Unsubscribing the splash from the manager stops a real Chartboost failure from reaching
		// it, so only the AdMob failure injected below counts.
		AdsManager.GetInstance().GenericInterstitialAdFailToLoad -= splash.AdFailToLoad;
		splash.AdFailToLoad(null, new AdsManagerEventArgs { adsNetwork = AdsManagerEventArgs.AdsNetworks.ADMOB });
		// 9.5 s after a single failure the splash is still waiting. One more second passes the
		// ten-second limit and the menu loads.
		Assert.Contains("level Splash", Run("wait 9.5\nlook"));
		string later = Run("wait 1\nlook");
		Assert.Contains("SPLASH Wait Time Reached", later);
		Assert.Contains("level MainMenu", later);
	}

	[Fact]
	public void TheMenuTriesAnInterstitialEveryMinuteAndGoesOn()
	{
		Start();
		string minute = Run("wait 61");
		// 61 s in the menu give exactly one attempt. With no ad loaded the AdMob failure is logged
		// and the help button still works.
		Assert.Equal(1, Count(minute, "Time To Display Ads"));
		Assert.Contains("AdMob Intrestitial not loaded", minute);
		Assert.Contains("Thanks for playing!", Run("click icon_help\nlook"));
	}

	[Fact]
	public void OnceAdsAreRemovedTheNextStartSkipsTheWaitAndShowsNoAds()
	{
		Start();
		// Giving the item hides the banner and removes the no-ads button within 0.1 s.
		StoreInventory.GiveItem(StoreAssets.NO_ADS_ID, 1);
		string given = Run("wait 0.1\nlook");
		Assert.Contains("AdMob banner hidden", given);
		Assert.DoesNotContain("[icon_noad]", given);

		// After a restart the item is still owned, so the splash moves on within 0.2 s. The
		// minute's ad timer still fires, but it no longer tries an interstitial.
		string next = Restart("wait 0.2\nlook");
		Assert.Contains("AdMob banner hidden", next);
		Assert.Contains("level MainMenu", next);
		Assert.DoesNotContain("[icon_noad]", next);
		string minute = Run("wait 61");
		Assert.Contains("Time To Display Ads", minute);
		Assert.DoesNotContain("Intrestitial not loaded", minute);
	}

	[Fact]
	public void AShownChartboostAdIsNoLongerCountedAsCached()
	{
		Start();
		// The cache event makes one ad available, so the first show succeeds. After it is shown
		// and dismissed, a second show returns false.
		AdsManager.didCacheInterstitialEvent(ChartboostSDK.CBLocation.Default);
		Assert.True(AdsManager.GetInstance().ShowChartBoostInterstitial());
		AdsManager.didShowInterstitialEvent(ChartboostSDK.CBLocation.Default);
		AdsManager.didDismissInterstitialEvent(ChartboostSDK.CBLocation.Default);
		Assert.False(AdsManager.GetInstance().ShowChartBoostInterstitial());
	}

	[Fact]
	public void TheAdMobBridgeKeepsItsFlagsAndFailsEveryLoadAtOnce()
	{
		bool failed = false;
		EventHandler<EventArgs> onFail = (sender, e) => failed = true;
		AdMobWP8.Bridge.GenericInterstitialAdFailToLoad += onFail;
		AdMobWP8.Bridge.Init("unit", AdMobWP8.Bridge.VerticalPosition.BOTTOM, AdMobWP8.Bridge.HorizontalPosition.CENTER);
		AdMobWP8.Bridge.InitInterstitial("unit");
		Assert.True(AdMobWP8.Bridge.IsInitialized() && AdMobWP8.Bridge.IsInterstitialInitialized());
		AdMobWP8.Bridge.LoadInterstitial();
		// The handler is removed before asserting, so a failed assertion cannot leave it attached
		// to the static event.
		AdMobWP8.Bridge.GenericInterstitialAdFailToLoad -= onFail;
		Assert.True(failed);
		Assert.False(AdMobWP8.Bridge.IsInterstitialLoaded());
		AdMobWP8.Bridge.DestroyInterstitial();
		AdMobWP8.Bridge.Destroy();
		Assert.False(AdMobWP8.Bridge.IsInitialized() || AdMobWP8.Bridge.IsInterstitialInitialized());
	}

	[Fact]
	public void ThePubCenterBridgeKeepsItsFlags()
	{
		PubCenterPlugin.Bridge.Init("app", "unit", PubCenterPlugin.Bridge.VerticalPosition.TOP, PubCenterPlugin.Bridge.HorizontalPosition.STRETCH);
		PubCenterPlugin.Bridge.InitInterstitial("unit");
		PubCenterPlugin.Bridge.HideBanner();
		Assert.True(PubCenterPlugin.Bridge.IsInitialized() && PubCenterPlugin.Bridge.IsInterstitialInitialized());
		// Destroying the interstitial leaves the banner initialised; only Destroy clears that
		// flag.
		PubCenterPlugin.Bridge.DestroyInterstitial();
		Assert.True(PubCenterPlugin.Bridge.IsInitialized());
		Assert.False(PubCenterPlugin.Bridge.IsInterstitialInitialized());
		PubCenterPlugin.Bridge.Destroy();
		Assert.False(PubCenterPlugin.Bridge.IsInitialized());
	}
}
