/*
 * Checks the customize window: stepping through the suits with next and previous previews each
 * texture and shows whether the suit is owned, and back restores the selected one. A suit given
 * through the store can be selected, and it stays selected after a restart.
 */
using Soomla.Store;
using Xunit;

public class CustomizeTests : Play
{
	/// <summary>
	/// The first item of window 4 is the name of the suit being shown.
	/// </summary>
	static string Skin(string look)
	{
		return Items(Window(look, 4))[0];
	}

	[Fact]
	public void BrowsingCyclesTheSkinsAndBackRestoresTheSelectedOne()
	{
		string first = Start("wait 2\nclick icon_customize\nlook");
		Assert.Equal("Classic suit", Skin(first));
		Assert.Contains("[icon_valid]", Window(first, 4));
		string light = Run("click icon_next\nlook");
		Assert.Equal("Light suit", Skin(light));
		Assert.Contains("texture skin_light", light);
		Assert.Contains("[icon_locked]", Window(light, 4));
		Assert.Equal("Dark blue suit", Skin(Run("click icon_next\nlook")));
		Assert.Equal("Phoenix suit", Skin(Run("click icon_next\nlook")));
		// Four steps forward wrap back to the first suit, and previous from there wraps to the
		// last.
		Assert.Equal("Classic suit", Skin(Run("click icon_next\nlook")));
		string phoenix = Run("click icon_previous\nlook");
		Assert.Equal("Phoenix suit", Skin(phoenix));
		Assert.Contains("texture skin_phoenix", phoenix);
		// Back restores the texture of the selected suit, not the last one previewed, and returns
		// window 4 to the play buttons.
		string back = Run("click icon_back\nlook");
		Assert.Contains("texture skin_default", back);
		Assert.Contains("[icon_classic]", Window(back, 4));
		Assert.Equal("Classic suit", Skin(Run("click icon_customize\nlook")));
	}

	[Fact]
	public void AGivenSuitCanBeSelectedAndStaysSelectedAfterARestart()
	{
		Start("wait 2\nclick icon_customize\nclick icon_next\nclick icon_next");
		// Two next clicks have already reached the dark blue suit, so the window must swap its
		// locked icon for the valid one within 0.1 s of the gift.
		StoreInventory.GiveItem(StoreAssets.SUIT_DARKBLUE_ID, 1);
		Assert.Contains("[icon_valid]", Window(Run("wait 0.1\nlook"), 4));
		Assert.Contains("texture skin_darkblue", Run("click icon_valid\nlook"));

		string again = Restart("wait 2\nclick icon_customize\nlook");
		Assert.Contains("texture skin_darkblue", again);
		Assert.Equal("Dark blue suit", Skin(again));
	}
}
