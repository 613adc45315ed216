/*
 * Connects the game to the Soomla store. The first instance survives scene loads and initialises
 * the store with StoreAssets on Start, and any later copy destroys itself. A purchase or a restore
 * raises MainMenu.forceLoadingScreen, and the complete, cancel and restore-finished handlers lower
 * it. Each successful purchase, and each owned good after a restore, goes through ApplyItem, which
 * turns the item id into its effect in the game.
 */
using UnityEngine;
using Soomla.Store;

/// <summary>
/// Buys, restores and applies the store's items. One instance survives scene loads.
/// </summary>
public class StoreManager : MonoBehaviour {

	public static bool isInit = false;

	private static StoreManager instance;

	private StoreEventHandler storeEventHandler;

	void Awake(){

		//Singleton Inizialization
		if (instance != null && instance != this) {
			Destroy (gameObject);
			return;
		} else {
			DontDestroyOnLoad(gameObject);
			instance = this;
		}
	}

	// Use this for initialization
	void Start () {
		storeEventHandler = new StoreEventHandler();
		SoomlaStore.Initialize(new StoreAssets());
	}

	public static StoreManager GetInstance(){
		return instance;
	}

	/// <summary>
	/// The loading window stays up until the store answers.
	/// </summary>
	public void PurchaseItem(string itemId){
		Debug.Log("Store Purchase " + itemId);
		MainMenu.forceLoadingScreen = true;
		StoreInventory.BuyItem(itemId);
	}

	public bool IsItemPurchased(string itemId){
		// An item counts as owned only when its balance is above zero.
		return StoreInventory.GetItemBalance(itemId) > 0;
	}

	public void RestorePurchase(){
		Debug.Log("Store Restore");
		MainMenu.forceLoadingScreen = true;
		SoomlaStore.RestoreTransactions();
	}

	public void PurchaseComplete(bool success, PurchasableVirtualItem item){
		MainMenu.forceLoadingScreen = false;

		// The loading flag is lowered before this check, so a failed purchase still releases the
		// menu.
		if(!success){
			Debug.Log("Store Purchase failed");
			return;
		}

		Debug.Log("Store Purchase complete " + item.ItemId);
		ApplyItem(item.ItemId);
	}

	public void PurchaseCancel(){
		Debug.Log("Store Purchase cancelled");
		MainMenu.forceLoadingScreen = false;
	}

	public void RestorePurchaseStarted(){
		MainMenu.forceLoadingScreen = true;
	}

	/// <summary>
	/// Every item owned is applied again.
	/// </summary>
	public void RestorePurchaseFinished(){
		Debug.Log("Store Restore finished");
		MainMenu.forceLoadingScreen = false;

		// The goods list comes from a new StoreAssets. Each good with a positive balance has its
		// effect applied again.
		foreach(VirtualGood good in new StoreAssets().GetGoods()){
			if(IsItemPurchased(good.ItemId)){
				ApplyItem(good.ItemId);
			}
		}
	}

	private void ApplyItem(string itemId){
		if(itemId == StoreAssets.NO_ADS_ID){
			AdsManager.GetInstance().RefreshNoAds();
		}else if(itemId == StoreAssets.UNLOCK_ALL_TRACKS_ID){
			TrackManager.UnlockAllTracks();
		}else if(itemId == StoreAssets.SUIT_LIGHT_ID || itemId == StoreAssets.SUIT_DARKBLUE_ID || itemId == StoreAssets.SUIT_PHOENIX_ID){
			MainMenu.GetInstance().refreshCharacterLock = true;
		}else{
			TrackManager.UnlockTrackByStoreId(itemId);
		}
	}
}
