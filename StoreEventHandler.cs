/*
 * Connects Soomla store events to StoreManager and AdsManager. Constructing an instance subscribes
 * a handler to each listed StoreEvents event, and each handler either forwards an outcome or does
 * nothing. Market and in-store purchases report success with the item. A cancel or missing billing
 * reports a cancel. An unexpected store error reports a failure with no item. Store initialization
 * sets StoreManager.isInit and asks AdsManager to refresh its no-ads state.
 */
using UnityEngine;
using Soomla.Store;
using System.Collections.Generic;

public class StoreEventHandler {
	
	/// <summary>
	/// Nothing here unsubscribes. Each new instance adds its own full set of handlers, and every
	/// event then reaches each instance.
	/// </summary>
	public StoreEventHandler(){

		StoreEvents.OnMarketPurchase += onMarketPurchase;
		StoreEvents.OnMarketRefund += onMarketRefund;
		StoreEvents.OnItemPurchased += onItemPurchased;
		StoreEvents.OnGoodEquipped += onGoodEquipped;
		StoreEvents.OnGoodUnEquipped += onGoodUnequipped;
		StoreEvents.OnGoodUpgrade += onGoodUpgrade;
		StoreEvents.OnBillingSupported += onBillingSupported;
		StoreEvents.OnBillingNotSupported += onBillingNotSupported;
		StoreEvents.OnMarketPurchaseStarted += onMarketPurchaseStarted;
		StoreEvents.OnItemPurchaseStarted += onItemPurchaseStarted;
		StoreEvents.OnUnexpectedErrorInStore += onUnexpectedErrorInStore;
		StoreEvents.OnCurrencyBalanceChanged += onCurrencyBalanceChanged;
		StoreEvents.OnGoodBalanceChanged += onGoodBalanceChanged;
		StoreEvents.OnMarketPurchaseCancelled += onMarketPurchaseCancelled;
		StoreEvents.OnRestoreTransactionsStarted += onRestoreTransactionsStarted;
		StoreEvents.OnRestoreTransactionsFinished += onRestoreTransactionsFinished;
		StoreEvents.OnSoomlaStoreInitialized += onStoreControllerInitialized;
		StoreEvents.OnMarketItemsRefreshFinished += onMarketItemsRefreshFinished;
		StoreEvents.OnIabServiceStarted += onIabServiceStarted;
		StoreEvents.OnIabServiceStopped += onIabServiceStopped;
	}

	/// <summary>
	/// Both purchase events end in PurchaseComplete(true, item), so StoreManager sees one success
	/// path for either source.
	/// </summary>
	public void onMarketPurchase(PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra){
		StoreManager.GetInstance ().PurchaseComplete (true, pvi);
	}
	
	public void onMarketItemsRefreshFinished(List<MarketItem> marketItems){}
	
	
	public void onMarketRefund(PurchasableVirtualItem pvi){}
	
	public void onItemPurchased(PurchasableVirtualItem pvi, string payload){

		StoreManager.GetInstance ().PurchaseComplete (true, pvi);
	}
	
	public void onGoodEquipped(EquippableVG good){}
	
	public void onGoodUnequipped(EquippableVG good){}
	
	public void onGoodUpgrade(VirtualGood good, UpgradeVG currentUpgrade){}
	
	public void onBillingSupported(){}
	
	/// <summary>
	/// Missing billing support is reported to StoreManager as a cancel.
	/// </summary>
	public void onBillingNotSupported(){

		StoreManager.GetInstance ().PurchaseCancel ();
	}
	
	public void onMarketPurchaseStarted(PurchasableVirtualItem pvi){}
	
	public void onItemPurchaseStarted(PurchasableVirtualItem pvi){}

	public void onMarketPurchaseCancelled(PurchasableVirtualItem pvi){

		StoreManager.GetInstance ().PurchaseCancel ();
	}

	public void onUnexpectedErrorInStore(string message){

		// The message is dropped; StoreManager gets only a failure with a null item.
		StoreManager.GetInstance ().PurchaseComplete (false, null);
	}

	public void onCurrencyBalanceChanged(VirtualCurrency virtualCurrency, int balance, int amountAdded){}
	
	public void onGoodBalanceChanged(VirtualGood good, int balance, int amountAdded){}

	public void onRestoreTransactionsStarted(){

		StoreManager.GetInstance ().RestorePurchaseStarted ();
	}

	public void onRestoreTransactionsFinished(bool success){

		// The success flag is not passed on; StoreManager learns only that restoring ended.
		StoreManager.GetInstance ().RestorePurchaseFinished ();
	}
	
	public void onStoreControllerInitialized(){

		// isInit is set before RefreshNoAds runs, so the no-ads refresh happens with the store
		// already marked initialized.
		StoreManager.isInit = true;

		AdsManager.GetInstance ().RefreshNoAds ();
		
		Debug.Log ("Soomla Store Controller Intialized");
	}
	
	public void onIabServiceStarted(){}
	
	public void onIabServiceStopped(){}
}
