/*
 * Drives the game's main menu: it builds every menu window with Unity's immediate-mode GUI, stands
 * up the service managers, and connects Soomla LevelUp and Profile to Facebook data. The component
 * is kept as a singleton across scene loads. Start creates any missing manager objects, builds the
 * LevelUp world tree and starts the Profile module. Facebook login results then feed three
 * asynchronous queries (profile and friends, own picture, app scores), whose callbacks fill static
 * fields that OnGUI later draws. Update handles scrolling, the Escape key and the timed
 * interstitial ads. Boolean show flags pick which windows OnGUI draws.
 */
using UnityEngine;
using Facebook.MiniJSON;
using Facebook;
using System;
using System.Collections.Generic;

using Soomla.Levelup;
using Soomla.Profile;
using Soomla.Highway;

/// <summary>
/// 
/// The Main Menu
/// 
/// </summary>
public class MainMenu : MonoBehaviour
{
	/// <summary>
	/// LevelUp identifiers used for the world tree built in InitSoomlaLevelUp and for later lookups
	/// such as the endless-level record shown in ProfileWindows.
	/// </summary>
	public const string MAIN_WORLD_ID = "mainworld";
	public const string ARCADE_WORLD_ID = "arcade";
	public const string ARCADE_ENDLESS_LEVEL_ID = "endless";
	/// <summary>
	/// Id of the only Score attached to the endless arcade level; GetSingleScore relies on that
	/// level having exactly this one score.
	/// </summary>
	public const string ENDLESS_SCORE_ID = "arcadeScore";
	public const string TIME_WORLD_ID = "time";

	public GUISkin menuSkin;
	public Rect menuWindowRect;
	public Rect menuWindowRightRect;
	public Rect popupWindowRect;
	public Rect profileWindowRect;

	public GameObject FlurryManagerObject;
	public GameObject SoundObjectManager;
	public GameObject PushObjectManager;
	public GameObject GameServerObjectManager;
	public GameObject GPGObjectManager;
	public GameObject StoreObjectManager;
	public GameObject AchievementsManager;
	public GameObject Character;

	// singleton instance
	static MainMenu instance;
	/// <summary>
	/// Total height in pixels of the friends list, recomputed on every FriendsGui pass.
	/// </summary>
	float friendGUILength = 0;

	/// <summary>
	/// These are static, so Facebook data loaded by one MainMenu instance stays available after a
	/// scene reload; each is null until its callback has run once.
	/// </summary>
	private static List<object> friends = null;
	private static Dictionary<string, string> profile = null;
	private static List<object> scores = null;
	/// <summary>
	/// Cache of friend avatars keyed by Facebook user id; ScoresCallback requests a picture only
	/// for ids that are not yet in it, so each avatar is downloaded once per run.
	/// </summary>
	private static Dictionary<string, Texture> friendImages = new Dictionary<string, Texture>();
	/// <summary>
	/// Progress of the Facebook data load: WAITING_FOR_INIT until a logged-in path starts the
	/// queries, WAITING_FOR_INITIAL_PLAYER_DATA while they are running, and DONE once
	/// checkIfUserDataReady sees both the name and the picture.
	/// </summary>
	private enum LoadingState{
		WAITING_FOR_INIT,
		WAITING_FOR_INITIAL_PLAYER_DATA,
		DONE
	};
	/// <summary>
	/// FriendsGui shows a loading label instead of the list in both non-DONE states, and shows the
	/// invite button only in DONE.
	/// </summary>
	private LoadingState loadingState = LoadingState.WAITING_FOR_INIT;
	/// <summary>
	/// When true, OnGUI draws only the full-screen loading window, the same as during
	/// Application.isLoadingLevel.
	/// </summary>
	public static bool forceLoadingScreen = false;
	/// <summary>
	/// Static so the player's own Facebook picture survives scene changes; ProfileWindows draws it
	/// only while haveUserPicture and FB.IsLoggedIn are both true.
	/// </summary>
	public static Texture2D UserTexture;
	private string username;
	private bool haveUserPicture;
	/// <summary>
	/// Limit for profileRetries and pictureRetries; with the post-increment test in the callbacks,
	/// a query can be re-sent at most 3 times, so 4 requests in all.
	/// </summary>
	private const int maxFBRetries = 3;
	private int profileRetries;
	private int pictureRetries;
	private bool showFriendsGUI = false;
	private bool showHelpGUI = false;
	private bool showLeftMenuGUI = true;
	private bool showRightMenuGUI = true;
	public bool showTimeModeGUI = false;
	private bool showCreditsGUI = false;
	private bool showOptionsGUI = false;
	private bool showCustomizeGUI = false;
	private bool allTracksUnlocked = false;
	/// <summary>
	/// Shared by FriendsGui and CreditsGui, so both windows open at the same scroll offset.
	/// </summary>
	private Vector2 scrollPosition = Vector2.zero;
	int profileIconSize = 150;
	Vector2 scrollHelpGUI = new Vector2(0,0);
	Vector2 scrollTimeAttack = new Vector2(0,0);
	
	private Texture2D fbIcon = null;
	private Texture2D fbDefaultProfile = null;
	private Texture2D googleIcon = null;
	private Texture2D iconStartClassic = null;
	private Texture2D iconStarttimeAttack = null;
	private Texture2D iconTimeAttack = null;
	private Texture2D iconHelp = null;
	private Texture2D iconCustomize = null;
	private Texture2D iconLeaderboard = null;
	private Texture2D iconAchievements = null;
	private Texture2D iconUnlockTrack = null;
	private Texture2D iconTrackLock = null;
	private Texture2D iconOptions = null;
	private Texture2D iconMusicOn = null;
	private Texture2D iconMusicOff = null;
	private Texture2D iconNoAds = null;
	private Texture2D iconNext = null;
	private Texture2D iconPrevious = null;
	public Texture2D iconValid = null;
	public Texture2D iconCancel = null;
	private Texture2D iconBack = null;
	private Texture2D iconRun1 = null;
	private Texture2D iconRun2 = null;
	private Texture2D iconTouchOn = null;
	private Texture2D iconTouchOff = null;
	
	private float exitButtonSize = 80;
	/// <summary>
	/// Whether the skin shown in the customize window can be selected; when false, CustomizeWindow
	/// shows a purchase button instead of the confirm button.
	/// </summary>
	private bool characterUnlock = true;
	
	private int scoreWidth = 380;
	/// <summary>
	/// Kept in screen pixels; OnGUI pins it to the bottom-left corner on every frame, so only its
	/// size matters between frames.
	/// </summary>
	private Rect shinyLogoRect;
	private Texture2D shinyLogo = null;
	
	public LocalisedText Localizer = null;

	/// <summary>
	/// Pointer position from the previous frame while the left button is held; mouseDragging stays
	/// false on the first pressed frame so no stale position is used.
	/// </summary>
	private Vector2 mouseLastPos;
	private bool mouseDragging;
	/// <summary>
	/// When set, the next Update recomputes characterUnlock for the displayed skin and then clears
	/// the flag.
	/// </summary>
	public bool refreshCharacterLock;
	public bool refreshNoads;


	// Awake is called when the script instance is being loaded.
    void Awake () {
		Debug.Log("Awake MainMenu");
		FbDebug.Log(Time.timeScale.ToString());
		// Resets timeScale because OnApplicationPause and the ad flow can leave it at 0 when the
		// menu scene is entered.
		Time.timeScale = 1;
		Character = GameObject.FindGameObjectWithTag("Character");
		// Shows the saved skin on the tagged Character; skinDisplayed then tracks the skin being
		// previewed in CustomizeWindow.
		Character.GetComponentInChildren<SkinnedMeshRenderer>().material.mainTexture = CharacterManager.GetSelectedSkinTexture();
		skinDisplayed = CharacterManager.selectedSkinId;
		
        // A menu that is already kept alive from earlier wins: the newly loaded copy starts the
        // menu music through the surviving SoundManager and then destroys its own GameObject.
        if (instance != null && instance != this) {
            Debug.Log("Awake a second mainmenu kill it");
            SoundManager.GetInstance().PlayMenuMusic();
            GameObject.Destroy(this.gameObject);
            
        }else{
			// The first instance survives scene loads and becomes what GetInstance returns.
			DontDestroyOnLoad(this.gameObject);
        	instance = this;
		}
    }
	
