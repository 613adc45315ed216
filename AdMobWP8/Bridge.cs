using System;
namespace AdMobWP8
{
	public class Bridge
	{
		/// <summary>
		/// Each event starts with an empty handler, so raising it with no subscribers does not
		/// throw a NullReferenceException.
		/// </summary>
		public static event EventHandler<EventArgs> GenericInterstitialAdClosed = (x, y) => { };
		public static event EventHandler<EventArgs> GenericInterstitialAdLoaded = (x, y) => {};
		public static event EventHandler<EventArgs> GenericInterstitialAdFailToLoad = (x, y) => {};
		/// <summary>
		/// Init sets this flag, Destroy clears it, and IsInitialized reports it.
		/// </summary>
		static bool IsInit = false;
		public static void Init(string AdUnitID, VerticalPosition VerticalPosition, HorizontalPosition HorizontalPosition)
		{
			IsInit = true;
		}
		/// <summary>
		/// This flag is kept apart from IsInit: InitInterstitial sets it and DestroyInterstitial
		/// clears it, without touching the banner flag.
		/// </summary>
		static bool IsInterInit = false;
		public static void InitInterstitial(string AdUnitID)
		{
			IsInterInit = true;
		}
		public static void ShowInterstitial()
		{
		}
		public static bool IsInterstitialInitialized()
		{
			return IsInterInit;
		}
		public static void DestroyInterstitial()
		{
			IsInterInit = false;
		}
		public static bool IsInitialized()
		{
			return IsInit;
		}
		public static void LoadInterstitial()
		{
			// The failure event is raised inside this call, so handlers must be attached before
			// calling and run before it returns.
			GenericInterstitialAdFailToLoad(null, EventArgs.Empty);
		}
		public static bool IsInterstitialLoaded()
		{
			// This always returns false, which agrees with LoadInterstitial only ever raising the
			// failure event.
			return false;
		}
		public static void Destroy()
		{
			IsInit = false;
		}
		public static void ShowBanner()
		{
		}
		public static void HideBanner()
		{
		}
		public enum VerticalPosition
		{
			TOP,
			CENTER,
			BOTTOM
		}
		public enum HorizontalPosition
		{
			LEFT,
			CENTER,
			RIGHT,
			STRETCH
		}
	}
}
