/*
 * Exercises Facebook through the second leaderboard button: signing in, listing friends' scores
 * from highest to lowest, inviting, and signing out. It also covers retrying when the profile
 * cannot be read, and reconciling the stored high score with the server's using the stored fbid.
 */
using System;
using UnityEngine;
using Xunit;

public class FacebookTests : Play
{
	[Fact]
	public void SigningInShowsTheNameThenTheFriendsScoresInOrder()
	{
		Start();
		// The first click only signs in. The scores window 10 opens on the second click.
		string signedIn = Run("click icon_leaderboard 2\nlook");
		Assert.Contains("Facebook: signed in as 100001", signedIn);
		Assert.Null(Window(signedIn, 10));
		Assert.Contains("Loading your friends' scores...", Window(Run("click icon_leaderboard 2\nlook"), 10));

		string look = Run("wait 0.2\nlook");
		// Window 2 shows the signed-in profile. The player's own friend-list score of 850 is also
		// written to the highscore pref.
		Assert.Equal(new[] { "<picture_100001>", "Alex", "0" }, Items(Window(look, 2)));
		Assert.Equal(new[] { "[Invite + fb_logo]", "Friends' scores", "[X]",
			"1", "<picture_100002>", "Sam", "2400",
			"2", "<picture_100003>", "Chris", "1200",
			"3", "<picture_100001>", "Alex", "850" }, Items(Window(look, 10)));
		Assert.Equal(850, PlayerPrefs.GetInt("highscore"));

		Assert.Contains("Facebook app request \"Race me!\": Come and race me on the ice!", Run("click Invite"));
		Assert.Null(Window(Run("click X\nlook"), 10));
		Assert.Contains("[Sign out + fb_logo]", Run("click icon_options\nlook"));
		Assert.Contains("[Sign in + fb_logo]", Run("click Sign out\nlook"));
	}

	[Fact]
	public void OfflineTheProfileAndPictureAreAskedAgainAtMostThreeTimes()
	{
		Start("wait 2\nclick icon_leaderboard 2");
		// With the data file missing every request fails, so each callback runs four times: the
		// first try plus three retries.
		Environment.SetEnvironmentVariable("FACEBOOK_DATA_FILE", "missing.json");
		string log = Run("wait 3");
		Assert.Equal(4, Count(log, "APICallback"));
		Assert.Equal(4, Count(log, "MyPictureCallback"));
	}

	[Fact]
	public void AHigherLocalScoreIsShownInsteadOfTheServersAndKept()
	{
		Prefs("{\"ints\":{\"highscore\":3000},\"strings\":{\"fbid\":\"100001\"}}");
		Start("wait 2\nclick icon_leaderboard 2\nwait 0.2");
		string[] rows = Items(Window(Run("click icon_leaderboard 2\nlook"), 10));
		// Rows 5 to 10 end the first row and hold the second. The local 3000 beats the server's
		// 2400, so the player moves to first place and the pref keeps 3000.
		Assert.Equal(new[] { "Alex", "3000", "2", "<picture_100002>", "Sam", "2400" }, rows[5..11]);
		Assert.Equal(3000, PlayerPrefs.GetInt("highscore"));
	}

	[Fact]
	public void SigningInAsAnotherUserResetsTheLocalHighScore()
	{
		// The stored fbid belongs to another user, so the local 5000 is dropped. The third row
		// shows the server's 850, and the pref and fbid switch to the signed-in user.
		Prefs("{\"ints\":{\"highscore\":5000},\"strings\":{\"fbid\":\"999\"}}");
		Start("wait 2\nclick icon_leaderboard 2\nwait 0.2");
		string friends = Window(Run("click icon_leaderboard 2\nlook"), 10);
		Assert.DoesNotContain("5000", friends);
		Assert.Equal(new[] { "Alex", "850" }, Items(friends)[13..15]);
		Assert.Equal(850, PlayerPrefs.GetInt("highscore"));
		Assert.Equal("100001", PlayerPrefs.GetString("fbid"));
	}
}