	// Use this for initialization
	void Start () {
		
		Debug.Log("Menu Start");
		Localizer = LocalisedText.GetInstance();
		// Textures are loaded by path from a Resources folder; if a path is missing, the field is
		// left null and the button that uses it has no icon.
		fbDefaultProfile = (Texture2D)Resources.Load("Textures/GUI/defaultProfile");
		// Converts the design-space size of 150 to the current screen height through
		// Tools.ScaleHeight.
		profileIconSize = Tools.ScaleHeight(profileIconSize, true);
		Debug.Log("profileIconSize: "+profileIconSize);
		
		iconStartClassic = (Texture2D)Resources.Load("Textures/GUI/icon_classic");
		iconTimeAttack = (Texture2D)Resources.Load("Textures/GUI/icon_time_attack");
		iconStarttimeAttack = (Texture2D)Resources.Load("Textures/GUI/icon_start_timeattack");
		iconHelp = (Texture2D)Resources.Load("Textures/GUI/icon_help");
		iconCustomize = (Texture2D)Resources.Load("Textures/GUI/icon_customize");
		iconLeaderboard = (Texture2D)Resources.Load("Textures/GUI/icon_leaderboard");
		iconAchievements = (Texture2D)Resources.Load("Textures/GUI/icon_achievements");
		iconUnlockTrack = (Texture2D)Resources.Load("Textures/GUI/icon_unlock_tracks");
		iconTrackLock = (Texture2D)Resources.Load("Textures/GUI/icon_locked");
		iconOptions = (Texture2D)Resources.Load("Textures/GUI/icon_options");
		iconMusicOn = (Texture2D)Resources.Load("Textures/GUI/icon_music_on");
		iconMusicOff = (Texture2D)Resources.Load("Textures/GUI/icon_music_off");
		iconNoAds = (Texture2D)Resources.Load("Textures/GUI/icon_noad");
		iconNext = (Texture2D)Resources.Load("Textures/GUI/icon_next");
		iconPrevious = (Texture2D)Resources.Load("Textures/GUI/icon_previous");
		iconValid = (Texture2D)Resources.Load("Textures/GUI/icon_valid");
		iconBack = (Texture2D)Resources.Load("Textures/GUI/icon_back");
		iconRun1 = (Texture2D)Resources.Load("Textures/GUI/icon_run01");
		iconRun2 = (Texture2D)Resources.Load("Textures/GUI/icon_run02");
		iconTouchOn = (Texture2D)Resources.Load("Textures/GUI/icon_touch");
		iconTouchOff = (Texture2D)Resources.Load("Textures/GUI/icon_touch_off");
		iconCancel = (Texture2D)Resources.Load("Textures/GUI/icon_cancel");
		fbIcon = (Texture2D)Resources.Load("Textures/GUI/fb_logo");
		googleIcon = (Texture2D)Resources.Load("Textures/GUI/bt_google");
		shinyLogo = (Texture2D)Resources.Load("Textures/GUI/logo_zenlara");
		tryingDisplayAds = false;
		
		// Rects are written in design-space coordinates and converted by Tools.ResizeGUI; ScaleGUI
		// repeats these conversions when the screen size changes.
		menuWindowRect = Tools.ResizeGUI( new Rect(20,200,100,100), false,false,true);
		menuWindowRightRect = Tools.ResizeGUI( new Rect(990,200,270,450), false,false,true);
		popupWindowRect = Tools.ResizeGUI(new Rect(0,0,1280,620), false,false,true);
		profileWindowRect = Tools.ResizeGUI(new Rect(0,0,700,150), false,false,true);
		exitButtonSize = Tools.ScaleHeight(80, true);
		scoreWidth = Tools.ScaleWidth(380, true);
		shinyLogoRect = Tools.ResizeGUI(new Rect(0,613,440,97), false,false,true);
		
		// Registers ScaleGUI so the window rects are rebuilt whenever Tools reports a GUI resize.
		Tools.onGUIResized+=new OnGUIResize(ScaleGUI);


		// On the first launch only the counter is created; on every later launch adsDisplayTime is
		// reset to 0, so once Time.time passes 60 the next Update in the menu scene tries to show
		// an interstitial.
		if (!PlayerPrefs.HasKey("launchCount")) {
			PlayerPrefs.SetInt("launchCount",1);
		} else {
			PlayerPrefs.SetFloat("adsDisplayTime",0);
			PlayerPrefs.SetInt("launchCount", PlayerPrefs.GetInt("launchCount")+1);
		}
		
		// Touch steering defaults to 0 (off); OptionsGui flips this key between 0 and 1.
		if (!PlayerPrefs.HasKey("touchSteering")) {
			PlayerPrefs.SetInt("touchSteering", 0);
		}
		
		Debug.Log(PlayerPrefs.GetInt("launchCount"));
		PlayerPrefs.Save();
		
		Time.timeScale=1;
		
		// Both managers must be initialised before the Character skin is set again below and
		// before InitSoomlaLevelUp reads TrackManager.tracks.
		TrackManager.Init();
		CharacterManager.Init();

		// Repeats the skin assignment from Awake now that CharacterManager.Init has run.
		Character = GameObject.FindGameObjectWithTag("Character");
		Character.GetComponentInChildren<SkinnedMeshRenderer>().material.mainTexture = CharacterManager.GetSelectedSkinTexture();
		skinDisplayed = CharacterManager.selectedSkinId;

		// Each manager is found by GameObject name and created only when absent, so reloading the
		// menu scene does not duplicate them; the component is added by type name as a string.
		GameServerObjectManager = GameObject.Find("GameServerObjectManager");
		if(GameServerObjectManager == null)
		{
			GameServerObjectManager = new GameObject();
			GameServerObjectManager.name = "GameServerObjectManager";
			
			// The component is attached by type name, so the string must match the class name
			// exactly.
			GameServerObjectManager.AddComponent("GameServerManager");
		}
		SoundObjectManager = GameObject.Find("SoundObjectManager");
        if (SoundObjectManager == null)
        {
            SoundObjectManager = new GameObject();
			SoundObjectManager.name = "SoundObjectManager";
			
			SoundObjectManager.AddComponent("SoundManager");
		}
        PushObjectManager = GameObject.Find("PushObjectManager");
        if (PushObjectManager == null)
        {
            PushObjectManager = new GameObject();
			PushObjectManager.name = "PushObjectManager";
			
			PushObjectManager.AddComponent("PushManager");
		}
		
		// start Soomla framework
		SoomlaHighway.Initialize();
		
 		GPGObjectManager = GameObject.Find("GPGObjectManager");
        if (GPGObjectManager == null)
        {
            GPGObjectManager = new GameObject();
			GPGObjectManager.name = "GPGObjectManager";
			
			GPGObjectManager.AddComponent("GPGManager");
		}
		
		// Fills the profile label with the Google Play name when that service is already signed
		// in; a later Facebook profile response replaces username.
		if(GPGManager.GetInstance().IsLoggedIn()){
			SetUsername(GPGManager.GetInstance().GetUsername());
		}
		
		StoreObjectManager = GameObject.Find("StoreManager");
        if (StoreObjectManager == null)
        {
            StoreObjectManager = new GameObject();
			StoreObjectManager.name = "StoreManager";
			
			StoreObjectManager.AddComponent("StoreManager");
		}
		FlurryManagerObject = GameObject.Find("FlurryManager");
        if (FlurryManagerObject == null)
        {
            FlurryManagerObject = new GameObject();
			FlurryManagerObject.name = "FlurryManager";
			
			FlurryManagerObject.AddComponent("FlurryManager");
		}
		
		AchievementsManager = GameObject.Find("AchievementsObjectManager");
		if (AchievementsManager == null)
        {
            AchievementsManager = new GameObject();
			AchievementsManager.name = "AchievementsObjectManager";
			
			AchievementsManager.AddComponent("AchievementsManager");
		}
	    
		// LevelUp is set up before Profile, so the world tree and the migration callback exist
		// before any login callback can start score queries.
		InitSoomlaLevelUp();
		InitSoomlaProfile();
		
		// If a Facebook session already exists, the three queries start here and the state moves
		// to WAITING_FOR_INITIAL_PLAYER_DATA; OnSoomlaProfileInitialized may start them again.
		if (FB.IsLoggedIn) {
			Debug.Log("FB Try Query Datas");
			GetFBProfileInfoAndFriends();
			GetFBProfilePicture();
			loadingState = LoadingState.WAITING_FOR_INITIAL_PLAYER_DATA;
			QueryScores();
		}
	}
	
	/// <summary>
	/// Runs on LevelUpEvents.OnLevelUpInitialized and copies progress saved under older PlayerPrefs
	/// keys into LevelUp storage: the arcade highscore and the best time of each track that has a
	/// saved time.
	/// </summary>
	private void MigrateToLevelup()
	{
        // highscore and arcade
        if (PlayerPrefs.HasKey("highscore"))
        {
            // The saved highscore becomes the endless level's score value; Reset(true) then clears
            // the current value and, given the true argument, keeps it as the record.
            Level endlessLevel = SoomlaLevelUp.GetLevel(ARCADE_ENDLESS_LEVEL_ID);
            endlessLevel.SetSingleScoreValue(PlayerPrefs.GetInt("highscore"));
            endlessLevel.GetSingleScore().Reset(true);
        }

        // tracks maps
        for (int i = 0; i < TrackManager.tracks.Length / TrackManager.elements; i++)
        {
            // A track's PlayerPrefs key is its id (column 0), and it holds the best time in
            // seconds as a float.
            if (PlayerPrefs.HasKey(TrackManager.tracks[i, 0]))
            {
                Level timeLevel = SoomlaLevelUp.GetLevel(TrackManager.tracks[i, 0]);
                // The first track is skipped because InitSoomlaLevelUp gives it no gate; other
                // tracks with a gate have it forced open, since a saved time means the track was
                // already reachable.
                if ((i != 0) && (timeLevel.Gate != null))
                {       
                    timeLevel.Gate.ForceOpen(true);
                }
                timeLevel.SetCompleted(true);

                // Seconds to milliseconds, rounded: a saved 63.4567 becomes 63456.7 and is stored
                // as 63457.
                float time = PlayerPrefs.GetFloat(TrackManager.tracks[i, 0]) * 1000;
                long fastestTime = Mathf.RoundToInt(time);
                LevelStorage.SetFastestDurationMillis(timeLevel, fastestTime);

                // Resets every score of the level with true, the same call used for the endless
                // score above.
                foreach (Score score in timeLevel.Scores.Values)
                {
                    score.Reset(true);
                }
            }
        }

        // Records that migration has run; this method writes the flag but does not check it before
        // migrating.
        PlayerPrefs.SetInt("MigrateToLevelup", 1);
    }

    /// <summary>
    /// Handlers are attached before SoomlaProfile.Initialize so neither the initialized event nor
    /// an early login event is missed.
    /// </summary>
    private void InitSoomlaProfile()
    {
        Debug.Log("InitSoomlaProfile");
        ProfileEvents.OnLoginFinished += OnLoggedIn;
		ProfileEvents.OnSoomlaProfileInitialized += OnSoomlaProfileInitialized;
        SoomlaProfile.Initialize();
    }

	/// <summary>
	/// Once Profile is ready, an existing Facebook SDK session is also logged in through Soomla,
	/// and the player-data queries start if Soomla reports Facebook as logged in.
	/// </summary>
	private void OnSoomlaProfileInitialized() {
		// Soomla and the Facebook SDK keep separate login state; this call brings Soomla in line
		// when only the SDK session exists.
		if (FB.IsLoggedIn && !SoomlaProfile.IsLoggedIn(Provider.FACEBOOK)){
			SoomlaProfile.Login(Provider.FACEBOOK);
		}

		// If the Login call above completes at once, this branch and OnLoggedIn can both start the
		// queries; each run resets the retry counters.
		if (SoomlaProfile.IsLoggedIn(Provider.FACEBOOK)){
			Debug.Log("FB Try Query Datas");
			GetFBProfileInfoAndFriends();
			GetFBProfilePicture();
			loadingState = LoadingState.WAITING_FOR_INITIAL_PLAYER_DATA;
			QueryScores();
		}
	}

