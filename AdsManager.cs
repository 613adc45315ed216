/*
 * Shows AdMob banners and interstitials and Chartboost interstitials unless a persistent no-ads
 * flag is set. Start runs RefreshNoAds, which turns ads off on a store purchase or a saved
 * PlayerPrefs key, and then Init creates the AdMob objects once. ShowInterstitial alternates which
 * network is tried first and falls back to the other, while the static interstitialOnScreen flag
 * keeps two interstitials from overlapping. SDK load, fail and close callbacks update the caching
 * flags and are forwarded through three generic events tagged with the network.
 */
using UnityEngine;

using GoogleMobileAds;
using GoogleMobileAds.Api;
using System;


public class AdsManager : MonoBehaviour {

	private static string adMobBannerId = "ca-app-pub-0000000000000000/0000000000";
	private static string adMobInterstitialId = "ca-app-pub-0000000000000000/1111111111";

	/// <summary>
	/// Initialized with empty delegates, so raising them needs no null check when nobody
	/// subscribed.
	/// </summary>
	public event EventHandler<EventArgs> GenericInterstitialAdClosed = delegate { };
	public event EventHandler<AdsManagerEventArgs> GenericInterstitialAdLoaded = delegate { };
	public event EventHandler<AdsManagerEventArgs> GenericInterstitialAdFailToLoad = delegate { };

	private static AdsManager instance;

	private BannerView 			adMobBanner;
	private InterstitialAd		adMobInterstitial;

	GameObject chartBoostManager;

	/// <summary>
	/// Its parity picks which network ShowInterstitial tries first; only a success of the first
	/// choice increments it.
	/// </summary>
	private int interstitialRotator;

	/// <summary>
	/// Only the key's presence is checked, not its stored value.
	/// </summary>
	private const string noadsKey = "noadskey";

	/// <summary>
	/// Static and only ever set to true here, so once ads are removed the AdMob init methods and
	/// the show methods skip their work; Chartboost setup and caching do not check it.
	/// </summary>
	public static bool noads;
	private bool isInit; 
	private bool chartBoostIsInit;

	private bool chartboostLoadingAds;
	/// <summary>
	/// Set by the cache callback and cleared by the show callback; while true, ChartBoostLoadAd
	/// skips the cache request.
	/// </summary>
	private bool chartBoostHasCachedAds;

	/// <summary>
	/// Shared by both networks, so a second interstitial cannot start until a close or dismiss
	/// callback clears it.
	/// </summary>
	public static bool interstitialOnScreen;
	
	// Use this for initialization
	void Start () {
		RefreshNoAds();

		Init();

	}

	/// <summary>
	/// OnEnable runs before Start, so Chartboost is set up here and the later call from Init
	/// returns at once.
	/// </summary>
	void OnEnable(){
		InitChartBoost();
	}

	public void Init(){
		
		// Start calls RefreshNoAds first, so a stored no-ads flag stops the AdMob banner and
		// interstitial from being created.
		if(!isInit){
			Debug.Log("AdsManager Init");
			
			InitAdMobBanner();
			InitAdmobInterstitial();
			
			InitChartBoost();
			
			isInit = true;
		}
	}

	public static bool HasInstance(){

		return instance != null;

	}

	public void InitChartBoost(){

		if(!chartBoostIsInit){
			Debug.Log("AdsManager Init ChartBoost");

			// Reuses a scene object named Chartboost or creates one carrying the component, before
			// subscribing the static handlers.
			chartBoostManager = GameObject.Find("Chartboost");
			if(chartBoostManager == null){
				chartBoostManager = new GameObject();
				chartBoostManager.name = "Chartboost" ; 
				chartBoostManager.AddComponent("Chartboost");
			}

			ChartboostSDK.Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitialEvent;
			ChartboostSDK.Chartboost.didDismissInterstitial += didDismissInterstitialEvent;
			ChartboostSDK.Chartboost.didCloseInterstitial += didCloseInterstitialEvent;
			ChartboostSDK.Chartboost.didClickInterstitial += didClickInterstitialEvent;
			ChartboostSDK.Chartboost.didCacheInterstitial += didCacheInterstitialEvent;
			ChartboostSDK.Chartboost.didShowInterstitial += didShowInterstitialEvent;
			
			ChartBoostLoadAd();

			chartBoostIsInit = true;
		}
	}

