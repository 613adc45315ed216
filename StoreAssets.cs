using UnityEngine;
using Soomla.Store;
 
/// <summary>
/// StoreAssets has all the definitions for the Virtual Economy. Managing
/// your store inventory is really easy - instead of making complex logic to
/// decide what you want to do with an item you just need to call the method you
/// want to run and SOOMLA will decide what needs to be done and do it for you.
/// </summary>
public class StoreAssets : IStoreAssets {
 
	/** IStoreAssets implementation **/
 
	/// <summary>
	/// For forward compatibility
	/// </summary>
	public int GetVersion() {
		// Soomla compares this number to detect changes in the store definitions; raise it
		// whenever goods change.
		return 11;
	}
 
	/// <summary>
	/// Retrieves the list of virtual currencies defined in this game economy.
	/// </summary>
	public VirtualCurrency[] GetCurrencies() {
		// No currencies, packs or categories: every item is bought directly with real money.
		return new VirtualCurrency[] {};
	}
 
	/// <summary>
	/// Retrieves the list of virtual goods defined in this game economy.
	/// </summary>
	public VirtualGood[] GetGoods() {
		// Only goods listed here are known to the store, so a new item must be added both as a
		// field and in this array.
		return new VirtualGood[] {NO_ADS, UNLOCK_ALL_TRACKS, SUIT_LIGHT, SUIT_DARKBLUE, SUIT_PHOENIX, UNLOCK_TRACK2, UNLOCK_TRACK3, UNLOCK_TRACK4, UNLOCK_TRACK5, UNLOCK_TRACK6, UNLOCK_TRACK7, UNLOCK_TRACK8, UNLOCK_TRACK9, UNLOCK_SOCHI};
	}
 
	/// <summary>
	/// Retrieves the list of virtual currency packs defined in this game
	/// economy.
	/// </summary>
	public VirtualCurrencyPack[] GetCurrencyPacks() {
		return new VirtualCurrencyPack[] {};
	}
 
	/// <summary>
	/// Retrieves the list of virtual categories defined in this game economy.
	/// </summary>
	public VirtualCategory[] GetCategories() {
		return new VirtualCategory[] {};
	}

	/// <summary>
	/// These ids are the market product ids and must match the ones set up in the app store.
	/// </summary>
	public static  string UNLOCK_ALL_TRACKS_ID = "unlocktracks";
	/// <summary>
	/// Lifetime non-consumable goods are owned once and can be restored, not bought again.
	/// </summary>
	public static LifetimeVG UNLOCK_ALL_TRACKS = new LifetimeVG("Unlock all tracks", "Unlock all time attack mode tracks", UNLOCK_ALL_TRACKS_ID ,
	                   new PurchaseWithMarket(new MarketItem(UNLOCK_ALL_TRACKS_ID,MarketItem.Consumable.NONCONSUMABLE,1.19)));

	public static string NO_ADS_ID = "noads";
	/// <summary>
	/// Price values are given to MarketItem as the default price for each item.
	/// </summary>
	public static LifetimeVG NO_ADS = new LifetimeVG("No Ads", "Remove all ads from the game.", NO_ADS_ID ,
	                                                 new PurchaseWithMarket(new MarketItem(NO_ADS_ID, MarketItem.Consumable.NONCONSUMABLE, 0.99)));

	public static string SUIT_LIGHT_ID = "suitlight";
	public static LifetimeVG SUIT_LIGHT = new LifetimeVG("Light suit", "Unlock the Light suit", SUIT_LIGHT_ID ,
	                  new PurchaseWithMarket(new MarketItem(SUIT_LIGHT_ID,MarketItem.Consumable.NONCONSUMABLE,0.99)));
	
	public static string SUIT_DARKBLUE_ID = "suitdarkblue";
	public static LifetimeVG SUIT_DARKBLUE = new LifetimeVG("Darkblue suit", "Unlock the Darkblue suit", SUIT_DARKBLUE_ID ,
	                 new PurchaseWithMarket(new MarketItem(SUIT_DARKBLUE_ID,MarketItem.Consumable.NONCONSUMABLE,0.99)));
	
	public static string SUIT_PHOENIX_ID = "suitphoenix";
	public static LifetimeVG SUIT_PHOENIX = new LifetimeVG("Phoenix suit", "Unlock the Phoenix suit", SUIT_PHOENIX_ID ,
	                new PurchaseWithMarket(new MarketItem(SUIT_PHOENIX_ID,MarketItem.Consumable.NONCONSUMABLE,0.99)));