    /// <summary>
    /// Builds the LevelUp tree: main world, then an arcade world holding the endless level with one
    /// score, then a time world holding one level per track row in TrackManager.tracks order. Track
    /// levels after the first get a gate unless listed as exempt.
    /// </summary>
    private void InitSoomlaLevelUp()
	{
		// World and level ids must match the constants and the track ids that MigrateToLevelup,
		// RefreshTimeModeGUI and ProfileWindows look up.
		World mainWorld = new World(MAIN_WORLD_ID); 

		World arcadeWorld = new World(ARCADE_WORLD_ID);

		// The endless level is stored as an inner world of the arcade world; ProfileWindows reads
		// it back through InnerWorldsMap and casts it to Level.
		Level arcade = new Level(ARCADE_ENDLESS_LEVEL_ID);
		arcade.AddScore(new Score(ENDLESS_SCORE_ID));
		arcadeWorld.AddInnerWorld(arcade);

		// time

		World timeWorld = new World(TIME_WORLD_ID); 

		// Track row 0 is added with no gate, so it can always be started.
		timeWorld.AddInnerWorld(new Level(TrackManager.tracks[0,0]));

		for (int i = 1 ; i < TrackManager.tracks.Length/TrackManager.elements ; i++) {
			Level mapLevel = new Level(TrackManager.tracks[i,0]);
				// split each track in to levels here add the gates
			if(TrackManager.tracks[i,0]!="Sochi" && TrackManager.tracks[i,0]!="Konigssee" && TrackManager.tracks[i,0]!="Track1"){
				// OR gate: the track opens when either of the two gates below opens, that is, when
				// the previous track's level is completed or when its store item is bought.
				GatesList gatesList = new GatesListOR("gates_"+mapLevel.ID);
				// GetInnerWorldAt(i - 1) relies on tracks being added in row order, so index i - 1
				// is the track just before this one.
				gatesList.Add(new WorldCompletionGate("world_comletion_gate_"+mapLevel.ID, timeWorld.GetInnerWorldAt(i-1).ID));
				// The item is the track's store column: Track2 uses "unlocktrack2".
				gatesList.Add(new PurchasableGate("purchasable_gate_" + mapLevel.ID, TrackManager.tracks[i,4]));
				mapLevel.Gate = gatesList;
			}
			// The level is added even when its gate is skipped, so every time-world index i still
			// matches track row i.
			timeWorld.AddInnerWorld(mapLevel);
		}

		// Both sub-worlds must be attached before Initialize is given the root world.
		mainWorld.AddInnerWorld(arcadeWorld);
		mainWorld.AddInnerWorld(timeWorld);

        // Handlers are attached before Initialize so the migration callback sees the initialized
        // event.
        LevelUpEvents.OnLevelUpInitialized += MigrateToLevelup;
        LevelUpEvents.OnLevelStarted += LevelStarted;
        LevelUpEvents.OnLevelEnded += LevelEnded;
		
        // Only the root world is passed; the arcade and time worlds are reached through it.
        SoomlaLevelUp.Initialize(
			mainWorld
		);
	}
	
 	private void LevelStarted(Level _l) {
 		Debug.Log("Level Start CB "+_l.ID);
 	}

 	private void LevelEnded(Level _l) {
 		Debug.Log("Level End CB "+_l.ID);
 	}

	/// <summary>
	/// Handler for Tools.onGUIResized that rebuilds the window rects from their design-space
	/// values.
	/// </summary>
	private void ScaleGUI(){
		menuWindowRect = Tools.ResizeGUI( new Rect(20,200,100,100), false,false,true);
		menuWindowRightRect = Tools.ResizeGUI( new Rect(990,200,270,450), false,false,true);
		// The popup here fills the screen width and the height minus 100 pixels, unlike the
		// ResizeGUI rect built in Start.
		popupWindowRect = new Rect(0,0,Screen.width,Screen.height-100);
		profileWindowRect = Tools.ResizeGUI(new Rect(0,0,700,150), false,false,true);
		// These two scale their current values with the false flag, unlike Start, which scales the
		// design constants 80 and 380 with true.
		exitButtonSize = Tools.ScaleHeight(Mathf.FloorToInt(exitButtonSize), false);
		scoreWidth = Tools.ScaleWidth(scoreWidth, false);
		shinyLogoRect = Tools.ResizeGUI(shinyLogoRect, false,false,false);
	}
	
	/// <summary>
	/// Get the singleton MainMenu.
	/// </summary>
	/// <returns> singleton reference </returns>
	public static MainMenu GetInstance ( ) {
		// Returns null until the first MainMenu has run Awake.
		return instance;
	}


    // Callback for the SoomlaProfile module
    public void OnLoggedIn(UserProfile user, string payload)
    {
        FbDebug.Log("Logged in. ID: " + user.ProfileId);
		// When a different Facebook account signs in and a highscore is saved, the local highscore
		// is reset to 0 so it does not carry over to the new account.
		if (PlayerPrefs.HasKey("fbid") && PlayerPrefs.GetString("fbid") != user.ProfileId && PlayerPrefs.HasKey("highscore")) {
			PlayerPrefs.SetInt("highscore",0);
		}
		// The id is stored after the comparison above so that the next login compares against this
		// account.
		PlayerPrefs.SetString("fbid",user.ProfileId);
		PlayerPrefs.Save();
		// Same three queries as Start and OnSoomlaProfileInitialized; the state becomes
		// WAITING_FOR_INITIAL_PLAYER_DATA until checkIfUserDataReady sees both results.
		GetFBProfileInfoAndFriends();
		GetFBProfilePicture();
		loadingState = LoadingState.WAITING_FOR_INITIAL_PLAYER_DATA;
		QueryScores();

    }

	/// <summary>
	/// Resets the retry count for a fresh query; APICallback handles the response.
	/// </summary>
	private void GetFBProfileInfoAndFriends() {
		profileRetries = 0;
		// A single Graph request returns the id, the first name and up to 200 friends with first
		// name and id.
		FB.API("/me?fields=id,first_name,friends.limit(200).fields(first_name,id)", HttpMethod.GET, APICallback);
	}

	private void GetFBProfilePicture() {
		pictureRetries = 0;
		// The 150x150 picture request is answered by MyPictureCallback, which retries at a larger
		// size on error.
		FB.API(Util.GetPictureURL("me", 150, 150), HttpMethod.GET, MyPictureCallback);
	}
	
	/// <summary>
	/// Not retried; on error ScoresCallback logs and returns, leaving any earlier scores list in
	/// place.
	/// </summary>
	private void QueryScores() {
		Debug.Log("FB Query Score");
	    // Requests up to 200 score entries with their users; ScoresCallback merges, sorts and
	    // caches them.
	    FB.API("/app/scores?fields=score,user.limit(200)", HttpMethod.GET, ScoresCallback);
	}

    /// <summary>
    /// Rebuilds the static scores list from the response. The player's own entry is merged with the
    /// local highscore, a picture request is started for each user not yet cached, and the list is
    /// then sorted for FriendsGui.
    /// </summary>
    private void ScoresCallback(FBResult result)
    {
        FbDebug.Log("ScoresCallback");
        if (result.Error != null) {
			FbDebug.Error(result.Error);
			return;
		}
		
		// A new list is assigned only after the error check, so a failed request keeps the
		// previous list.
		scores = new List<object>();

        // Each element is expected to be a dictionary with a "score" value and a "user" dictionary
        // holding "id"; the casts below throw if the shape differs.
        List<object> scoresList = Util.DeserializeScores(result.Text);
		foreach (object score in scoresList) {
			var entry = (Dictionary<string, object>) score;
			var user = (Dictionary<string,object>)entry["user"];
			
			string userId = (string)user["id"];
			
			// For the player's own row, the higher of the server score and the local highscore
			// wins and is written back into both: local 900 and server 750 shows 900; local 500
			// and server 750 stores 750 locally.
			if (string.Equals(userId,FB.UserId)) {
				int currentHighscore = getScoreFromEntry(entry);
				
				// The else branch also runs on a tie, rewriting the same value.
				if (PlayerPrefs.HasKey("highscore")) {
					if (PlayerPrefs.GetInt("highscore") > currentHighscore) {
						currentHighscore = PlayerPrefs.GetInt("highscore");
					} else {
						PlayerPrefs.SetInt("highscore", currentHighscore);
						PlayerPrefs.Save();
					}
				} else {
					PlayerPrefs.SetInt("highscore", currentHighscore);
					PlayerPrefs.Save();
				}
				// The merged value is stored as a string; getScoreFromEntry converts it back with
				// Convert.ToInt32.
				entry["score"] = currentHighscore.ToString();
			}
		
			scores.Add(entry);

			// Avatars arrive asynchronously, so FriendsGui draws each one only after its callback
			// has filled the cache.
			if(!friendImages.ContainsKey(userId)) {
				 FB.API(Util.GetPictureURL(userId,128,128), HttpMethod.GET, delegate (FBResult pictureResult) {
					if (pictureResult.Error != null) {
						FbDebug.Error(pictureResult.Error);
						return;
					} else {
						friendImages[userId] = pictureResult.Texture;
					}
				});
			}	
		}
		// Sorting by the negated comparison puts the highest score first: scores of 500, 1200 and
		// 800 end up as 1200, 800, 500.
		scores.Sort(
			delegate(object firstObj, object secondObj) {
				
				return -getScoreFromEntry(firstObj).CompareTo(getScoreFromEntry(secondObj));
			});
    }
	
	/// <summary>
	/// Reads the score from a score entry as an int whether it holds a number or a string; throws
	/// if the key is missing or the text is not numeric.
	/// </summary>
	int getScoreFromEntry(object obj) {
	    Dictionary<string,object> entry = (Dictionary<string,object>) obj;
	    return Convert.ToInt32(entry["score"]);
	}


    /// <summary>
    /// Handles the profile-and-friends response: on success it fills profile, username and friends
    /// and may complete loading; on error it re-sends the request while the retry budget lasts.
    /// </summary>
    private void APICallback(FBResult result)
    {
        FbDebug.Log("APICallback");
        if (result.Error != null)
        {
            FbDebug.Error(result.Error);
            // On error the request is retried with a friend limit of 100, at most
            // maxFBRetries times for each query.
            if (profileRetries++ < maxFBRetries)
                FB.API("/me?fields=id,first_name,friends.limit(100).fields(first_name,id)", HttpMethod.GET, APICallback);
            return;
        }
        // Both parsers read the same response text; username is set from first_name before
        // checkIfUserDataReady, which needs it to be non-empty.
        profile = Util.DeserializeJSONProfile(result.Text);
        username = profile["first_name"];
        friends = Util.DeserializeJSONFriends(result.Text);
		// Loading completes here only if the picture callback has already set haveUserPicture.
		checkIfUserDataReady();
    }
	
