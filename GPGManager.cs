/*
 * Wraps Google Play Games for the game. The first instance to wake survives scene loads, activates
 * the platform and sets isAvailable, and any later copy destroys itself. Callers reach it through
 * GetInstance, and each call is passed to PlayGamesPlatform.Instance.
 */
using UnityEngine;
using GooglePlayGames;

/// <summary>
/// Google Play Games sign-in, achievements and leaderboards. One instance survives scene loads.
/// </summary>
public class GPGManager : MonoBehaviour {

	public enum AuthenticateTarget {
		NOTARGET,
		LEADERBOARDS,
		ACHIEVEMENTS
	}

	/// <summary>
	/// Nothing here sets this back to false once an Awake has activated the platform.
	/// </summary>
	public static bool isAvailable = false;

	private static GPGManager instance;

	void Awake(){

		//Singleton Inizialization
		if (instance != null && instance != this) {
			Destroy (gameObject);
			return;
		} else {
			DontDestroyOnLoad(gameObject);
			instance = this;
		}

		PlayGamesPlatform.Activate();
		isAvailable = true;
	}

	public static GPGManager GetInstance(){
		return instance;
	}

	public bool IsLoggedIn(){
		return PlayGamesPlatform.Instance.IsAuthenticated();
	}

	public string GetUsername(){
		return PlayGamesPlatform.Instance.localUser.userName;
	}

	/// <summary>
	/// Once signed in, the screen the target names is shown.
	/// </summary>
	public void Authenticate(AuthenticateTarget target){
		// If sign-in fails, the callback returns before any screen opens. NOTARGET only signs in.
		PlayGamesPlatform.Instance.Authenticate((bool success) => {
			Debug.Log("GPG Authenticate " + success);
			if(!success){
				return;
			}
			if(target == AuthenticateTarget.LEADERBOARDS){
				ShowLeaderboard();
			}else if(target == AuthenticateTarget.ACHIEVEMENTS){
				ShowAchievements();
			}
		});
	}

	public void Logout(){
		PlayGamesPlatform.Instance.SignOut();
	}

	public void UnlockAchievement(string _Id){
		// A progress of 100.0 reports the achievement as fully done, and the callback only logs
		// the result.
		PlayGamesPlatform.Instance.ReportProgress(_Id, 100.0, (bool success) => {
			Debug.Log("GPG Achievement " + _Id + " " + success);
		});
	}

	public void ShowAchievements(){
		PlayGamesPlatform.Instance.ShowAchievementsUI();
	}

	public void ShowLeaderboard(){
		PlayGamesPlatform.Instance.ShowLeaderboardUI();
	}
}