	public void ChartBoostLoadAd(){

		Debug.Log("AdsManager LoadAd ChartBoost");	

		if(!chartBoostHasCachedAds){
			ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);
			chartboostLoadingAds = true;
		}
	}

	public bool ShowChartBoostInterstitial(){

		if(!noads){

			// Either hasInterstitial or the cache callback's flag counts as ready; when neither
			// holds, a cache request is made and false lets the caller fall back.
			if(ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.Default) || chartBoostHasCachedAds){

				Debug.Log("ChartBoost Intrestitial Begin Show");	

				if(!interstitialOnScreen){
					
					ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
					interstitialOnScreen = true;
					Debug.Log("ChartBoost Intrestitial End Show");	

					return true;
				}else{
					Debug.Log("ChartBoost Intrestitial On Screen Not Show");	
					return false;
				}

			}else{
				Debug.Log("ChartBoost Intrestitial not cached");	
				ChartBoostLoadAd();
			}

		}
		return false;
	}

	public bool CBImbressionVisible(){
		return ChartboostSDK.Chartboost.isImpressionVisible();
	}

	public void RefreshNoAds(){

		Debug.Log("AdsManager RefreshNoAds");	

		//store purchase
		if(StoreManager.isInit && StoreManager.GetInstance().IsItemPurchased(StoreAssets.NO_ADS_ID))
		{
			Debug.Log("AdsManager RefreshNoAds Purchased");	
			
			// Copying the purchase into PlayerPrefs keeps ads off on launches where StoreManager
			// is not initialized when this runs.
			PlayerPrefs.SetInt(noadsKey,1);
			PlayerPrefs.Save();

			RemoveAds();
		}

		if(PlayerPrefs.HasKey(noadsKey)){
			RemoveAds();
		}
	}

	public void RemoveAds(){
		noads = true;

		// Before Init, setting noads is enough because the AdMob init methods check it; after
		// Init, the AdMob objects already created are hidden and destroyed.
		if(isInit){

			MainMenu.noads = noads;

			AdMobHideBanner();
			if(adMobBanner != null){
				adMobBanner.Destroy();
			}
			if(adMobInterstitial != null){
				adMobInterstitial.Destroy();
			}
		}

		
		
	}

	public static AdsManager GetInstance(){

		// When no instance exists and no object named AdsManager is found, one is created; adding
		// the component runs its Awake, which registers it.
		if(instance == null){
			GameObject gameManagerObj = GameObject.Find("AdsManager");
			if(gameManagerObj == null){
				gameManagerObj = new GameObject();
				gameManagerObj.name = "AdsManager";
				gameManagerObj.AddComponent("AdsManager");
				
				instance = gameManagerObj.GetComponent<AdsManager>();
			}
		}
		return instance;
	}
	#region AdMob
	public void InitAdMobBanner(){

		// Creates, loads and shows a bottom smart banner from an empty request, only while ads are
		// on.
		if(!noads){
			// Create a smart banner at the bottom of the screen.
			adMobBanner = new BannerView(adMobBannerId, AdSize.SmartBanner, AdPosition.Bottom);
			// Create an empty ad request.
			AdRequest request = new AdRequest.Builder().Build();
			
			// Load the banner with the request.
			adMobBanner.LoadAd(request);
			
			AdMobShowBanner();
		}
	}

	public void AdMobShowBanner(){
		if(!noads){
			if(adMobBanner != null){
				adMobBanner.Show();
			}
		}
	}
	public void AdMobHideBanner(){
		
		
		if(adMobBanner != null){
			adMobBanner.Hide();
		}
		
	}

	public void InitAdmobInterstitial(){
		
		if(!noads){
			// Create an interstitial.
			adMobInterstitial = new InterstitialAd(adMobInterstitialId);
			// Register for ad events.
			adMobInterstitial.AdLoaded += AdMobHandleAdLoaded;
			adMobInterstitial.AdFailedToLoad += AdMobHandleAdFailedToLoad;
			adMobInterstitial.AdClosed += AdMobHandleAdClosed;

			AdMobInterstitialLoadAd();
			
			Debug.Log("AdMob Intrestitial Initialized");
		}
	}

	public void AdMobInterstitialLoadAd(){
		
		Debug.Log("AdMob Intrestitial LoadAd");
		
		AdRequest request = new AdRequest.Builder().Build();
		adMobInterstitial.LoadAd(request);
	}

	public bool ShowAdMobInterstitial(){

		if(!noads){
			
			// Unlike the Chartboost path, no reload is requested here; a new AdMob request is made
			// only at init and after an ad closes.
			if (adMobInterstitial.IsLoaded()) {

				Debug.Log("AdMob Intrestitial Begin Show");
				
				if(!interstitialOnScreen){
					adMobInterstitial.Show();
					interstitialOnScreen = true;
					Debug.Log("AdMob Intrestitial End Show");
					
					return true;
				}else{
					Debug.Log("AdMob Intrestitial Already On Screen not show");
					return false;
				}
			} else {
				
				Debug.Log("AdMob Intrestitial not loaded");
				
			}
		}
		return false;


	}

	#endregion

	
	public bool ShowInterstitial(){
		if(!noads){

			// Example: rotator 0 tries AdMob first; if it shows, rotator becomes 1 and Chartboost
			// leads next time. If the first choice fails, the fallback's result is returned and
			// the rotator is unchanged, so the same network leads again.
			if(interstitialRotator % 2 == 0)	
			{
				if(!ShowAdMobInterstitial()){
					return ShowChartBoostInterstitial();
				}else{
					interstitialRotator ++;
					return true;
				}
			}else{
				if(!ShowChartBoostInterstitial()){
					return ShowAdMobInterstitial();
				}else{
					interstitialRotator ++;
					return true;
				}
			}
		}
		return false;

	}

	//*********************************/
	/***** MONOBEHAVIOUR METHODS *****/
	/*******************************/
	
	void Awake(){
		
		//Singleton Inizialization
		if (instance != null && instance != this) {
			Destroy (gameObject);
			return;
		} else {
			DontDestroyOnLoad(gameObject);
			instance = this;
		}
	}

	// Update is called once per frame
	void Update () {
		
	}
	/// <summary>
	/// Called when an ad request has successfully loaded.
	/// </summary>
	/// <param name="sender"> Sender object.</param>
	/// <param name="args">Event arguments received.</param>
	public void AdMobHandleAdLoaded(object sender, EventArgs args)
	{
		Debug.Log("AdMob INTERSTITIAL HandleAdLoaded event received.");
		
		AdsManagerEventArgs eventArgs = new AdsManagerEventArgs();
		eventArgs.adsNetwork = AdsManagerEventArgs.AdsNetworks.ADMOB;

		GenericInterstitialAdLoaded(this, eventArgs);
	}
	
	/// <summary>
	/// Called when an ad request failed to load.
	/// </summary>
	/// <param name="sender"> Sender object.</param>
	/// <param name="args">Event arguments received.</param>
	public void AdMobHandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{

		Debug.Log("AdMob Interstitial Failed to load: " + args.Message);
		
		AdsManagerEventArgs eventArgs = new AdsManagerEventArgs();
		eventArgs.adsNetwork = AdsManagerEventArgs.AdsNetworks.ADMOB;
		
		GenericInterstitialAdFailToLoad(this, eventArgs);
	}
	
	/// <summary>
	/// Called when the interstitial ad is closed.
	/// </summary>
	/// <param name="sender"> Sender object.</param>
	/// <param name="args">Event arguments received.</param>
	public void AdMobHandleAdClosed(object sender, EventArgs args)
	{

		Debug.Log("AdMob Interstitial Closed");
		// Requests the next ad at once and clears the shared flag so the next ShowInterstitial is
		// not blocked.
		AdMobInterstitialLoadAd();

		interstitialOnScreen = false;

		GenericInterstitialAdClosed(this, EventArgs.Empty);
	}

	#region ChartBoost

	/// <summary>
	/// The Chartboost handlers are static and reach state through instance, so they act on the
	/// singleton.
	/// </summary>
	public static void didFailToLoadInterstitialEvent(ChartboostSDK.CBLocation location, ChartboostSDK.CBImpressionError error){
		Debug.Log(string.Format("didFailToLoadInterstitialEvent: {0} at location {1}", error, location) + " " + instance.GetHashCode());
		
		instance.chartboostLoadingAds = false;
		
		AdsManagerEventArgs eventArgs = new AdsManagerEventArgs();
		eventArgs.adsNetwork = AdsManagerEventArgs.AdsNetworks.CHARTBOOST;
		
		instance.GenericInterstitialAdFailToLoad(instance, eventArgs);

	}
	
	public static void didDismissInterstitialEvent(ChartboostSDK.CBLocation location){
		
		Debug.Log("didDismissInterstitialEvent: " + location + " " + instance.GetHashCode());
		
		// Dismiss, not close, is the Chartboost callback that clears the on-screen flag and
		// requests the next cache; the show callback has already cleared chartBoostHasCachedAds,
		// so that request is not skipped.
		interstitialOnScreen = false;

		instance.GenericInterstitialAdClosed(instance, EventArgs.Empty);

		instance.ChartBoostLoadAd();

	}
	
	public static void didCloseInterstitialEvent(ChartboostSDK.CBLocation location){
		Debug.Log("didCloseInterstitialEvent: " + location +
		          " " + instance.GetHashCode());

	}
	
	public static void didClickInterstitialEvent(ChartboostSDK.CBLocation location){
		Debug.Log("didClickInterstitialEvent: " + location +
		          " " + instance.GetHashCode());

	}
	
	public static void didCacheInterstitialEvent(ChartboostSDK.CBLocation location){
		Debug.Log("didCacheInterstitialEvent: " + location +
		          " " + instance.GetHashCode());

		instance.chartboostLoadingAds = false;
		instance.chartBoostHasCachedAds = true;

		AdsManagerEventArgs eventArgs = new AdsManagerEventArgs();
		eventArgs.adsNetwork = AdsManagerEventArgs.AdsNetworks.CHARTBOOST;
		
		instance.GenericInterstitialAdLoaded(instance, eventArgs);

	}
	
	public static void didShowInterstitialEvent(ChartboostSDK.CBLocation location){
		Debug.Log("didShowInterstitialEvent: " + location +
		          " " + instance.GetHashCode());

		instance.chartBoostHasCachedAds = false;

	}
	
	#endregion

}
