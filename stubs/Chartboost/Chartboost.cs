// Stand-in for the Chartboost SDK (ad service): no fill. Caching fails with "no ad found" a little
// later, through the static events that the game subscribes to; no interstitial is ever cached.
using System;
using UnityEngine;

namespace ChartboostSDK
{
	public class CBLocation
	{
		string locationName;
		CBLocation(string name) { locationName = name; }
		public static CBLocation Default = new CBLocation("Default");
		public override string ToString() { return locationName; }
	}

	public enum CBImpressionError { Internal, InternetUnavailable, NoAdFound }

	public class Chartboost : MonoBehaviour
	{
		public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;
		public static event Action<CBLocation> didDismissInterstitial;
		public static event Action<CBLocation> didCloseInterstitial;
		public static event Action<CBLocation> didClickInterstitial;
		public static event Action<CBLocation> didCacheInterstitial;
		public static event Action<CBLocation> didShowInterstitial;

		// The network answers after two frames.
		public static void cacheInterstitial(CBLocation location)
		{
			Engine.Later(() =>
			{
				if (didFailToLoadInterstitial != null)
					didFailToLoadInterstitial(location, CBImpressionError.NoAdFound);
			}, 2);
		}

		public static bool hasInterstitial(CBLocation location) { return false; }

		public static void showInterstitial(CBLocation location) { }

		public static bool isImpressionVisible() { return false; }
	}
}
