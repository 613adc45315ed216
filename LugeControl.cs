using UnityEngine;
using Soomla.Levelup;

/// <summary>
/// The rider of a run: steering, speed and distance, the end of the run and its results. The
/// endless arcade run is the level "Game"; every other level is the track of its name.
/// </summary>
public class LugeControl : MonoBehaviour {

	private static LugeControl instance;

	private float steeringForce = 20f;

	private bool isArcade;
	private string trackCode;
	private Level level;

	private bool runEnded = false;
	private bool crashed = false;
	private float runTime = 0f;
	private float distance = 0f;
	private float maxSpeed = 0f;
	private int score = 0;
	private Vector3 lastPosition;

	void Awake(){
		instance = this;
	}

	public static LugeControl GetInstance(){
		return instance;
	}

	// Use this for initialization
	void Start () {
		trackCode = Application.loadedLevelName;
		isArcade = (trackCode == "Game");
		level = SoomlaLevelUp.GetLevel(isArcade ? MainMenu.ARCADE_ENDLESS_LEVEL_ID : trackCode);
		level.Start();

		lastPosition = transform.position;

		SoundManager.GetInstance().PlayGameMusic();
		SoundManager.GetInstance().PlayShot();
	}

	// Update is called once per frame
	void Update () {

		if(runEnded){
			return;
		}

		// Touch steering: the left half of the screen steers left, the right half right.
		float steering = 0f;
		if(PlayerPrefs.GetInt("touchSteering") == 1){
			if(Input.touchCount > 0){
				steering = (Input.GetTouch(0).position.x < Screen.width / 2f) ? -1f : 1f;
			}
		}else{
			steering = Input.acceleration.x;
		}

		// The force is sideways to the rider's way, to its right for a positive steering.
		Vector3 way = rigidbody.velocity.normalized;
		if(way == Vector3.zero){
			way = Vector3.forward;
		}
		rigidbody.AddForce(Vector3.Cross(Vector3.up, way) * steering * steeringForce);

		runTime += Time.deltaTime;
		distance += Vector3.Distance(transform.position, lastPosition);
		lastPosition = transform.position;

		maxSpeed = Mathf.Max(maxSpeed, GetSpeed());

		if(isArcade && TrackGenerator.getInstance().isNearCheckPoint()){
			TrackGenerator.getInstance().generateNextTrack();
		}
	}

	/// <summary>
	/// Speed in km/h.
	/// </summary>
	public float GetSpeed(){
		return rigidbody.velocity.magnitude * 3.6f;
	}

	private int GetAverageSpeed(){
		if(runTime <= 0f){
			return 0;
		}
		return Mathf.RoundToInt(distance / runTime * 3.6f);
	}

	public void BodyCollision(){
		if(runEnded){
			return;
		}
		crashed = true;
		SoundManager.GetInstance().PlayCrash();
		EndRun();
	}

	public void EndOfTrack(){
		if(runEnded){
			return;
		}
		EndRun();
	}

	/// <summary>
	/// Arcade keeps the whole metres as its score; a finished track keeps its time and opens the
	/// next one, a crash on a track keeps nothing.
	/// </summary>
	private void EndRun(){
		runEnded = true;

		AchievementsManager.GameResult result = new AchievementsManager.GameResult();
		result.maxspeed = Mathf.RoundToInt(maxSpeed);
		result.avgspeed = GetAverageSpeed();

		if(isArcade){
			score = Mathf.FloorToInt(distance);
			if(score > PlayerPrefs.GetInt("highscore")){
				PlayerPrefs.SetInt("highscore", score);
				PlayerPrefs.Save();
			}
			level.SetSingleScoreValue(score);
			level.End(false);

			result.scorekey = "highscore";
			result.score = score;
		}else{
			result.scorekey = trackCode;
			if(!crashed){
				if(!PlayerPrefs.HasKey(trackCode) || runTime < PlayerPrefs.GetFloat(trackCode)){
					PlayerPrefs.SetFloat(trackCode, runTime);
					PlayerPrefs.Save();
				}
				level.End(true);
				TrackManager.UnlockNextTrack(trackCode);
				result.score = Mathf.RoundToInt(runTime * 1000);
			}else{
				level.End(false);
				result.score = 0;
			}
		}

		Debug.Log("Run End " + result.scorekey + " " + result.score);
		AchievementsManager.GetInstance().CheckAchievements(result);
	}

	void OnGUI(){
		if(!runEnded){
			return;
		}
		GUI.skin = Tools.GetGUISkin();
		GUILayout.Window(60, Tools.ResizeGUI(new Rect(240,60,800,600)), ResultsWindow, "", GUI.skin.GetStyle("darkWindow"));
	}

	void ResultsWindow(int windowID){
		LocalisedText localizer = LocalisedText.GetInstance();
		GUIStyle statStyle = GUI.skin.GetStyle("statText");

		GUILayout.BeginVertical();
		GUILayout.Box("<color=red>"+localizer.Get(crashed ? "results_crashed" : "results_finished")+"</color>", GUI.skin.GetStyle("noBGnoBorder"));

		if(isArcade){
			GUILayout.Label(localizer.Get("results_score")+" "+score, statStyle);
		}else if(!crashed){
			GUILayout.Label(localizer.Get("results_time")+" "+Tools.GetTrackTimeFormat(runTime), statStyle);
		}
		GUILayout.Label(localizer.Get("results_distance")+" "+Mathf.FloorToInt(distance)+" m", statStyle);
		GUILayout.Label(localizer.Get("results_maxspeed")+" "+Mathf.RoundToInt(maxSpeed)+" km/h", statStyle);
		GUILayout.Label(localizer.Get("results_avgspeed")+" "+GetAverageSpeed()+" km/h", statStyle);

		GUILayout.BeginHorizontal();
		if(GUILayout.Button(localizer.Get("results_menu"), GUI.skin.GetStyle("buttonRed"))){
			SoundManager.GetInstance().PlayButton();
			StartCoroutine(Tools.LoadGameLevel("MainMenu"));
		}
		// A track's brag shares its time, so its score is given as 0.
		if(GUILayout.Button(localizer.Get("results_brag"), GUI.skin.GetStyle("buttonFB"))){
			SoundManager.GetInstance().PlayButton();
			string trackName = isArcade ? string.Empty : localizer.Get(TrackManager.tracks[TrackManager.FindTrackIndex(trackCode),1]);
			ShareManager.onBragClicked(isArcade ? score : 0, Mathf.FloorToInt(distance), Mathf.RoundToInt(maxSpeed), GetAverageSpeed(), Tools.GetTrackTimeFormat(runTime), trackName);
		}
		if(!isArcade && !crashed && TrackManager.NextTrackIsUnlock(trackCode) && !TrackManager.IsLastTrack(trackCode)){
			if(GUILayout.Button(localizer.Get("results_next"), GUI.skin.GetStyle("buttonPlay"))){
				SoundManager.GetInstance().PlayButton();
				StartCoroutine(Tools.LoadGameLevel(TrackManager.GetNextTrackKey(trackCode)));
			}
		}
		GUILayout.EndHorizontal();
		GUILayout.EndVertical();
	}
}
