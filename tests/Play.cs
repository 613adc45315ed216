using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Player;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the game through the player, from a fresh start, with PlayerPrefs of its own.
public abstract class Play : IDisposable
{
	readonly string folder = Path.Combine(Path.GetTempPath(), "luge-test-" + Guid.NewGuid().ToString("N"));

	protected Play()
	{
		Directory.CreateDirectory(folder);
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(folder, "prefs.json"));
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:9");
		Environment.SetEnvironmentVariable("FACEBOOK_DATA_FILE", null);
		Host.Echo = false;
	}

	protected void Prefs(string json) { File.WriteAllText(Path.Combine(folder, "prefs.json"), json); }

	protected static string Start(string commands = "wait 2")
	{
		Host.Start();
		return Host.Run(commands);
	}

	protected static string Restart(string commands = "wait 2")
	{
		Host.Run("quit");
		return Start(commands);
	}

	protected static string Run(string commands) { return Host.Run(commands); }

	// The lines of window ID in the last look, or null when it isn't drawn.
	protected static string Window(string look, int id)
	{
		Match m = Regex.Match(look, "^window " + id + " .*\\n((?:  .*\\n?)*)", RegexOptions.Multiline);
		return m.Success ? m.Groups[1].Value : null;
	}

	protected static string[] Items(string window)
	{
		return window.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0).ToArray();
	}

	protected static int Count(string text, string part) { return Regex.Matches(text, Regex.Escape(part)).Count; }

	public void Dispose()
	{
		Directory.Delete(folder, true);
	}
}
