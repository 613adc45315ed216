/*
 * Turns one finished game's result into achievement IDs and unlocks them through GPGManager,
 * prompting the player to connect when not logged in. CheckAchievements clears the pending list,
 * adds IDs by score key, score, max speed and TrackManager's all-tracks state, then calls
 * ApplyAchievements if any were added. When logged out, ApplyAchievements sets guiState to
 * WAITING_ANSWER, so OnGUI draws a connect window and Update retries the unlock after login. Awake
 * keeps one instance alive across scene loads, and Start must run before CheckAchievements, since
 * Start creates the pending list.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementsManager : MonoBehaviour {

	//IDs for Android
	public static string[] achievementArcade500Points = {"CgkIiYWGttgVEAIQAg","971276625672"};
	public static string[] achievementArcade1000Points = {"CgkIiYWGttgVEAIQAw","971276625672"};
	public static string[] achievementArcade2000Points = {"CgkIiYWGttgVEAIQBA","971276625672"};
	public static string[] achievementArcade5000Points = {"CgkIiYWGttgVEAIQBQ","971276625672"};
	public static string[] achievementArcade10000Points = {"CgkIiYWGttgVEAIQBg","971276625672"};
	public static string[] achievementArcade25000Points = {"CgkIiYWGttgVEAIQEQ","971276625672"};
	public static string[] achievementArcade50000Points = {"CgkIiYWGttgVEAIQEg","971276625672"};

	public static string[] achievementAllTracksUnlocked = {"CgkIiYWGttgVEAIQEw","971332761896"}; 

	public static string[] achievementTrack2Unlocked = {"CgkIiYWGttgVEAIQFA","971363288007"};
	public static string[] achievementTrack4Unlocked = {"CgkIiYWGttgVEAIQFg","971363288007"};
	public static string[] achievementTrack5Unlocked = {"CgkIiYWGttgVEAIQFw","971363288007"};
	public static string[] achievementTrack6Unlocked = {"CgkIiYWGttgVEAIQGA","971363288007"};
	public static string[] achievementTrack3Unlocked = {"CgkIiYWGttgVEAIQFQ","971363288007"};
	public static string[] achievementTrack7Unlocked = {"CgkIiYWGttgVEAIQGQ","971295963979"};
	public static string[] achievementTrack8Unlocked = {"CgkIiYWGttgVEAIQGg","971295963979"};
	public static string[] achievementTrack9Unlocked = {"CgkIiYWGttgVEAIQGw","971295963979"};
	public static string[] achievementSochiTrackUnlocked = {"CgkIiYWGttgVEAIQHA","971295963979"};

	public static string[] achievementMaxSpeed150Kmh = {"CgkIiYWGttgVEAIQHg","974620954313"};
	public static string[] achievementMaxSpeed200Kmh = {"CgkIiYWGttgVEAIQHw","974620954313"};


	/// <summary>
	/// A scorekey of "highscore" selects the points achievements and "Track1" to "Track9" select
	/// the track unlocks; score is checked against strict thresholds and maxspeed against 150 and
	/// 200, while avgspeed is not read here.
	/// </summary>
	public class GameResult{
		public string scorekey;
		public int maxspeed;
		public int avgspeed;
		public int score;
	}

	/// <summary>
	/// Set by the first Awake; duplicates destroy their GameObject, so GetInstance returns the
	/// survivor, or null before any Awake has run.
	/// </summary>
	private static AchievementsManager instance;

	void Start () {
		achievementsUnlocked = new List<string>();

	}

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

	void Update () {

		// Polled each frame while the prompt is up: once login succeeds, the pending IDs are
		// unlocked and the prompt closes.
		if(guiState == GUIState.WAITING_ANSWER ) {
			if(GPGManager.GetInstance().IsLoggedIn() ) {
				ApplyAchievements();
				guiState = GUIState.IDLE;
			} 
		}

	}

	public void UnlockAchievement(string _Id){

		GPGManager.GetInstance().UnlockAchievement(_Id);

	}

	public void ReSubmitAchievements(){
		
	}

	//Unlock or Post achievements
	public void ApplyAchievements(){

		Debug.Log("Achievements Apply");

		if(GPGManager.GetInstance().IsLoggedIn() ) {

			achievementsUnlocked.ForEach( (string _id) => {
				
				UnlockAchievement(_id);
			});
		}else{
			Debug.Log("Achievements Not Logged In");

			// alreadyAskForConnection is only ever set to true, so the prompt appears at most once
			// per instance; later logged-out calls leave the IDs pending until the next
			// CheckAchievements clears them.
			if(!alreadyAskForConnection){ 
				guiState = GUIState.WAITING_ANSWER;
				alreadyAskForConnection = true;
			}
		}
		
	}

	/// <summary>
	/// Example: scorekey "highscore" with score 6000 adds the 500, 1000, 2000 and 5000 IDs, because
	/// each is a separate strict comparison, so a score of exactly 500 adds none.
	/// </summary>
	public void CheckAchievements(GameResult _gameResult){

		Debug.Log("Achievements Check");

		achievementsUnlocked.Clear();

		if(_gameResult.scorekey != "highscore")
		{
			// A positive score on track N adds the unlock for track N+1, Track9 adds the Sochi
			// one, and any other key adds nothing.
			if(_gameResult.score > 0){
			
				if(_gameResult.scorekey == "Track1"){
					AddAchievement(achievementTrack2Unlocked);
				}
				if(_gameResult.scorekey == "Track2"){
					AddAchievement(achievementTrack3Unlocked);
				}
				if(_gameResult.scorekey == "Track3"){
					AddAchievement(achievementTrack4Unlocked);
				}
				if(_gameResult.scorekey == "Track4"){
					AddAchievement(achievementTrack5Unlocked);
				}
				if(_gameResult.scorekey == "Track5"){
					AddAchievement(achievementTrack6Unlocked);
				}
				if(_gameResult.scorekey == "Track6"){
					AddAchievement(achievementTrack7Unlocked);
				}
				if(_gameResult.scorekey == "Track7"){
					AddAchievement(achievementTrack8Unlocked);
				}
				if(_gameResult.scorekey == "Track8"){
					AddAchievement(achievementTrack9Unlocked);
				}
				if(_gameResult.scorekey == "Track9"){
					AddAchievement(achievementSochiTrackUnlocked);
				}

			}

		}else{


			if(_gameResult.score > 500){
				AddAchievement(achievementArcade500Points);
			}

			if(_gameResult.score > 1000){
				AddAchievement(achievementArcade1000Points);
			}

			if(_gameResult.score > 2000){
				AddAchievement(achievementArcade2000Points);
			}

			if(_gameResult.score > 5000){
				AddAchievement(achievementArcade5000Points);
			}

			if(_gameResult.score > 10000){
				AddAchievement(achievementArcade10000Points);
			}

			if(_gameResult.score > 25000){
				AddAchievement(achievementArcade25000Points);
			}

			if(_gameResult.score > 50000){
				AddAchievement(achievementArcade50000Points);
			}

		}



		// These are checked after either branch, so they can be re-added every game; maxspeed 210
		// adds both speed IDs, while exactly 200 adds only the 150 one.
		if (TrackManager.IsAllTracksUnlocked()) {
			AddAchievement(achievementAllTracksUnlocked);
		}

		if(_gameResult.maxspeed > 150){
			AddAchievement(achievementMaxSpeed150Kmh);
		}
		if(_gameResult.maxspeed > 200){
			AddAchievement(achievementMaxSpeed200Kmh);
		}

		// Skipping an empty list keeps the connect prompt from appearing when nothing was earned.
		if(achievementsUnlocked.Count > 0){
			ApplyAchievements();
		}

	}

	public void AddAchievement(string[] _id){
		Debug.Log("Add Achievements " + _id.ToString());
		achievementsUnlocked.Add(_id[0]);
	}

	public static AchievementsManager GetInstance(){
		return instance;
	}

	#region GUI
	enum GUIState {
		IDLE,
		WAITING_ANSWER
	}
	private bool alreadyAskForConnection;
	private List<string> achievementsUnlocked;

	private GUIState guiState;

	void OnGUI(){
												
		if(guiState == GUIState.WAITING_ANSWER){
			GUI.skin = Tools.GetGUISkin();
			GUIStyle windowStyle = GUI.skin.GetStyle("darkWindow");
			GUILayout.Window (1000, Tools.ResizeGUI(new Rect(0,0,1280f,720f),false,false,true), ConnectQuestionGui,"",windowStyle);	
		}
	}

	void ConnectQuestionGui (int windowID) {
		
		GUILayout.BeginVertical();
		
		GUILayout.BeginHorizontal();

		GUIStyle helpStyle = new GUIStyle(GUI.skin.GetStyle("helpText"));
		helpStyle.alignment = TextAnchor.MiddleCenter;
		helpStyle.stretchHeight = true;
		GUILayout.Box("<color=white>"+MainMenu.GetInstance().Localizer.Get("achievement_unlocked")+"</color>",Tools.GetGUISkin().GetStyle("noBGnoBorder"));

		GUILayout.EndHorizontal();
		
		GUILayout.FlexibleSpace();
		GUILayout.BeginHorizontal();

		GUILayout.Box("<color=yellow>"+MainMenu.GetInstance().Localizer.Get("achievement_connect")+"</color>",Tools.GetGUISkin().GetStyle("noBGnoBorder"));
		GUILayout.EndHorizontal();
		GUILayout.FlexibleSpace();

		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();

		// Authenticate only starts a login; the prompt stays open until Update sees IsLoggedIn and
		// applies the pending IDs.
		if (GUILayout.Button(new GUIContent(MainMenu.GetInstance().iconValid),Tools.GetGUISkin().GetStyle("buttonIconGreen"))){
			SoundManager.GetInstance().PlayButton();
			GPGManager.GetInstance().Authenticate(GPGManager.AuthenticateTarget.NOTARGET);
		}

		GUILayout.FlexibleSpace();

		// Cancel just closes the prompt; the pending IDs stay unapplied and the prompt will not
		// reappear.
		if (GUILayout.Button(new GUIContent(MainMenu.GetInstance().iconCancel),Tools.GetGUISkin().GetStyle("buttonIconRed"))){
			SoundManager.GetInstance().PlayButton();
			guiState = GUIState.IDLE;
		}

		GUILayout.FlexibleSpace();

		GUILayout.EndHorizontal();

		GUILayout.FlexibleSpace();
		GUILayout.EndVertical();
		
	}
	#endregion
}
