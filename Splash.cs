using UnityEngine;
using System;

public class Splash : MonoBehaviour {

	private float secondsElapsed = 0f;
	private bool startGame = false;

	private bool AdMobFail;
	private bool ChartBoostFail;

	/// <summary>
	/// The splash waits at most 10 seconds for an interstitial before moving on.
	/// </summary>
	private bool waitForAdToLoad = true;
	private float secondsToWaitForAdToLoad = 10f;

	private bool checkNoAds = true;


	// Use this for initialization
	void Start () {

		AdsManager.GetInstance ().Init ();

		//CHECK ADMOB AND CHARTBOOST LISTENERS
		AdsManager.GetInstance ().GenericInterstitialAdClosed += AdClosed;
		AdsManager.GetInstance ().GenericInterstitialAdFailToLoad += AdFailToLoad;
		AdsManager.GetInstance ().GenericInterstitialAdLoaded += AdLoaded;

		Debug.Log ("SPLASH Callbacks Linked");

		//WAIT FOR ADS AND THEN SHOW
		if(!AdsManager.GetInstance().ShowInterstitial()){
			Debug.Log ("SPLASH waitForAdToLoad");
			waitForAdToLoad = true;
		}else{
			Debug.Log ("SPLASH Displaying Ad");
			AdsManager.GetInstance ().GenericInterstitialAdLoaded -= AdLoaded;
			AdsManager.GetInstance ().GenericInterstitialAdFailToLoad -= AdFailToLoad;

			waitForAdToLoad = false;
		}
		
	}
	
	// Update is called once per frame
	void Update () {

		//CHECK INAPP AND IN CASE EXIST AND LOAD THE VALUE IN AD MANAGER (THEN AD MANAGER USES THIS INFO TO CALL ADS OR NOT)
		//THIS ONLY CHECKS ONE TIME AND EXIT
		if(checkNoAds && AdsManager.noads){
			checkNoAds = false;
			StartGame();
		}

		if(waitForAdToLoad){
			this.secondsElapsed += Time.deltaTime;

			// Example: at 60 fps about 600 frames pass before the timeout starts the game.
			if(this.secondsElapsed > this.secondsToWaitForAdToLoad){
				Debug.Log ("SPLASH Wait Time Reached");
				this.StartGame();
			}
		}

		//CHECK TO RETURN TO MENU
		if(startGame){
		
			Debug.Log("Starting Game");
			StartCoroutine(Tools.LoadGameLevel("MainMenu"));
			
			startGame = false;
		}
	}

	
	/// <summary>
	/// The full-screen loading window is drawn only while a level is loading.
	/// </summary>
	void OnGUI(){
		//LOADING WINDOW
		if(Application.isLoadingLevel){
			
			GUIStyle backStyle = Tools.GetGUISkin().GetStyle("loading");
			backStyle.alignment = TextAnchor.MiddleCenter;
			
			GUILayout.Window (1000, new Rect(0, 0, Screen.width, Screen.height), LoadingWindow, LocalisedText.GetInstance().Get("loading")+Tools.GetLoadingAnimatedDot(), backStyle);
			
		}
	}
	
	//WINDOW ONGUI - INGAME
	private void LoadingWindow(int windowID)
	{
		GUILayout.Label(string.Empty);
		
	}

	/// <summary>
	/// Unsubscribes so the ads manager does not call back into a destroyed splash.
	/// </summary>
	void OnDestroy(){

		//REMOVE
		AdsManager.GetInstance ().GenericInterstitialAdClosed -= AdClosed;
		AdsManager.GetInstance ().GenericInterstitialAdFailToLoad -= AdFailToLoad;
		AdsManager.GetInstance ().GenericInterstitialAdLoaded -= AdLoaded;
	}

	public void StartGame(){

		Debug.Log ("SPLASH StartGame");

		// Sets a flag only; the actual load happens in the next Update. A late ad is no longer
		// shown here.
		AdsManager.GetInstance ().GenericInterstitialAdLoaded -= AdLoaded;
		AdsManager.GetInstance ().GenericInterstitialAdFailToLoad -= AdFailToLoad;
		startGame =	true;
		waitForAdToLoad = false;
	}

	//ADS HANDLES
	
	//GENERIC CLOSE
	public void AdClosed(System.Object sender, EventArgs args) 
	{
		Debug.Log ("SPLASH AdClosed");

		StartGame ();
	}

	//GENERIC LOAD
	public void AdLoaded(System.Object sender, AdsManagerEventArgs args) 
	{
		Debug.Log ("SPLASH AdLoaded");

		// Stops the timeout once an ad arrives; if it then cannot be shown, the game starts right
		// away.
		waitForAdToLoad = false;

		if (!AdsManager.GetInstance ().ShowInterstitial ()) {
			StartGame ();	
		}
			
		//THIS STEP IS MUST BE IMPORTANT TO PREVENT ADS TO SHOW UP ON EVERY SPLASH
		AdsManager.GetInstance ().GenericInterstitialAdLoaded -= AdLoaded;
		AdsManager.GetInstance ().GenericInterstitialAdFailToLoad -= AdFailToLoad;


	}
	
	//GENERIC FAIL
	public void AdFailToLoad(System.Object sender, AdsManagerEventArgs args) 
	{
		if(args.adsNetwork == AdsManagerEventArgs.AdsNetworks.ADMOB){
			Debug.Log ("SPLASH AdFailToLoad ADMOB");
			AdMobFail = true;
		}

		if(args.adsNetwork == AdsManagerEventArgs.AdsNetworks.CHARTBOOST){
			Debug.Log ("SPLASH AdFailToLoad CHARTBOOST");
			ChartBoostFail = true;
		}

		// Only when both networks have failed does the splash give up early; one failure alone
		// keeps waiting.
		if (AdMobFail && ChartBoostFail) {

			Debug.Log ("SPLASH AdFailToLoad ADMOB&CHARTBOOST");

			AdsManager.GetInstance ().GenericInterstitialAdFailToLoad -= AdFailToLoad;
			AdsManager.GetInstance ().GenericInterstitialAdLoaded -= AdLoaded;

			StartGame ();
					
		}

	}

}