	/// <summary>
	/// Keeps names of 10 characters or fewer as they are. Longer names are cut to their first
	/// space-separated word, and that word is cut to 10 characters if it is still too long.
	/// </summary>
	public void SetUsername(string _username){
		int usernameMaxSize = 10;
		// Example: a 12-letter first word followed by a space and a 2-letter word is 15
		// characters, so it is split; the 12-letter word is still too long and becomes its first
		// 10 letters.
		if(_username.Length > usernameMaxSize){
			Debug.Log("Username : "+_username);
			string[] splitedUsername = _username.Split(' ');
			string newUsername = ""; 
			
			// Split always returns at least one element, so index 0 exists even when there is no
			// space.
			newUsername = splitedUsername[0];
			
			Debug.Log("Split Username : "+newUsername);
			// A first word of exactly 10 characters goes to the Substring branch, which keeps all
			// 10.
			if(newUsername.Length < usernameMaxSize){
				username = newUsername;
			}else{
				username = newUsername.Substring(0, usernameMaxSize);
			}
		}else{
			username = _username;
		}
		Debug.Log("Set Username : "+username);
	}
	
	/// <summary>
	/// Handles the player's own picture: stores it in the static UserTexture, sets haveUserPicture
	/// and may complete loading; on error it re-sends while the retry budget lasts.
	/// </summary>
	private void MyPictureCallback(FBResult result) {
	    FbDebug.Log("MyPictureCallback");
	    if (result.Error != null) {
			FbDebug.Error(result.Error);
			// A failed picture request is retried at 300x300, again at most maxFBRetries times.
			if (pictureRetries++ < maxFBRetries)
				FB.API(Util.GetPictureURL("me", 300, 300), HttpMethod.GET, MyPictureCallback);
			return;
		}
		// Stored before checkIfUserDataReady so that ProfileWindows can draw it as soon as loading
		// completes.
		UserTexture = result.Texture;
		haveUserPicture = true;
	    checkIfUserDataReady();
	}
	
	/// <summary>
	/// Called by both the profile and the picture callbacks, so whichever finishes second moves the
	/// state to DONE.
	/// </summary>
	private void checkIfUserDataReady() {
	    FbDebug.Log("checkIfUserDataReady");
	    // Checking the state first keeps DONE from being set while no query run is in progress.
	    if (loadingState == LoadingState.WAITING_FOR_INITIAL_PLAYER_DATA && haveUserPicture && !String.IsNullOrEmpty(username)) {
			FbDebug.Log("user data ready");
			loadingState = LoadingState.DONE;
		}
	}
	
    //triggered when AdMob Interstitial finished loading.
    public void AdMobHandleAdLoaded(System.Object sender, EventArgs args)
    {
        Debug.Log("AdMob INTERSTITIAL HandleAdLoaded event received.");
    }
	
	
	//call this method when previous Intertitial closes to display the next one
	public void AdMobInterstitialLoadAd()
	{
		Debug.Log("AdMob Intrestitial LoadAd");
		
	}
	//triggered when Interstitial we are trying to load failed to load for some reason.
    public void AdMobHandleAdFailedToLoad(System.Object sender, EventArgs args)
    {
        
		Debug.Log("AdMob Interstitial Failed to load: ");

    }
	
	
    //triggered when Interstitial has been closed.
    public void AdMobHandleAdClosed(System.Object sender, EventArgs args)
    {
        Debug.Log("AdMob Interstitial Closed");
		// Asks for the next interstitial as soon as the current one closes.
		AdMobInterstitialLoadAd();
    }
	
	
	/// <summary>
	/// Skin id shown on the Character; it differs from CharacterManager.selectedSkinId only while
	/// the customize window is previewing another skin.
	/// </summary>
	int skinDisplayed = 0;
	SkinnedMeshRenderer characterMeshRenderer;
	// Update is called once per frame
	void Update () {
		// Lets another component ask for the lock state of the displayed skin to be checked again
		// on the next frame.
		if(refreshCharacterLock){
			characterUnlock=CharacterManager.IsUnlock(skinDisplayed);
			refreshCharacterLock=false;
		}
		
		
		// Scrolling is handled here rather than in OnGUI; only the first touch counts, and its
		// vertical delta is tripled. Every open scrollable window receives the same delta.
		if(Input.touches.Length >0){ //Touch	
			Touch mTouch = Input.touches[0]; //Get constraint touch
			if(showFriendsGUI || showCreditsGUI){
				ScrollFriendsGUI(mTouch.deltaPosition.y*3);
			}
			if(showTimeModeGUI){
				ScrollTimeModeGUI(mTouch.deltaPosition.y*3);
			}
			if(showHelpGUI){
				ScrollHelpGUI(mTouch.deltaPosition.y*3);
			}
		}
		// The wheel axis is scaled by the negative screen height, so wheel movement turns into a
		// pixel offset with scrolling down moving the content.
		if(Input.GetAxis("Mouse ScrollWheel")!=0){
			// The negative factor turns the wheel's upward direction into a negative y offset, so
			// rolling up moves the view toward the top.
			float delta = Input.GetAxis("Mouse ScrollWheel")*(-Screen.height);
			if(showFriendsGUI || showCreditsGUI){
				ScrollFriendsGUI(delta);
			}
			
			if(showTimeModeGUI){
				ScrollTimeModeGUI(delta);
			}
			
			if(showHelpGUI){
				ScrollHelpGUI(delta);
			}
			
		}
		
		// The drag delta is applied only from the second pressed frame on, once mouseLastPos holds
		// a position from this drag.
		if( Input.GetMouseButton(0)){			
			if(mouseDragging==true)
			{
				if(showFriendsGUI || showCreditsGUI){
					ScrollFriendsGUI(Input.mousePosition.y-mouseLastPos.y);
				}
			}
						
			if(mouseDragging==true)
			{
				if(showTimeModeGUI){
					ScrollTimeModeGUI(Input.mousePosition.y-mouseLastPos.y);
				}
			}
			
			if(mouseDragging==true)
			{
				if(showHelpGUI){
					ScrollHelpGUI(Input.mousePosition.y-mouseLastPos.y);
				}
			}
				
			// Saved after the deltas are applied, so the next frame's delta is measured from this
			// frame.
			mouseLastPos = Input.mousePosition;
			mouseDragging=true;
			
		}
		else
		{
			mouseDragging=false;
		}
		
		// Scrolling above also runs in other scenes; the Escape key and the ads below only run in
		// the menu scene.
		if(Application.loadedLevelName != "MainMenu"){
			return;
		}
		
		// Escape, which is also the Android back button, quits the app from the menu.
		if(Input.GetKeyUp(KeyCode.Escape)){
			Application.Quit();
		}
		
		// Interstitial timer: the first frame with no saved time stores the current Time.time;
		// after that, an interstitial is tried once more than 60 seconds have passed since the
		// stored time, and the time is reset whether or not an ad is shown.
		if(!PlayerPrefs.HasKey("adsDisplayTime")){
			PlayerPrefs.SetFloat("adsDisplayTime", Time.time);
			PlayerPrefs.Save();
		}else{
			// Time.time counts from app start, so a stored 0 (set in Start and OnDisable) starts
			// an attempt as soon as the app has run more than 60 seconds.
			if((Time.time - PlayerPrefs.GetFloat("adsDisplayTime")) > 60){
				if(AdsManager.GetInstance().ShowInterstitial()){
					tryingDisplayAds = true;
				}
				
				Debug.Log("Time To Display Ads");
				Debug.Log("Time"+Time.time);
				Debug.Log("Last Display Time"+PlayerPrefs.GetFloat("adsDisplayTime"));
				// Resetting after the attempt means a failed attempt waits another 60 seconds
				// before the next one.
				PlayerPrefs.SetFloat("adsDisplayTime", Time.time);
				PlayerPrefs.Save();
			}
		}
	}
	
	
	/// <summary>
	/// Stops game time while the app is in the background and restores normal speed on resume.
	/// </summary>
	void OnApplicationPause(bool pause) {
		if(pause){
			Time.timeScale = 0f;
		}else{
			Time.timeScale = 1f;
		}
	}
	
