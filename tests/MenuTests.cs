/*
 * Walks the main menu through the player. It covers the windows and looping music after the
 * splash, the help, options and credits windows, muting, and language and touch settings kept
 * across a restart. It also covers the more-games link, Escape quitting, the narrow-screen prompt
 * with rescaled windows, the idle character's turning and pausing.
 */
using System.Text.RegularExpressions;
using Player;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void TheSplashGoesOnToTheMenuWithItsWindowsAndMusic()
	{
		string look = Start("wait 2\nlook");
		Assert.Contains("level MainMenu", look);
		Assert.Contains("sound DST-GlassView loop\n", look);
		// Window 4 holds the play buttons and window 5 the service buttons. Its two leaderboard
		// buttons are the Google one and the Facebook one.
		Assert.Equal(new[] { "[icon_classic]", "[icon_time_attack]", "[icon_help]", "[icon_customize]", "[More games]" }, Items(Window(look, 4)));
		Assert.Equal(new[] { "[icon_achievements]", "[icon_leaderboard]", "[icon_leaderboard]", "[icon_noad]", "[icon_options]" }, Items(Window(look, 5)));
		Assert.Equal(new[] { "<defaultProfile>", "Score", "0" }, Items(Window(look, 2)));
		Assert.Contains("<logo_zenlara>", Window(look, -1));
	}

	[Fact]
	public void HelpOptionsAndCreditsOpenAndCloseAndTheMusicMutes()
	{
		Start();
		Assert.Contains("Thanks for playing!", Window(Run("click icon_help\nlook"), 20));
		Assert.Null(Window(Run("click X\nlook"), 20));
		Assert.Contains("[Restore purchases]", Window(Run("click icon_options\nlook"), 40));
		Assert.Contains("A game by Zenlara", Window(Run("click Credits\nlook"), 30));
		// Credits opens over options, so two X buttons are drawn, and the second one closes
		// credits window 30.
		Assert.Null(Window(Run("click X 2\nlook"), 30));
		string muted = Run("click icon_music_off\nlook");
		Assert.Contains("sound DST-GlassView loop muted", muted);
		Assert.Contains("[icon_music_on]", muted);
		Assert.DoesNotContain("muted", Run("click icon_music_on\nlook"));
	}

	[Fact]
	public void TheLanguageAndTouchChoicesAreKeptAfterARestart()
	{
		Start("wait 2\nclick icon_options");
		// The language button shows the current language's name, and clicking it moves to the next
		// language.
		string french = Run("click English\nlook");
		Assert.Contains("[français]", french);
		Assert.Contains("[Plus de jeux]", french);
		Assert.Contains("[Crédits]", french);
		Assert.Contains("[icon_touch_off]", Run("click icon_touch\nlook"));

		string again = Restart("wait 2\nclick icon_options\nlook");
		Assert.Contains("[français]", again);
		Assert.Contains("[icon_touch_off]", again);
		Assert.Contains("[English]", Run("click français\nlook"));
		Assert.Contains("[icon_touch]", Run("click icon_touch_off\nlook"));
	}

	[Fact]
	public void MoreGamesOpensItsAddressAndEscapeQuits()
	{
		Start();
		Assert.Contains("open URL http://gameserver.example/index/get-more-games/", Run("click More games"));
		Assert.False(Host.Quit);
		// Quitting is recorded on Host.Quit, so the test can check it without the process ending.
		Run("key Escape");
		Assert.True(Host.Quit);
	}

	[Fact]
	public void ANarrowScreenAsksToWidenTheWindowAndTheMenuRescales()
	{
		Start();
		// 768x1024 is taller than it is wide, so prompt window 1000 appears and window 5 shrinks.
		// Going back to 1280x720 removes the prompt and restores window 5's size.
		string narrow = Run("screen 768 1024\nwait 1\nlook");
		Assert.Contains("Expand the window to resume.", Window(narrow, 1000));
		Assert.Contains("window 5 \"\" (596, 284, 162x640)", narrow);
		// A frame later the same loading texture object is returned, not a rebuilt one.
		Texture2D background = Tools.GetGUISkin().GetStyle("loading").normal.background;
		Run("wait 0.1");
		Assert.Same(background, Tools.GetGUISkin().GetStyle("loading").normal.background);
		string wide = Run("screen 1280 720\nwait 1\nlook");
		Assert.Null(Window(wide, 1000));
		Assert.Contains("window 5 \"\" (1000, 200, 270x450)", wide);
		// The check also runs at start-up, so a restart on a narrow screen shows the prompt again.
		Assert.Contains("Expand the window to resume.", Window(Restart("screen 768 1024\nwait 2\nlook"), 1000));
	}

	static string Rotation(string look)
	{
		// Returns the text after "rotation" on the character's line, so rotations are compared as
		// strings.
		return Regex.Match(look, "object Character at .* rotation (.*)").Groups[1].Value;
	}

	[Fact]
	public void TheCharacterTurnsUnlessTheMouseIsHeld()
	{
		Start();
		string turning = Rotation(Run("look"));
		Assert.NotEqual(turning, Rotation(Run("wait 0.5\nlook")));
		// Holding the mouse freezes the rotation, and releasing it lets the turning resume.
		string held = Rotation(Run("press 600 300\nwait 0.1\nlook"));
		Assert.Equal(held, Rotation(Run("wait 0.5\nlook")));
		Assert.NotEqual(held, Rotation(Run("release\nwait 0.5\nlook")));
	}

	[Fact]
	public void PausingStopsTheMusicAndGameTimeUntilResumed()
	{
		Start();
		string paused = Run("pause\nwait 1\nlook");
		Assert.Contains("sound DST-GlassView loop paused", paused);
		// Start waits 2 s, so game time stays at 2.00 during a 1 s pause and reaches 3.00 one
		// second after resuming.
		Assert.Contains("time 2.00", paused);
		string resumed = Run("resume\nwait 1\nlook");
		Assert.DoesNotContain("paused", resumed);
		Assert.Contains("time 3.00", resumed);
	}
}