	public static string UNLOCK_TRACK2_ID = "unlocktrack2";
	/// <summary>
	/// Single tracks cost 0.69 each; unlocking all eight from 2 to 9 singly costs 5.52 against 1.19
	/// for the bundle.
	/// </summary>
	public static LifetimeVG UNLOCK_TRACK2 = new LifetimeVG("Unlock Track 2", "Unlock the Track 2", UNLOCK_TRACK2_ID ,
	                                                           new PurchaseWithMarket(new MarketItem(UNLOCK_TRACK2_ID,MarketItem.Consumable.NONCONSUMABLE,0.69)));

	public static string UNLOCK_TRACK3_ID = "unlocktrack3";
	public static LifetimeVG UNLOCK_TRACK3 = new LifetimeVG("Unlock Track 3", "Unlock the Track 3", UNLOCK_TRACK3_ID ,
	                                                        new PurchaseWithMarket(new MarketItem(UNLOCK_TRACK3_ID,MarketItem.Consumable.NONCONSUMABLE,0.69)));

	public static string UNLOCK_TRACK4_ID = "unlocktrack4";
	public static LifetimeVG UNLOCK_TRACK4 = new LifetimeVG("Unlock Track 4", "Unlock the Track 4", UNLOCK_TRACK4_ID ,
	                                                        new PurchaseWithMarket(new MarketItem(UNLOCK_TRACK4_ID,MarketItem.Consumable.NONCONSUMABLE,0.69)));

	public static string UNLOCK_TRACK5_ID = "unlocktrack5";
	public static LifetimeVG UNLOCK_TRACK5 = new LifetimeVG("Unlock Track 5", "Unlock the Track 5", UNLOCK_TRACK5_ID ,
	                                                        new PurchaseWithMarket(new MarketItem(UNLOCK_TRACK5_ID,MarketItem.Consumable.NONCONSUMABLE,0.69)));

	public static string UNLOCK_TRACK6_ID = "unlocktrack6";
	public static LifetimeVG UNLOCK_TRACK6 = new LifetimeVG("Unlock Track 6", "Unlock the Track 6", UNLOCK_TRACK6_ID ,
	                                                        new PurchaseWithMarket(new MarketItem(UNLOCK_TRACK6_ID,MarketItem.Consumable.NONCONSUMABLE,0.69)));

	public static string UNLOCK_TRACK7_ID = "unlocktrack7";
	public static LifetimeVG UNLOCK_TRACK7 = new LifetimeVG("Unlock Track 7", "Unlock the Track 7", UNLOCK_TRACK7_ID ,
	                                                        new PurchaseWithMarket(new MarketItem(UNLOCK_TRACK7_ID,MarketItem.Consumable.NONCONSUMABLE,0.69)));

	public static string UNLOCK_TRACK8_ID = "unlocktrack8";
	public static LifetimeVG UNLOCK_TRACK8 = new LifetimeVG("Unlock Track 8", "Unlock the Track 8", UNLOCK_TRACK8_ID ,
	                                                        new PurchaseWithMarket(new MarketItem(UNLOCK_TRACK8_ID,MarketItem.Consumable.NONCONSUMABLE,0.69)));

	public static string UNLOCK_TRACK9_ID = "unlocktrack9";
	public static LifetimeVG UNLOCK_TRACK9 = new LifetimeVG("Unlock Track 9", "Unlock the Track 9", UNLOCK_TRACK9_ID ,
	                                                        new PurchaseWithMarket(new MarketItem(UNLOCK_TRACK9_ID,MarketItem.Consumable.NONCONSUMABLE,0.69)));
	

	public static string UNLOCK_SOCHI_ID = "unlocksochi";
	/// <summary>
	/// The Sochi track is not covered by the track 2 to 9 list and has its own price.
	/// </summary>
	public static LifetimeVG UNLOCK_SOCHI = new LifetimeVG("Unlock Sochi Track", "Unlock the Sochi Track", UNLOCK_SOCHI_ID,
	                                                             new PurchaseWithMarket(new MarketItem(UNLOCK_SOCHI_ID,MarketItem.Consumable.NONCONSUMABLE,0.99)));

}
