// Stand-in for the Google Mobile Ads SDK (ad service): no fill. An interstitial's load fails with a
// message on a later frame and nothing is ever loaded; the banner only keeps its shown or hidden state.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Top, Bottom }

	public class AdSize
	{
		public static AdSize SmartBanner = new AdSize();
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message { get; set; }
	}

	public class BannerView
	{
		public bool shown { get; private set; }

		public BannerView(string adUnitId, AdSize size, AdPosition position) { }

		public void LoadAd(AdRequest request) { }

		public void Show()
		{
			shown = true;
			Debug.Log("AdMob banner shown");
		}

		public void Hide()
		{
			shown = false;
			Debug.Log("AdMob banner hidden");
		}

		public void Destroy() { }
	}

	public class InterstitialAd
	{
		public event EventHandler<EventArgs> AdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
		public event EventHandler<EventArgs> AdClosed;

		public InterstitialAd(string adUnitId) { }

		public void LoadAd(AdRequest request)
		{
			Engine.Later(() =>
			{
				if (AdFailedToLoad != null)
					AdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = "No fill" });
			});
		}

		public bool IsLoaded() { return false; }

		public void Show() { }

		public void Destroy() { }
	}
}
