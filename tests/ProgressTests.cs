/*
 * Checks track progress kept by Soomla LevelUp: the time-attack list and the tracks that start
 * open, and carrying an old high score and track time into LevelUp. It also covers gates opened by
 * finishing the previous track, buying an unlock item or forcing. The states set before a restart
 * are checked again after it, together with the endless score.
 */
using Soomla.Levelup;
using Soomla.Store;
using Xunit;

public class ProgressTests : Play
{
	[Fact]
	public void TheTimeAttackWindowListsEveryTrackAndStartsAnOpenOne()
	{
		string look = Start("wait 2\nclick icon_time_attack\nlook");
		// Window 1 has four header items and then four per track: name, description, best time,
		// and start or locked button. Track i therefore starts at index 4 + 4i.
		string[] items = Items(Window(look, 1));
		string[] names = { "Sochi", "Konigssee", "Track 1", "Track 2", "Track 3", "Track 4", "Track 5", "Track 6", "Track 7", "Track 8", "Track 9" };
		for (int i = 0; i < names.Length; i++)
		{
			Assert.Equal(names[i], items[4 + i * 4]);
			Assert.Equal("-:-:-", items[6 + i * 4]);
			// Only the first three tracks in the list start open.
			Assert.Equal(i < 3 ? "[icon_start_timeattack]" : "[icon_locked]", items[7 + i * 4]);
		}
		Assert.Equal("The olympic track.", items[5]);
		Assert.Null(Window(Run("click X\nlook"), 1));
		// The second start button opens Konigssee, the second track listed.
		Assert.Contains("level Konigssee", Run("click icon_time_attack\nclick icon_start_timeattack 2\nwait 0.2\nlook"));
	}

	[Fact]
	public void OldProgressIsCarriedIntoLevelUp()
	{
		// The old 75.4321 s becomes 75432 ms, shown as 01:15:432. Item 14 is Track 1's time and
		// item 19 is Track 2's button, which opens because Track 1 has a time.
		Prefs("{\"ints\":{\"highscore\":1234},\"floats\":{\"Track1\":75.4321}}");
		Assert.Equal(new[] { "<defaultProfile>", "Score", "1234" }, Items(Window(Start("wait 2\nlook"), 2)));
		string look = Run("click icon_time_attack\nlook");
		string[] items = Items(Window(look, 1));
		Assert.Equal("01:15:432", items[14]);
		Assert.Equal("[icon_start_timeattack]", items[19]);
		Assert.Equal(75432, LevelStorage.GetFastestDurationMillis(SoomlaLevelUp.GetLevel("Track1")));
	}

	[Fact]
	public void GatesOpenByCompletionPurchaseOrForceAndStayOpen()
	{
		Start();
		Level track2 = SoomlaLevelUp.GetLevel("Track2");
		Level track4 = SoomlaLevelUp.GetLevel("Track4");
		Assert.True(SoomlaLevelUp.GetLevel("Sochi").CanStart());
		Assert.False(track2.CanStart() || track2.Gate.CanOpen());

		// Completing Track3 lets Track4's gate open, but CanStart stays false until Start opens
		// the gate.
		SoomlaLevelUp.GetLevel("Track3").SetCompleted(true);
		Assert.True(track4.Gate.CanOpen());
		Assert.False(track4.CanStart());
		Assert.True(track4.Start());
		Assert.True(track4.Gate.IsOpen());

		// The unlocktrack9 item opens only Track9's gate, not Track8's.
		StoreInventory.GiveItem("unlocktrack9", 1);
		Assert.True(SoomlaLevelUp.GetLevel("Track9").Gate.CanOpen());
		Assert.False(SoomlaLevelUp.GetLevel("Track8").Gate.CanOpen());

		SoomlaLevelUp.GetLevel("Track6").Gate.ForceOpen(true);
		// The endless score is recorded at 300 and then 100. The menu afterwards shows the 300,
		// while Latest holds 100.
		SoomlaLevelUp.GetLevel("endless").SetSingleScoreValue(300);
		SoomlaLevelUp.GetLevel("endless").GetSingleScore().Reset(true);
		SoomlaLevelUp.GetLevel("endless").SetSingleScoreValue(100);
		SoomlaLevelUp.GetLevel("endless").GetSingleScore().Reset(true);

		string look = Restart("wait 2\nlook");
		Assert.True(SoomlaLevelUp.GetLevel("Track6").CanStart());
		Assert.True(SoomlaLevelUp.GetLevel("Track3").IsCompleted());
		Assert.True(SoomlaLevelUp.GetLevel("Track4").CanStart());
		Assert.False(SoomlaLevelUp.GetLevel("Track9").Gate.CanOpen());
		Assert.Equal(100, SoomlaLevelUp.GetLevel("endless").GetSingleScore().Latest);
		Assert.Equal(new[] { "<defaultProfile>", "Score", "300" }, Items(Window(look, 2)));
	}

	[Fact]
	public void EachTrackAsksForItsOwnStoreItem()
	{
		Start();
		StoreInventory.GiveItem(StoreAssets.UNLOCK_TRACK2_ID, 1);
		Assert.True(SoomlaLevelUp.GetLevel("Track2").Gate.CanOpen());
		// The Track2 item does not open Track4's gate.
		Assert.False(SoomlaLevelUp.GetLevel("Track4").Gate.CanOpen());
	}
}
