// Stand-in for the Soomla store (billing service): it answers unpaid. A purchase starts and then the
// market cancels it; every balance is 0 and restoring finds nothing. Only a test's own call to
// StoreInventory.GiveItem gives an item, and then the purchase events go out as for a real purchase.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Soomla.Store
{
	public interface IStoreAssets
	{
		int GetVersion();
		VirtualCurrency[] GetCurrencies();
		VirtualGood[] GetGoods();
		VirtualCurrencyPack[] GetCurrencyPacks();
		VirtualCategory[] GetCategories();
	}

	public class MarketItem
	{
		public enum Consumable { NONCONSUMABLE, CONSUMABLE, SUBSCRIPTION }

		public string ProductId;
		public Consumable consumable;
		public double Price;

		public MarketItem(string productId, Consumable consumable, double price)
		{
			ProductId = productId;
			this.consumable = consumable;
			Price = price;
		}
	}

	public class PurchaseType { }

	public class PurchaseWithMarket : PurchaseType
	{
		public MarketItem MarketItem;
		public PurchaseWithMarket(MarketItem marketItem) { MarketItem = marketItem; }
	}

	public class VirtualItem
	{
		public string Name;
		public string Description;
		public string ItemId;

		protected VirtualItem(string name, string description, string itemId)
		{
			Name = name;
			Description = description;
			ItemId = itemId;
		}
	}

	public class PurchasableVirtualItem : VirtualItem
	{
		public PurchaseType PurchaseType;

		protected PurchasableVirtualItem(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId)
		{
			PurchaseType = purchaseType;
		}
	}

	public class VirtualGood : PurchasableVirtualItem
	{
		protected VirtualGood(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType) { }
	}

	public class LifetimeVG : VirtualGood
	{
		public LifetimeVG(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType) { }
	}

	public class EquippableVG { }

	public class UpgradeVG { }

	public class VirtualCurrency { }

	public class VirtualCurrencyPack { }

	public class VirtualCategory { }

	public static class StoreEvents
	{
		public static event Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase;
		public static event Action<PurchasableVirtualItem> OnMarketRefund;
		public static event Action<PurchasableVirtualItem, string> OnItemPurchased;
		public static event Action<EquippableVG> OnGoodEquipped;
		public static event Action<EquippableVG> OnGoodUnEquipped;
		public static event Action<VirtualGood, UpgradeVG> OnGoodUpgrade;
		public static event Action OnBillingSupported;
		public static event Action OnBillingNotSupported;
		public static event Action<PurchasableVirtualItem> OnMarketPurchaseStarted;
		public static event Action<PurchasableVirtualItem> OnItemPurchaseStarted;
		public static event Action<string> OnUnexpectedErrorInStore;
		public static event Action<VirtualCurrency, int, int> OnCurrencyBalanceChanged;
		public static event Action<VirtualGood, int, int> OnGoodBalanceChanged;
		public static event Action<PurchasableVirtualItem> OnMarketPurchaseCancelled;
		public static event Action OnRestoreTransactionsStarted;
		public static event Action<bool> OnRestoreTransactionsFinished;
		public static event Action OnSoomlaStoreInitialized;
		public static event Action<List<MarketItem>> OnMarketItemsRefreshFinished;
		public static event Action OnIabServiceStarted;
		public static event Action OnIabServiceStopped;

		internal static void SoomlaStoreInitialized() { if (OnSoomlaStoreInitialized != null) OnSoomlaStoreInitialized(); }
		internal static void MarketPurchaseStarted(PurchasableVirtualItem item) { if (OnMarketPurchaseStarted != null) OnMarketPurchaseStarted(item); }
		internal static void MarketPurchaseCancelled(PurchasableVirtualItem item) { if (OnMarketPurchaseCancelled != null) OnMarketPurchaseCancelled(item); }
		internal static void MarketPurchase(PurchasableVirtualItem item) { if (OnMarketPurchase != null) OnMarketPurchase(item, string.Empty, new Dictionary<string, string>()); }
		internal static void GoodBalanceChanged(VirtualGood good, int balance, int added) { if (OnGoodBalanceChanged != null) OnGoodBalanceChanged(good, balance, added); }
		internal static void RestoreTransactionsStarted() { if (OnRestoreTransactionsStarted != null) OnRestoreTransactionsStarted(); }
		internal static void RestoreTransactionsFinished(bool success) { if (OnRestoreTransactionsFinished != null) OnRestoreTransactionsFinished(success); }
	}

	public static class SoomlaStore
	{
		internal static Dictionary<string, VirtualGood> goods = new Dictionary<string, VirtualGood>();

		public static void Initialize(IStoreAssets storeAssets)
		{
			foreach (VirtualGood good in storeAssets.GetGoods())
				goods[good.ItemId] = good;
			Engine.Later(StoreEvents.SoomlaStoreInitialized);
		}

		// The market has no purchases of this player to give back.
		public static void RestoreTransactions()
		{
			Engine.Later(StoreEvents.RestoreTransactionsStarted);
			Engine.Later(() => StoreEvents.RestoreTransactionsFinished(true), 2);
		}
	}

	public static class StoreInventory
	{
		static Dictionary<string, int> balances = new Dictionary<string, int>();

		static VirtualGood Good(string itemId)
		{
			VirtualGood good;
			if (!SoomlaStore.goods.TryGetValue(itemId, out good))
				throw new ArgumentException("Couldn't find a VirtualItem with itemId: " + itemId);
			return good;
		}

		// The market purchase starts, then the player is not charged and the market cancels it.
		public static void BuyItem(string itemId)
		{
			VirtualGood good = Good(itemId);
			Debug.Log("Soomla market purchase of " + itemId + ": not paid");
			Engine.Later(() => StoreEvents.MarketPurchaseStarted(good));
			Engine.Later(() => StoreEvents.MarketPurchaseCancelled(good), 2);
		}

		public static int GetItemBalance(string itemId)
		{
			int balance;
			return balances.TryGetValue(itemId, out balance) ? balance : 0;
		}

		// For tests only: the item is given and reported as a market purchase.
		public static void GiveItem(string itemId, int amount)
		{
			VirtualGood good = Good(itemId);
			balances[itemId] = GetItemBalance(itemId) + amount;
			Engine.Later(() =>
			{
				StoreEvents.GoodBalanceChanged(good, balances[itemId], amount);
				StoreEvents.MarketPurchase(good);
			});
		}
	}
}
