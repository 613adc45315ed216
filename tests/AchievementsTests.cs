/*
 * Drives the achievement checks in two ways. One hands AchievementsManager a built GameResult
 * directly and reads which IDs the log reports as submitted. The other rides an arcade run into a
 * crash and then watches the sign-in question, declining or accepting it, and the submissions that
 * follow. The helpers all work on the text that Run returns, so each assertion sees only the
 * output of the commands it just ran.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using Result = AchievementsManager.GameResult;

public class AchievementsTests : Play
{
	/// <summary>
	/// Collects every achievement ID logged with a True result, in log order. An empty array means
	/// nothing was submitted.
	/// </summary>
	static string[] Submitted(string log)
	{
		return Regex.Matches(log, "GPG Achievement (\\S+) True").Select(m => m.Groups[1].Value).ToArray();
	}

	/// <summary>
	/// Feeds one made-up result straight to the manager without a ride, then waits 0.1 s so that
	/// submissions reach the log before they are collected. avgspeed is half of maxspeed by integer
	/// division, so 151 gives 75.
	/// </summary>
	static string[] Check(string scorekey, int score, int maxspeed)
	{
		AchievementsManager.GetInstance().CheckAchievements(new Result { scorekey = scorekey, score = score, maxspeed = maxspeed, avgspeed = maxspeed / 2 });
		return Submitted(Run("wait 0.1"));
	}

	/// <summary>
	/// Starts an arcade run and pushes the luge at 60 along z for 10 s. It then makes the Body hit
	/// the TrackGenerator to end the run in a crash, and appends the caller's commands so their
	/// output comes back with the run's.
	/// </summary>
	static string Ride(string then)
	{
		return Run("click icon_classic\nwait 0.5\nvelocity Luge 0 0 60\nwait 10\nhit Body TrackGenerator\n" + then);
	}

	[Fact]
	public void TheGoogleButtonsSignInShowTheirScreensAndSignOut()
	{
		Start();
		string achievements = Run("click icon_achievements\nwait 0.1");
		Assert.True(achievements.IndexOf("signed in as Player") < achievements.IndexOf("Google Play Games achievements of Player: none"));
		Assert.Contains("Google Play Games leaderboards of Player", Run("click icon_leaderboard"));
		Assert.Contains("[Sign out + bt_google]", Run("click icon_options\nlook"));
		Assert.Contains("[Sign in + bt_google]", Run("click bt_google\nlook"));
		string leaderboard = Run("click X\nclick icon_leaderboard\nwait 0.1");
		Assert.True(leaderboard.IndexOf("signed in as Player") < leaderboard.IndexOf("Google Play Games leaderboards of Player"));
	}

	[Fact]
	public void EachRunEarnsTheAchievementsOfItsThresholds()
	{
		// Signs in through the options button first, so that the results given to Check are
		// submitted and logged.
		Start("wait 2\nclick icon_options\nclick bt_google\nwait 0.1");
		// 500 points at speed 150 earn nothing, while 501 and 151 earn two IDs, so the lowest
		// thresholds lie just above those values.
		Assert.Empty(Check("highscore", 500, 150));
		Assert.Equal(new[] { "CgkIiYWGttgVEAIQAg", "CgkIiYWGttgVEAIQHg" }, Check("highscore", 501, 151));
		Assert.Equal(new[] { "CgkIiYWGttgVEAIQAg", "CgkIiYWGttgVEAIQAw", "CgkIiYWGttgVEAIQBA", "CgkIiYWGttgVEAIQBQ", "CgkIiYWGttgVEAIQBg", "CgkIiYWGttgVEAIQHg", "CgkIiYWGttgVEAIQHw" }, Check("highscore", 12000, 201));
		Assert.Equal(7, Check("highscore", 50001, 0).Length);
		Assert.Equal(new[] { "CgkIiYWGttgVEAIQFA" }, Check("Track1", 60000, 100));
		Assert.Equal(new[] { "CgkIiYWGttgVEAIQGw" }, Check("Track8", 60000, 100));
		Assert.Equal(new[] { "CgkIiYWGttgVEAIQHA" }, Check("Track9", 60000, 100));
		// The same track key with a zero score earns nothing, so track IDs depend on the score as
		// well as the key.
		Assert.Empty(Check("Track1", 0, 100));
		TrackManager.UnlockAllTracks();
		Assert.Equal(new[] { "CgkIiYWGttgVEAIQEw" }, Check("Sochi", 60000, 100));
	}

	[Fact]
	public void ARunSubmitsItsAchievementsWhenSignedIn()
	{
		Start("wait 2\nclick icon_options\nclick bt_google\nwait 0.1\nclick X");
		string run = Ride("wait 0.1");
		Assert.Equal(new[] { "CgkIiYWGttgVEAIQAg", "CgkIiYWGttgVEAIQHg", "CgkIiYWGttgVEAIQHw" }, Submitted(run));
		// Window 1000 holds the sign-in question. Since the player is already signed in, the
		// question is not drawn.
		Assert.Null(Window(Run("look"), 1000));
		Assert.Contains("achievements of Player: CgkIiYWGttgVEAIQAg, CgkIiYWGttgVEAIQHg, CgkIiYWGttgVEAIQHw", Run("click Menu\nwait 0.3\nclick icon_achievements"));
	}

	[Fact]
	public void SignedOutTheQuestionIsAskedOnceAndDecliningSendsNothing()
	{
		Start();
		string asked = Ride("look");
		Assert.Contains("Sign in to Google Play to keep them?", Window(asked, 1000));
		string declined = Run("click icon_cancel\nwait 0.2\nlook");
		Assert.Null(Window(declined, 1000));
		Assert.Empty(Submitted(declined));
		// A second run after declining neither asks again nor submits anything, so the refusal is
		// remembered across runs.
		string again = Run("click Menu\nwait 0.3\n") + Ride("wait 0.2\nlook");
		Assert.Null(Window(again, 1000));
		Assert.Empty(Submitted(again));
	}

	[Fact]
	public void AcceptingTheQuestionSignsInAndSubmits()
	{
		Start();
		Ride("look");
		string accepted = Run("click icon_valid\nwait 0.2\nlook");
		Assert.Contains("signed in as Player", accepted);
		// Accepting signs in and submits the same three IDs that a signed-in run submits.
		Assert.Equal(3, Submitted(accepted).Length);
		Assert.Null(Window(accepted, 1000));
	}
}
