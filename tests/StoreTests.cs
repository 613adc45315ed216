/*
 * Drives the game through text scripts given to the inherited Run, which returns the output as a
 * string, and checks the store three ways. One test buys items without paying and expects the
 * loading window, a cancelled purchase and the item still locked. One grants items straight
 * through StoreInventory.GiveItem and checks tracks and suits. One wipes a granted track's local
 * unlock and expects Restore purchases to bring it back.
 */
using System.Linq;
using Soomla.Levelup;
using Soomla.Store;
using UnityEngine;
using Xunit;

public class StoreTests : Play
{
	[Fact]
	public void AnUnpaidPurchaseShowsTheLoadingWindowAndLeavesTheItemLocked()
	{
		string start = Start();
		// The store controller must come up after the ads manager refresh, so its log line comes
		// later in the startup output.
		Assert.True(start.IndexOf("Soomla Store Controller Intialized") > start.LastIndexOf("AdsManager RefreshNoAds"));
		Assert.Contains("Loading", Run("click icon_noad\nlook"));
		// Waiting 0.2 lets the unpaid purchase end as cancelled, and the no-ads button is offered
		// again.
		string back = Run("wait 0.2\nlook");
		Assert.Contains("Store Purchase cancelled", back);
		Assert.Contains("[icon_noad]", back);

		string tracks = Run("click icon_time_attack\nclick icon_locked\nwait 0.2\nclick icon_unlock_tracks\nwait 0.2\nlook");
		// Both the locked track and the unlock-tracks button start a purchase, so two
		// cancellations are logged.
		Assert.Equal(2, Count(tracks, "Store Purchase cancelled"));
		Assert.Contains("[icon_unlock_tracks]", tracks);
		Assert.Equal(8, Count(tracks, "[icon_locked]"));

		Run("click X\nclick icon_customize\nclick icon_next");
		string suit = Run("click icon_locked\nwait 0.2\nlook");
		Assert.Contains("Store Purchase suitlight", suit);
		Assert.Contains("Store Purchase cancelled", suit);
		Assert.Contains("[icon_locked]", Window(suit, 4));
	}

	[Fact]
	public void GivenItemsAreAppliedAsTheGameAppliesThem()
	{
		Start();
		StoreInventory.GiveItem(StoreAssets.UNLOCK_TRACK2_ID, 1);
		StoreInventory.GiveItem(StoreAssets.SUIT_PHOENIX_ID, 1);
		string one = Run("wait 0.1\nclick icon_time_attack\nlook");
		Assert.Equal(4, Count(one, "[icon_start_timeattack]"));
		Assert.True(TrackManager.IsTrackUnlock("Track2"));
		Assert.False(TrackManager.IsTrackUnlock("Track4"));

		StoreInventory.GiveItem(StoreAssets.UNLOCK_SOCHI_ID, 1);
		Assert.DoesNotContain("Exception", Run("wait 0.1"));
		Assert.True(TrackManager.IsTrackUnlock("Sochi"));

		StoreInventory.GiveItem(StoreAssets.UNLOCK_ALL_TRACKS_ID, 1);
		string all = Run("wait 0.1\nclick X\nclick icon_time_attack\nlook");
		// With every track unlocked, eleven start buttons show and the unlock button is gone.
		Assert.Equal(11, Count(all, "[icon_start_timeattack]"));
		Assert.DoesNotContain("[icon_unlock_tracks]", all);

		string phoenix = Run("click X\nclick icon_customize\nclick icon_previous\nlook");
		Assert.Contains("Phoenix suit", phoenix);
		Assert.Contains("[icon_valid]", Window(phoenix, 4));
	}

	[Fact]
	public void ARestoreAppliesEveryItemOwned()
	{
		Start();
		StoreInventory.GiveItem(StoreAssets.UNLOCK_TRACK5_ID, 1);
		Run("wait 0.1");
		// Deleting the pref and closing the gate undo the local unlock, so only the restore can
		// reopen Track5.
		PlayerPrefs.DeleteKey("Track5unlock");
		SoomlaLevelUp.GetLevel("Track5").Gate.ForceOpen(false);

		string restored = Run("click icon_options\nclick Restore purchases\nlook");
		Assert.Contains("Loading", restored);
		Assert.Contains("Store Restore finished", Run("wait 0.2"));
		Assert.True(TrackManager.IsTrackUnlock("Track5"));
		Assert.True(SoomlaLevelUp.GetLevel("Track5").CanStart());
		Assert.Contains("[Restore purchases]", Run("look"));
	}
}