	/// <summary>
	/// Set when ShowInterstitial reports an ad was shown and cleared by InterstitialEventHandler;
	/// nothing else in this class reads it.
	/// </summary>
	bool tryingDisplayAds = false;
	void OnEnable(){
		// Closing an ad and failing to load one both go to the same handler.
		AdsManager.GetInstance().GenericInterstitialAdClosed += InterstitialEventHandler;
		AdsManager.GetInstance().GenericInterstitialAdFailToLoad += InterstitialEventHandler;
	}
	void OnDisable(){
		// HasInstance is checked so that disabling during shutdown does not create the ads manager
		// again just to unsubscribe.
		if(AdsManager.HasInstance()){
			AdsManager.GetInstance().GenericInterstitialAdClosed -= InterstitialEventHandler;
			AdsManager.GetInstance().GenericInterstitialAdFailToLoad -= InterstitialEventHandler;
		}
		
		// Resetting to 0 lets the next menu visit show an interstitial right away if the app has
		// run more than 60 seconds.
		PlayerPrefs.SetFloat("adsDisplayTime", 0f);
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// After an interstitial closes or fails to load, restarts the 60-second timer and, in the menu
	/// scene only, restores timeScale to 1.
	/// </summary>
	private void InterstitialEventHandler(object o, EventArgs e){
		Debug.Log("InterstitialEventHandler");
		tryingDisplayAds = false;
	
		// Timing from the end of the ad means the next ad comes at least 60 seconds after this one
		// finished.
		PlayerPrefs.SetFloat("adsDisplayTime", Time.time);
		PlayerPrefs.Save();

		// Outside the menu scene, timeScale is left as the game set it.
		if(Application.loadedLevelName != "MainMenu"){
			return;
		}
		
		Time.timeScale = 1;
	}
	
	/// <summary>
	/// Draws the menu each GUI pass in priority order: a full-screen loading window; the
	/// time-attack popup on its own; then, in the menu scene only, the logo, the side menus or the
	/// customize window, the profile bar and any open popups.
	/// </summary>
	void OnGUI() {
		GUI.skin = Tools.GetGUISkin();
		// While a level is loading or forceLoadingScreen is set, only the loading window is drawn
		// and all other windows are skipped.
		if(Application.isLoadingLevel || forceLoadingScreen) {		
			GUIStyle loadingStyle = GUI.skin.GetStyle("loading");
			loadingStyle.alignment = TextAnchor.MiddleCenter;
			GUILayout.Window (1000, new Rect(0,0,Screen.width,Screen.height), LoadingWindow, Localizer.Get("loading")+Tools.GetLoadingAnimatedDot(), loadingStyle);
			return;
		}
		
		GUIStyle darkBG = GUI.skin.GetStyle("darkWindow");
		
		// The time-attack popup is drawn before the scene check and returns early, so it hides all
		// other menu windows.
		if(showTimeModeGUI){
			GUILayout.Window (1, popupWindowRect, TimeModeGui, "", darkBG);
			return;
		}
		// This component survives into the game scenes, where none of the menu windows below are
		// drawn.
		if(Application.loadedLevelName != "MainMenu"){
			return;
		}
		GUIStyle iconBG = GUI.skin.GetStyle("noBGnoBorder");
	
		// Re-anchored every frame so the logo stays at the bottom-left after the screen size
		// changes.
		shinyLogoRect.y = Screen.height - shinyLogoRect.height;
		shinyLogoRect.x = 0;
		GUI.Label(shinyLogoRect, shinyLogo);
		
		if(showLeftMenuGUI){
			// Window ids let Unity tell the windows apart; the customize window reuses id 4 and
			// menuWindowRect, which is safe only because opening it hides the left menu.
			menuWindowRect = GUILayout.Window (4, menuWindowRect, MenuWindow, "",iconBG);
		}
		if(showRightMenuGUI){
			// Keeps the right menu against the right edge, with a 10-unit margin scaled to the
			// screen width.
			menuWindowRightRect.x=Screen.width-menuWindowRightRect.width-Tools.ScaleWidth(10,false);
			menuWindowRightRect = GUILayout.Window (5, menuWindowRightRect, MenuWindowRight, "",iconBG);
		}
		// Shares id 4 and menuWindowRect with the left menu; showLeftMenuGUI is false while this
		// window is open.
		if(showCustomizeGUI){
			menuWindowRect = GUILayout.Window (4, menuWindowRect, CustomizeWindow, "",iconBG);
		}
		// The profile bar is drawn in the menu scene whenever no popup or loading screen returns
		// earlier.
		profileWindowRect = GUILayout.Window (2, profileWindowRect, ProfileWindows, "",darkBG);
		
		// Each popup keeps its own window id but they share popupWindowRect, so a popup that is
		// dragged moves the rest.
		if (showFriendsGUI) {
			popupWindowRect = GUILayout.Window (10, popupWindowRect, FriendsGui, "",darkBG);
		}
		if(showHelpGUI){
			popupWindowRect = GUILayout.Window (20, popupWindowRect, HelpGui, "",darkBG);
		}
		if(showOptionsGUI){
			popupWindowRect = GUILayout.Window (40, popupWindowRect, OptionsGui, "",darkBG);
		}
		if(showCreditsGUI){
			popupWindowRect = GUILayout.Window (30, popupWindowRect, CreditsGui, "",darkBG);
		}
		

		
	}
	
	/// <summary>
	/// Scroll helpers used by Update; they only move the stored scroll offsets, which the next
	/// OnGUI pass clamps through BeginScrollView.
	/// </summary>
	void ScrollFriendsGUI(float delta){
		scrollPosition.y+=delta;
	}
	void ScrollTimeModeGUI(float delta){
		scrollTimeAttack.y+=delta;
	}
	void ScrollHelpGUI(float delta){
		scrollHelpGUI.y+=delta;
	}

	/// <summary>
	/// Draws the help popup: a header with a close button, then a scroll list of icon and text
	/// rows. The row icons are drawn as buttons that do nothing when pressed.
	/// </summary>
	void HelpGui(int windowID) {	
		GUILayout.BeginVertical();
		GUIStyle helpStyle = new GUIStyle(GUI.skin.GetStyle("helpText"));
		
		GUILayout.BeginHorizontal();
		GUILayout.Box("<color=white>"+Localizer.Get("help")+"</color>", Tools.GetGUISkin().GetStyle("noBGnoBorder"),GUILayout.MaxHeight(exitButtonSize+20));
		if (GUILayout.Button("X", Tools.GetGUISkin().GetStyle("buttonRed"),GUILayout.MaxWidth(exitButtonSize),GUILayout.MaxHeight(exitButtonSize),GUILayout.MinWidth(exitButtonSize),GUILayout.MinHeight(exitButtonSize))) {
			SoundManager.GetInstance().PlayButton();
			showHelpGUI = false;
		}
		GUILayout.EndHorizontal();
		
		// The assignment keeps the user's scroll and the offsets Update adds in one value across
		// frames.
		scrollHelpGUI = GUILayout.BeginScrollView(scrollHelpGUI);
		GUILayout.BeginVertical();
		GUILayout.BeginHorizontal();
		if(GUILayout.Button(new GUIContent(iconCustomize), Tools.GetGUISkin().GetStyle("buttonIconNoBg"))){
			
		}
		GUILayout.Box("<color=red>"+Localizer.Get("controls")+"</color>\n- "+Localizer.Get("controls_line1")+
								"\n- "+Localizer.Get("controls_line2")+
								"\n- "+Localizer.Get("controls_line3"), helpStyle);
		GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal();
		// Switches between the two running icons every 0.1 seconds: Time.time of 3.05 gives a
		// remainder of 0.05 and shows the first icon, 3.15 gives 0.15 and shows the second.
		float time = Time.time%0.2f;
		if(time<0.1f){
			if(GUILayout.Button(new GUIContent(iconRun1), Tools.GetGUISkin().GetStyle("buttonIconNoBg"))){
				
			}
		}else{
			if(GUILayout.Button(new GUIContent(iconRun2), Tools.GetGUISkin().GetStyle("buttonIconNoBg"))){
				
			}
		}
		GUILayout.Box("<color=red>"+Localizer.Get("startrun")+"</color>\n- "+Localizer.Get("startrun_line1"), helpStyle);
		GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal();
		if(GUILayout.Button(new GUIContent(iconStartClassic), Tools.GetGUISkin().GetStyle("buttonIconGreen"))){
			
		}
		GUILayout.Box("<color=orange>"+Localizer.Get("arcademode")+"</color>\n"+Localizer.Get("arcademode_line1"), helpStyle);
		GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal();
		if(GUILayout.Button(new GUIContent(iconTimeAttack), Tools.GetGUISkin().GetStyle("buttonIconGreen"))){
			
		}
		GUILayout.Box("<color=orange>"+Localizer.Get("timeattack")+"</color>\n"+Localizer.Get("timeattack_line1"), helpStyle);
		GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal();
		if(GUILayout.Button(new GUIContent(iconUnlockTrack), Tools.GetGUISkin().GetStyle("buttonIconOrange"))){
			
		}
		GUILayout.Box("<color=orange>"+Localizer.Get("unlocktracks")+"</color>\n"+Localizer.Get("unlocktracks_line1"), helpStyle);
		GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal();
		if(GUILayout.Button(new GUIContent(iconCustomize), Tools.GetGUISkin().GetStyle("buttonIconOrange"))){
			
		}
		GUILayout.Box("<color=orange>"+Localizer.Get("customize")+"</color>\n"+Localizer.Get("customize_line1"), helpStyle);
		GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal();
		if(GUILayout.Button(new GUIContent(iconLeaderboard), Tools.GetGUISkin().GetStyle("buttonIconBlue"))){
			
		}
		GUILayout.Box("<color=orange>"+Localizer.Get("leaderboard_fb_title")+"</color>\n"+Localizer.Get("leaderboard_fb_text"), helpStyle);
		GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal();
		if(GUILayout.Button(new GUIContent(iconLeaderboard), Tools.GetGUISkin().GetStyle("buttonIconRed"))){
			
		}
		GUILayout.Box("<color=orange>"+Localizer.Get("leaderboard")+"</color>\n"+Localizer.Get("leaderboard_line1"), helpStyle);
		GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal();
		if(GUILayout.Button(new GUIContent(iconAchievements), Tools.GetGUISkin().GetStyle("buttonIconRed"))){
			
		}
		GUILayout.Box("<color=orange>"+Localizer.Get("achievements")+"</color>\n"+Localizer.Get("achievements_line1"), helpStyle);
		GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal();
		if(GUILayout.Button(new GUIContent(iconNoAds), Tools.GetGUISkin().GetStyle("buttonIconOrange"))){
			
		}
		GUILayout.Box("<color=orange>"+Localizer.Get("removeads")+"</color>\n"+Localizer.Get("removeads_line1"), helpStyle);
		GUILayout.EndHorizontal();
		
		// The alignment is changed only now, so the earlier rows stay in the style's default
		// alignment and only the closing line is centred.
		helpStyle.alignment = TextAnchor.MiddleCenter;
		GUILayout.Box("<color=lime>"+Localizer.Get("thanks")+"</color>", helpStyle);
		
		GUILayout.EndVertical();
		GUILayout.EndScrollView();
		
		GUILayout.EndVertical();
	}
	
	/// <summary>
	/// Draws the options popup: credits and restore purchases, music, language and touch-steering
	/// toggles, then Facebook and, when available, Google Play sign-in buttons.
	/// </summary>
	void OptionsGui(int windowID) {
	
		// Button sizes come from design-space sizes 400 and 128 scaled to the screen on each draw.
		int buttonWidth = Tools.ScaleWidth(400, true);
		int buttonHeight = Tools.ScaleHeight(128, true);
		
		GUILayout.BeginVertical();
		
		GUIStyle helpStyle = new GUIStyle(GUI.skin.GetStyle("helpText"));
		
		GUILayout.BeginHorizontal();
		GUILayout.Box("<color=white>"+Localizer.Get("option")+"</color>", Tools.GetGUISkin().GetStyle("noBGnoBorder"),GUILayout.MaxHeight(Tools.ScaleHeight(80,false)));
		if (GUILayout.Button("X", Tools.GetGUISkin().GetStyle("buttonRed"),GUILayout.MaxWidth(exitButtonSize),GUILayout.MaxHeight(exitButtonSize),GUILayout.MinWidth(exitButtonSize),GUILayout.MinHeight(exitButtonSize))) {
			SoundManager.GetInstance().PlayButton();
			showOptionsGUI = false;
		}
		GUILayout.EndHorizontal();
		
		GUILayout.FlexibleSpace();
		
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		if (GUILayout.Button(Localizer.Get("credits"), GUILayout.MaxWidth(buttonWidth),GUILayout.MaxHeight(buttonHeight))) {
			SoundManager.GetInstance().PlayButton();
			showCreditsGUI = true;
		}
		GUILayout.FlexibleSpace();
		if (GUILayout.Button(Localizer.Get("restore_purchase"), GUILayout.MaxWidth(buttonWidth),GUILayout.MaxHeight(buttonHeight))) {
			SoundManager.GetInstance().PlayButton();
			StoreManager.GetInstance().RestorePurchase();
		}
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		
		GUILayout.FlexibleSpace();
		
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		// Each toggle shows the icon for the state a click will turn on: while music is muted, the
		// music-on icon is shown.
		if (SoundManager.GetInstance().IsMusicMuted()) {
			if ( GUILayout.Button(iconMusicOn, Tools.GetGUISkin().GetStyle("buttonIconOrange"))) {
				SoundManager.GetInstance().PlayButton();
				SoundManager.GetInstance().MusicSwitchOnOff();
			}
		}else{
			if ( GUILayout.Button(iconMusicOff, Tools.GetGUISkin().GetStyle("buttonIconOrange"))) {
				SoundManager.GetInstance().PlayButton();
				SoundManager.GetInstance().MusicSwitchOnOff();
			}
		}
		GUILayout.FlexibleSpace();
		
		if (GUILayout.Button(Localizer.m_NativeLanguageName, GUILayout.MaxWidth(buttonWidth),GUILayout.MaxHeight(buttonHeight))) {
			SoundManager.GetInstance().PlayButton();
			Localizer.SelectNextLanguage();
		}
		GUILayout.FlexibleSpace();
		
		// 0 means touch steering is off, so the touch-on icon is offered; a click writes the
		// opposite value.
		if(PlayerPrefs.GetInt("touchSteering")==0){
			if ( GUILayout.Button(iconTouchOn, Tools.GetGUISkin().GetStyle("buttonIconOrange"))) {
				SoundManager.GetInstance().PlayButton();
				PlayerPrefs.SetInt("touchSteering",1);
			}
		}else{
			if ( GUILayout.Button(iconTouchOff, Tools.GetGUISkin().GetStyle("buttonIconOrange"))) {
				SoundManager.GetInstance().PlayButton();
				PlayerPrefs.SetInt("touchSteering",0);
			}
		}
		
		
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		
		GUILayout.FlexibleSpace();
		
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		
		// Facebook login and logout both go through Soomla Profile, whose login result reaches
		// OnLoggedIn.
		if (!FB.IsLoggedIn) {
			if (GUILayout.Button(new GUIContent(Localizer.Get("signin"),fbIcon), Tools.GetGUISkin().GetStyle("buttonFB"), GUILayout.MaxWidth(buttonWidth),GUILayout.MaxHeight(buttonHeight))) {
				SoundManager.GetInstance().PlayButton();
				SoomlaProfile.Login(Provider.FACEBOOK);
			}
		} else {
			if (GUILayout.Button(new GUIContent(Localizer.Get("signout"),fbIcon), Tools.GetGUISkin().GetStyle("buttonFB"), GUILayout.MaxWidth(buttonWidth),GUILayout.MaxHeight(buttonHeight))) {
				SoundManager.GetInstance().PlayButton();
				SoomlaProfile.Logout(Provider.FACEBOOK);
			}
		}
	
		// Google Play
		if(GPGManager.isAvailable){
		GUILayout.FlexibleSpace();
		
		
		// This row is drawn only when GPGManager.isAvailable; the Google Play button signs in with
		// no follow-up screen, unlike the menu buttons that pass a target.
		if (!GPGManager.GetInstance().IsLoggedIn()) {
			if (GUILayout.Button(new GUIContent(Localizer.Get("signin"),googleIcon), Tools.GetGUISkin().GetStyle("buttonGPlus"),GUILayout.MaxWidth(buttonWidth),GUILayout.MaxHeight(buttonHeight))) {
				SoundManager.GetInstance().PlayButton();
				GPGManager.GetInstance().Authenticate(GPGManager.AuthenticateTarget.NOTARGET);
			}
		} else {
			if (GUILayout.Button(new GUIContent(Localizer.Get("signout"),googleIcon), Tools.GetGUISkin().GetStyle("buttonGPlus"), GUILayout.MaxWidth(buttonWidth),GUILayout.MaxHeight(buttonHeight))) {
				SoundManager.GetInstance().PlayButton();
				GPGManager.GetInstance().Logout();
			}
		}
		}
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		
		GUILayout.FlexibleSpace();
		
		GUILayout.EndVertical();
	}

	/// <summary>
	/// Per-track rows for the time-attack popup keyed by track id; null until RefreshTimeModeGUI
	/// first runs.
	/// </summary>
	Dictionary<string, TimeModeGUICacheData> TimeModeCacheData;

	/// <summary>
	/// Rebuilds the time-attack cache from PlayerPrefs best times, localized track text and LevelUp
	/// gate state, so TimeModeGui does not query them on every frame; it must run before
	/// showTimeModeGUI is set.
	/// </summary>
	public void RefreshTimeModeGUI(){
		if(TimeModeCacheData==null){
			TimeModeCacheData = new Dictionary<string,TimeModeGUICacheData>();
		}else{
			TimeModeCacheData.Clear();
		}
		// One row per track row in TrackManager.tracks, in the same order as the time world's
		// inner levels.
		for (int i=0; i < TrackManager.tracks.Length/TrackManager.elements; i++) {
			string timeText = "<color=yellow>-:-:-</color>";
			Level level = SoomlaLevelUp.GetLevel(TrackManager.tracks[i,0]);
			// Tracks with no saved time keep the placeholder text; saved times are formatted by
			// Tools.GetTrackTimeFormat.
			if(PlayerPrefs.HasKey(TrackManager.tracks[i,0])){
				timeText = "<color=yellow>"+Tools.GetTrackTimeFormat(PlayerPrefs.GetFloat(TrackManager.tracks[i,0]))+"</color>";
			}
			
			string label = "<color=lime>"+Localizer.Get(TrackManager.tracks[i,1])+"</color>\n"+Localizer.Get(TrackManager.tracks[i,3]);
			bool isOpen=false;
			// Uses inner world index i, which matches track row i because InitSoomlaLevelUp adds
			// the levels in row order.
			if(SoomlaLevelUp.GetWorld(TIME_WORLD_ID).GetInnerWorldAt(i).CanStart()){
				isOpen=true;
			}else{
				if(SoomlaLevelUp.GetWorld(TIME_WORLD_ID).GetInnerWorldAt(i).Gate.CanOpen()){
					isOpen=true;
				}else{
					isOpen=false;
				}
			}
			
			// Add throws on a duplicate key, so each track id in column 0 must be unique.
			TimeModeGUICacheData tmcd=new TimeModeGUICacheData();
			tmcd.id=TrackManager.tracks[i,0];
			tmcd.time=timeText;
			tmcd.trackInfo=label;
			tmcd.isOpen=isOpen;
			TimeModeCacheData.Add(TrackManager.tracks[i,0],tmcd);
			
		}
	}
	
	/// <summary>
	/// Draws the time-attack popup: leaderboard and unlock-all buttons, a title and a close button,
	/// then a row per track from the cache with a start button for open tracks and a buy button for
	/// locked ones.
	/// </summary>
	void TimeModeGui(int windowID) {
		GUILayout.BeginVertical();
		GUILayout.BeginHorizontal();
		if ( GUILayout.Button(new GUIContent(iconLeaderboard), Tools.GetGUISkin().GetStyle("buttonIconRed"))) {
			SoundManager.GetInstance().PlayButton();
			if (GPGManager.GetInstance().IsLoggedIn()) {
				GPGManager.GetInstance().ShowLeaderboard();
			}else{
				GPGManager.GetInstance().Authenticate(GPGManager.AuthenticateTarget.LEADERBOARDS);
			}
			
		}
		// allTracksUnlocked is set when the popup is opened from MenuWindow; once true, the
		// unlock-all purchase button is hidden.
		if(!allTracksUnlocked){
			if ( GUILayout.Button(new GUIContent(iconUnlockTrack), Tools.GetGUISkin().GetStyle("buttonIconOrange"))) {
				SoundManager.GetInstance().PlayButton();
				StoreManager.GetInstance().PurchaseItem(StoreAssets.UNLOCK_ALL_TRACKS_ID);
			}
		}
		
		GUIStyle helpStyle = new GUIStyle(GUI.skin.GetStyle("helpText"));
		helpStyle.alignment = TextAnchor.MiddleCenter;
		GUILayout.Box("<color=white>"+Localizer.Get("timeattack")+"</color>", Tools.GetGUISkin().GetStyle("noBGnoBorder"));
		if (GUILayout.Button("X", Tools.GetGUISkin().GetStyle("buttonRed"),GUILayout.MaxWidth(exitButtonSize),GUILayout.MaxHeight(exitButtonSize),GUILayout.MinWidth(exitButtonSize),GUILayout.MinHeight(exitButtonSize))) {
			SoundManager.GetInstance().PlayButton();
			showTimeModeGUI = false;
		}
		GUIStyle timeAttackStyle = GUI.skin.GetStyle("timeAttackBox");
		GUIStyle timeAttackStyleTime = GUI.skin.GetStyle("timeAttackBoxTime");
		
		GUILayout.EndHorizontal();
		scrollTimeAttack = GUILayout.BeginScrollView(scrollTimeAttack);
		GUILayout.BeginVertical();
		// A missing cache entry ends the loop, so with no refreshed cache no track rows are drawn.
		for (int i=0; i < TrackManager.tracks.Length/TrackManager.elements; i++) {
			GUILayout.BeginHorizontal();
			TimeModeGUICacheData value;
			// The empty branch means a hit only fills value, which the rows below use.
			if(TimeModeCacheData.TryGetValue(TrackManager.tracks[i,0],out value)){
				
			}else{
				break;
			}
			
			GUILayout.Box(value.trackInfo, timeAttackStyle);
			GUILayout.Box(value.time, timeAttackStyleTime, GUILayout.MinWidth(scoreWidth), GUILayout.MaxWidth(scoreWidth));
			// isOpen was worked out when the cache was built, so a gate opened later shows only
			// after the next RefreshTimeModeGUI.
			if(value.isOpen){ // OPEN
				if ( GUILayout.Button(new GUIContent(iconStarttimeAttack), GUI.skin.GetStyle("buttonIconGreen"))) {
					SoundManager.GetInstance().PlayButton();
					showTimeModeGUI = false;
					// The popup is closed first, then the scene named by the track id is loaded
					// through Tools.LoadGameLevel as a coroutine on this object.
					StartCoroutine(Tools.LoadGameLevel(TrackManager.tracks[i,0]));
				}
			}else{
				if ( GUILayout.Button(new GUIContent(iconTrackLock), GUI.skin.GetStyle("buttonIconRed"))) { // LOCK
					SoundManager.GetInstance().PlayButton();
					// Column 4 of the track row is the store item bought to open this one track.
					StoreManager.GetInstance().PurchaseItem(TrackManager.tracks[i,4]);
				}
			}
			GUILayout.EndHorizontal();
		}
		GUILayout.EndVertical();
		GUILayout.EndScrollView();
		GUILayout.EndVertical();
	}
	
	/// <summary>
	/// Draws the Facebook friends leaderboard from the sorted scores list: an invite button once
	/// loading is done, a loading label until then, and one row per entry with rank, avatar if
	/// cached, first name and score.
	/// </summary>
	void FriendsGui(int windowID) {
 
		int rowGUILength = 130;
		int friendsGUILength = 0;
		if (scores != null) {
			// Each row takes 130 units, with one extra row for the header: 5 entries give 650 +
			// 130 = 780.
			friendsGUILength = (rowGUILength*scores.Count);
		}
		// The extra row covers the header; friendGUILength is written here but not read elsewhere
		// in this class.
		friendGUILength = friendsGUILength+rowGUILength;
		
		GUIStyle iconBG = GUI.skin.GetStyle("noBGnoBorder");
		
		GUILayout.BeginVertical();
		
		GUILayout.BeginHorizontal();
		// The invite button needs loading to be DONE, that is, the name and the picture have both
		// arrived.
		if (loadingState == LoadingState.DONE) {
			if (GUILayout.Button(new GUIContent(Localizer.Get("invite"), fbIcon), Tools.GetGUISkin().GetStyle("buttonFB"),GUILayout.MaxWidth(Tools.ScaleWidth(300, false)),GUILayout.MaxHeight(exitButtonSize))) {
				SoundManager.GetInstance().PlayButton();
				FacebookHelper.inviteFriends();
			}
		}
		GUILayout.Box("<color=white>"+Localizer.Get("friendscore")+"</color>", iconBG);
		if (GUILayout.Button("X", Tools.GetGUISkin().GetStyle("buttonRed"),GUILayout.MaxWidth(exitButtonSize),GUILayout.MaxHeight(exitButtonSize),GUILayout.MinWidth(exitButtonSize),GUILayout.MinHeight(exitButtonSize))) {
			SoundManager.GetInstance().PlayButton();
			showFriendsGUI = false;
		}
		GUILayout.EndHorizontal();
		
		// While loading, the list is replaced by a centred label and the method returns early,
		// closing the vertical group first so the layout groups stay balanced.
		if (loadingState == LoadingState.WAITING_FOR_INIT || loadingState == LoadingState.WAITING_FOR_INITIAL_PLAYER_DATA) {
			GUILayout.FlexibleSpace();
			GUILayout.BeginHorizontal();
			GUILayout.Label(Localizer.Get("friendsloading"));
			GUILayout.EndHorizontal();
			GUILayout.FlexibleSpace();
			GUILayout.EndVertical();
			return;
		}
		
		GUILayout.Box("",iconBG, GUILayout.MinHeight(Tools.ScaleHeight(10,false)));
		scrollPosition = GUILayout.BeginScrollView(scrollPosition);
		if (scores != null) {
			int scoreIndex = 0;
			
			float iconSize = Tools.ScaleHeight(115,false);
			float nameSize = Tools.ScaleWidth(300,false);
			foreach (object score in scores) {
				GUILayout.BeginHorizontal();
				var entry = (Dictionary<string,object>) score;
				var user = (Dictionary<string,object>) entry["user"];
				// Reads "name" from the user dictionary and keeps only the part before the first
				// space.
				string name = ((string)user["name"]).Split(' ')[0];
				string scoreString = entry["score"].ToString();
				Rect drawRect = Tools.ResizeGUI(new Rect(0,rowGUILength*(scoreIndex),850,128), false,false,true);
				
				GUILayout.Box("<color=red>"+(scoreIndex+1)+"</color>", Tools.GetGUISkin().GetStyle("fbScoreBox"),GUILayout.MinWidth(iconSize),GUILayout.MinHeight(iconSize),GUILayout.MaxWidth(iconSize),GUILayout.MaxHeight(iconSize));
				Texture favatar;
				// Rows whose avatar has not arrived yet are drawn without the picture box, which
				// shifts the name and score left.
				if(friendImages.TryGetValue((string)user["id"],out favatar)){
					Rect iconRect = Tools.ResizeGUI(new Rect(118,7+rowGUILength*(scoreIndex),115,115), false,false,true);
					iconRect.width=iconSize;
					iconRect.height=iconSize;
					GUILayout.Box(favatar, Tools.GetGUISkin().GetStyle("fbScoreBox"),GUILayout.MinWidth(iconSize),GUILayout.MaxWidth(iconSize),GUILayout.MaxHeight(iconSize),GUILayout.MinHeight(iconSize));
				}
				GUILayout.Box("<color=lime>"+name+"</color>", Tools.GetGUISkin().GetStyle("fbScoreBox"), GUILayout.MinWidth(nameSize),GUILayout.MinHeight(iconSize),GUILayout.MaxHeight(iconSize));
				GUILayout.Box("<color=yellow>"+scoreString+"</color>", Tools.GetGUISkin().GetStyle("fbScoreBox"), GUILayout.MinWidth(nameSize), GUILayout.MaxWidth(nameSize),GUILayout.MinHeight(iconSize), GUILayout.MaxHeight(iconSize));
				scoreIndex++;
				GUILayout.EndHorizontal();
			}
		}
		
		GUILayout.EndScrollView();
		GUILayout.EndVertical();
	}
	
	void LoadingWindow(int windowID) {
		GUILayout.Label("");
	}

	/// <summary>
	/// Draws the profile bar: the player's Facebook picture or a default image, the name or a
	/// localized fallback label, and the endless-mode record from LevelUp.
	/// </summary>
	void ProfileWindows(int windowID) {

		GUILayout.BeginHorizontal();
		if (haveUserPicture && FB.IsLoggedIn) {
			// The texture is drawn at the window's origin with GUI.DrawTexture, and the empty box
			// after it reserves the same space in the layout so the text column starts to its
			// right.
			GUI.DrawTexture(new Rect(0,0,profileIconSize,profileIconSize), UserTexture);
			GUILayout.Box(new GUIContent(""), "textureProfileFB", GUILayout.MinHeight(profileIconSize),GUILayout.MinWidth(profileIconSize));
		} else {
			GUI.DrawTexture(new Rect(0,0,profileIconSize,profileIconSize), fbDefaultProfile);
			GUILayout.Box(new GUIContent(""), "textureProfileFB", GUILayout.MinHeight(profileIconSize),GUILayout.MinWidth(profileIconSize));
		}
		GUILayout.BeginVertical();
		
			GUILayout.FlexibleSpace();
			GUIStyle usernameStyle = new GUIStyle(Tools.GetGUISkin().label);
			usernameStyle.wordWrap = false;
			// username stays null until a Facebook profile or Google Play name has been received.
			if (username != null) {
				GUILayout.Label(username,usernameStyle);
			} else {
				GUILayout.Label(Localizer.Get("score"),usernameStyle);
			}

			GUILayout.FlexibleSpace();
			
			// The endless level is looked up under the arcade world; the as cast gives null rather
			// than throwing if the entry is not a Level.
			Level endlessLevel = SoomlaLevelUp.GetWorld(ARCADE_WORLD_ID).InnerWorldsMap[ARCADE_ENDLESS_LEVEL_ID] as Level;
			if (endlessLevel != null) {

				GUIStyle scoreStyle = new GUIStyle(Tools.GetGUISkin().GetStyle("label"));
				scoreStyle.normal.textColor = Color.red;
				scoreStyle.wordWrap = false;
			
				// Shows the score's record, or "0" when there is no score or the record is not
				// above 0.
				if ((endlessLevel.GetSingleScore() != null)) {
					if (endlessLevel.GetSingleScore().Record > 0) {
						GUILayout.Label(endlessLevel.GetSingleScore().Record.ToString(),scoreStyle);
					} else {
						GUILayout.Label("0",scoreStyle);
					}
				}
				else{
					GUILayout.Label("0",scoreStyle);
				}
			}

			GUILayout.FlexibleSpace();

		GUILayout.EndVertical();
		GUILayout.EndHorizontal();
	}
	
	/// <summary>
	/// Draws the credits popup: a header with a close button and one scrollable centred text block
	/// whose font size is scaled to the screen height.
	/// </summary>
	void CreditsGui(int windowID) {
 
		GUILayout.BeginVertical();
		GUILayout.BeginHorizontal();
		GUILayout.Box("<color=white>"+Localizer.Get("credits")+"</color>", Tools.GetGUISkin().GetStyle("noBGnoBorder"),GUILayout.MaxHeight(Tools.ScaleHeight(80,false)));
		if (GUILayout.Button("X", Tools.GetGUISkin().GetStyle("buttonRed"),GUILayout.MaxWidth(exitButtonSize),GUILayout.MaxHeight(exitButtonSize),GUILayout.MinWidth(exitButtonSize),GUILayout.MinHeight(exitButtonSize))) {
			SoundManager.GetInstance().PlayButton();
			showCreditsGUI = false;
		}
		GUILayout.EndHorizontal();
		
		GUILayout.Box("",GUI.skin.GetStyle("noBGnoBorder"), GUILayout.MinHeight(Tools.ScaleHeight(10,false)));
		// Uses the same scrollPosition as the friends list, which Update also changes while either
		// popup is shown.
		scrollPosition = GUILayout.BeginScrollView(scrollPosition);
		GUIStyle myStyle = new GUIStyle(GUI.skin.GetStyle("noBGnoBorder"));
		myStyle.alignment = TextAnchor.MiddleCenter;
		myStyle.stretchHeight = true;
		myStyle.fontSize = Tools.ScaleHeight(40,false);
		GUILayout.Box("<color=lime>A game by Zenlara</color>\n"+
						"<color=yellow>www.studio.example</color>\n"+
						"\n<color=orange>Developer</color> - <color=red>Alex Martin</color>"+
						"\n<color=orange>2D/3D Artist</color> - <color=red>Sam Durand</color>"+
						"\n<color=orange>Musics</color> - <color=red>Sound Artist</color> <color=yellow>www.music.example</color>"+
						"\n\n\n<color=lime>Zenlara Team</color>"+
						"\n<color=orange>CEO</color> - <color=red>Chris Moreau</color>"+
						"\n<color=orange>Project MGR/Developer</color> - <color=red>Pat Leroy</color>"+
						"\n<color=orange>Developer</color> - <color=red>Jo Bernard</color>"+						
						"\n\n\n<color=lime>Powered by</color>"+
						"\n<color=orange>Engine</color> - <color=red>Unity</color> <color=yellow>www.unity3d.com</color>"+
						"\n<color=orange>Store</color> - <color=red>SOOMLA</color> <color=yellow>www.soom.la</color>\n"
						, myStyle);
						
		GUILayout.EndScrollView();
		
		GUILayout.EndVertical();
	}
	
	/// <summary>
	/// Draws the skin picker: previous and next buttons preview skins on the Character without
	/// saving them; back restores the saved skin, confirm saves the previewed one, and a locked
	/// skin offers a purchase instead.
	/// </summary>
	void CustomizeWindow(int windowID){
		GUILayout.BeginVertical();
		
		GUILayout.Box("<color=yellow>"+CharacterManager.GetSkinName(skinDisplayed)+"</color>", Tools.GetGUISkin().GetStyle("darkWindow"));
		GUILayout.BeginHorizontal();
		if (GUILayout.Button(new GUIContent(iconPrevious), Tools.GetGUISkin().GetStyle("buttonIconOrange"))) {
			SoundManager.GetInstance().PlayButton();
			// The Character is found by tag again on each click rather than using the cached
			// field, and the lock state is read for the newly shown skin.
			skinDisplayed = CharacterManager.GetPreviousSkinId(skinDisplayed);
			Character = GameObject.FindGameObjectWithTag("Character");
			Character.GetComponentInChildren<SkinnedMeshRenderer>().material.mainTexture = CharacterManager.GetSkinTexture(skinDisplayed);
			characterUnlock=CharacterManager.IsUnlock(skinDisplayed);
		}
		if (GUILayout.Button(new GUIContent(iconNext), Tools.GetGUISkin().GetStyle("buttonIconOrange"))) {
			SoundManager.GetInstance().PlayButton();
			skinDisplayed = CharacterManager.GetNextSkinId(skinDisplayed);
			Character = GameObject.FindGameObjectWithTag("Character");
			Character.GetComponentInChildren<SkinnedMeshRenderer>().material.mainTexture = CharacterManager.GetSkinTexture(skinDisplayed);
			characterUnlock=CharacterManager.IsUnlock(skinDisplayed);
		}
		GUILayout.EndHorizontal();
		GUILayout.BeginHorizontal();
		// Back restores the saved skin on the model and in skinDisplayed before showing the side
		// menus again.
		if (GUILayout.Button(new GUIContent(iconBack), Tools.GetGUISkin().GetStyle("buttonIconOrange"))) {
			SoundManager.GetInstance().PlayButton();
			//revert original selected skin
			Character = GameObject.FindGameObjectWithTag("Character");
			Character.GetComponentInChildren<SkinnedMeshRenderer>().material.mainTexture=CharacterManager.GetSelectedSkinTexture();
			skinDisplayed = CharacterManager.selectedSkinId;

			showCustomizeGUI=false;
			showLeftMenuGUI=true;
			showRightMenuGUI=true;
		}
		// Only an unlocked skin can be saved with SelectSkin; otherwise the same spot holds a
		// purchase button.
		if(characterUnlock){
			
			if (GUILayout.Button(new GUIContent(iconValid), Tools.GetGUISkin().GetStyle("buttonIconGreen"))){
				SoundManager.GetInstance().PlayButton();
				CharacterManager.SelectSkin(skinDisplayed);
				showCustomizeGUI=false;
				showLeftMenuGUI=true;
				showRightMenuGUI=true;
			}
		}else{
			
			if (GUILayout.Button(new GUIContent(iconTrackLock), Tools.GetGUISkin().GetStyle("buttonIconGreen"))) {
				SoundManager.GetInstance().PlayButton();
				// After a purchase, the lock state changes here only when refreshCharacterLock is
				// set or the skin is shown again.
				StoreManager.GetInstance().PurchaseItem(CharacterManager.GetStoreId(skinDisplayed));
			}
			
		}
		GUILayout.EndHorizontal();
		GUILayout.EndVertical();
	}
	
	/// <summary>
	/// Draws the left menu: start endless mode, open time attack, help, customize, and a more-games
	/// link.
	/// </summary>
	void MenuWindow(int windowID) {
		var classicLabelAndIcon = new GUIContent(iconStartClassic);
		
		GUIStyle buttonStyle = new GUIStyle(Tools.GetGUISkin().GetStyle("buttonIconGreen")); 
		
		GUILayout.FlexibleSpace();
		
		GUILayout.BeginVertical();
		GUILayout.BeginHorizontal();
		if(GUILayout.Button(classicLabelAndIcon, buttonStyle)){
			SoundManager.GetInstance().PlayButton();
			// Starts endless mode by loading the scene named "Game".
			StartCoroutine(Tools.LoadGameLevel("Game"));
			
		}
		//Track mode
		if ( GUILayout.Button(new GUIContent(iconTimeAttack), buttonStyle)) {
			SoundManager.GetInstance().PlayButton();
			// If the unlock-all item shows as purchased but the tracks are not yet unlocked, they
			// are unlocked now before the cache is built.
			allTracksUnlocked = TrackManager.IsAllTracksUnlocked();
			if(!allTracksUnlocked && StoreManager.GetInstance().IsItemPurchased(StoreAssets.UNLOCK_ALL_TRACKS_ID))
			{
				TrackManager.UnlockAllTracks();
				allTracksUnlocked = true;
			}
			// The cache must be rebuilt before the popup is shown, since TimeModeGui draws rows
			// only from it.
			RefreshTimeModeGUI();
			showTimeModeGUI = true;
		}
		GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal();
		if(GUILayout.Button(new GUIContent(iconHelp), Tools.GetGUISkin().GetStyle("buttonIconOrange"))){
			SoundManager.GetInstance().PlayButton();
			showHelpGUI = true;
		}
		// Hides both side menus while the customize window uses the left menu's window id and
		// rect, and reads the lock state for the current skin.
		if(GUILayout.Button(new GUIContent(iconCustomize), Tools.GetGUISkin().GetStyle("buttonIconOrange"))){
			SoundManager.GetInstance().PlayButton();
			showCustomizeGUI=true;
			showLeftMenuGUI=false;
			showRightMenuGUI=false;
			characterUnlock = CharacterManager.IsUnlock(skinDisplayed);
		}
		GUILayout.EndHorizontal();

		if (GUILayout.Button(new GUIContent(Localizer.Get("moregames")))) {
			SoundManager.GetInstance().PlayButton();
			Application.OpenURL("http://gameserver.example/index/get-more-games/appid/com.zenlara.lugecrush");
		}
		
		GUILayout.FlexibleSpace();
		GUILayout.EndVertical();
		
	}
	
	/// <summary>
	/// Draws the right menu: Google Play achievements and leaderboard, the Facebook friends
	/// leaderboard, the remove-ads purchase and options.
	/// </summary>
	void MenuWindowRight(int windowID) {
		
		GUIStyle buttonStyle = new GUIStyle(Tools.GetGUISkin().GetStyle("buttonPlay")); 		
		buttonStyle.fixedHeight = Tools.ScaleHeight(120,false);
		
		GUILayout.BeginVertical();
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		
		if (GUILayout.Button(new GUIContent(iconAchievements), Tools.GetGUISkin().GetStyle("buttonIconRed"))) {
			SoundManager.GetInstance().PlayButton();	
			// When signed out of Google Play, the target makes the requested screen open after
			// sign-in completes.
			if (GPGManager.GetInstance().IsLoggedIn()) {
				GPGManager.GetInstance().ShowAchievements();
			}else{
				GPGManager.GetInstance().Authenticate(GPGManager.AuthenticateTarget.ACHIEVEMENTS);
			}
		}
		if (GUILayout.Button(new GUIContent(iconLeaderboard), Tools.GetGUISkin().GetStyle("buttonIconRed"))) {
			SoundManager.GetInstance().PlayButton();
			if (GPGManager.GetInstance().IsLoggedIn()) {
				GPGManager.GetInstance().ShowLeaderboard();
			}else{
				GPGManager.GetInstance().Authenticate(GPGManager.AuthenticateTarget.LEADERBOARDS);
			}
		}
		GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		// The friends leaderboard opens only for a logged-in Facebook user; otherwise the same
		// button starts a Facebook login through Soomla.
		if (FB.IsLoggedIn) {
			if (GUILayout.Button(new GUIContent(iconLeaderboard), Tools.GetGUISkin().GetStyle("buttonIconBlue"))) {
				SoundManager.GetInstance().PlayButton();
				showFriendsGUI = true;
			}
		} else {
			if (GUILayout.Button(new GUIContent(iconLeaderboard), Tools.GetGUISkin().GetStyle("buttonIconBlue"))) {
				SoundManager.GetInstance().PlayButton();
				SoomlaProfile.Login(Provider.FACEBOOK);
			}
		}
		GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		// The remove-ads button stays visible until the static noads flag is set.
		if (!noads) {
			if ( GUILayout.Button(new GUIContent(iconNoAds), Tools.GetGUISkin().GetStyle("buttonIconOrange"))) {
				SoundManager.GetInstance().PlayButton();
				StoreManager.GetInstance().PurchaseItem(StoreAssets.NO_ADS_ID);
			}
		}
		if ( GUILayout.Button(new GUIContent(iconOptions), Tools.GetGUISkin().GetStyle("buttonIconOrange"))) {
			SoundManager.GetInstance().PlayButton();
			showOptionsGUI = true;
		}
		GUILayout.EndHorizontal();
		
		GUILayout.EndVertical();
		
	}
	
	/// <summary>
	/// Static, so it covers every MainMenu instance; when true, MenuWindowRight hides the
	/// remove-ads purchase button.
	/// </summary>
	public static bool noads = false;
}
