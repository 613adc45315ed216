// Stand-in for Google Play Games (sign-in and game services): a local player, named by the
// GPG_PLAYER_NAME setting, signs in on a later frame; achievements are recorded, and the achievements
// and leaderboard screens are printed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GooglePlayGames
{
	public class LocalUser
	{
		public string userName = string.Empty;
		public bool authenticated;
	}

	public class PlayGamesPlatform
	{
		public static PlayGamesPlatform Instance { get; private set; }
		public LocalUser localUser = new LocalUser();
		List<string> unlocked = new List<string>();

		public static PlayGamesPlatform Activate()
		{
			if (Instance == null)
				Instance = new PlayGamesPlatform();
			return Instance;
		}

		public void Authenticate(Action<bool> callback)
		{
			Engine.Later(() =>
			{
				localUser.userName = Environment.GetEnvironmentVariable("GPG_PLAYER_NAME") ?? "Player";
				localUser.authenticated = true;
				Debug.Log("Google Play Games: signed in as " + localUser.userName);
				callback(true);
			});
		}

		public bool IsAuthenticated() { return localUser.authenticated; }

		public void SignOut()
		{
			localUser.authenticated = false;
			Debug.Log("Google Play Games: signed out");
		}

		public void ReportProgress(string achievementId, double progress, Action<bool> callback)
		{
			bool done = localUser.authenticated;
			if (done && progress >= 100.0 && !unlocked.Contains(achievementId))
				unlocked.Add(achievementId);
			Engine.Later(() => callback(done));
		}

		public void ShowAchievementsUI()
		{
			Debug.Log("Google Play Games achievements of " + localUser.userName + ": " + (unlocked.Count == 0 ? "none" : string.Join(", ", unlocked)));
		}

		public void ShowLeaderboardUI()
		{
			Debug.Log("Google Play Games leaderboards of " + localUser.userName);
		}
	}
}
