// Working replacement of the Soomla store library for this game (the members the game calls), not the
// library itself: the store's start, its catalogue, the inventory kept in PlayerPrefs, its events and
// the market billing, which here answers every purchase unpaid.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Soomla
{
	/// <summary>Balances and each good's current upgrade, kept as JSON under one PlayerPrefs key and written at every change.</summary>
	internal static class InventoryStorage
	{
		internal const string Key = "soomla.inventory";
		static Dictionary<string, int> balances;
		static Dictionary<string, string> upgrades;

		internal static void Load()
		{
			balances = new Dictionary<string, int>();
			upgrades = new Dictionary<string, string>();
			var json = new JSONObject(PlayerPrefs.GetString(Key, ""));
			var b = json["balances"];
			for (int k = 0; b != null && k < b.Count; k++)
				balances[b.keys[k]] = (int)b.list[k].i;
			var u = json["upgrades"];
			for (int k = 0; u != null && k < u.Count; k++)
				upgrades[u.keys[k]] = u.list[k].str;
		}

		static void Save()
		{
			var json = new JSONObject(JSONObject.Type.OBJECT);
			var b = new JSONObject(JSONObject.Type.OBJECT);
			foreach (var p in balances) b.AddField(p.Key, p.Value);
			var u = new JSONObject(JSONObject.Type.OBJECT);
			foreach (var p in upgrades) u.AddField(p.Key, p.Value);
			json.AddField("balances", b);
			json.AddField("upgrades", u);
			PlayerPrefs.SetString(Key, json.print());
		}

		internal static int GetBalance(string itemId)
		{
			if (balances == null) Load();
			return balances.TryGetValue(itemId, out var v) ? v : 0;
		}

		internal static void SetBalance(string itemId, int balance)
		{
			if (balances == null) Load();
			balances[itemId] = balance;
			Save();
		}

		internal static string GetUpgrade(string goodItemId)
		{
			if (upgrades == null) Load();
			return upgrades.TryGetValue(goodItemId, out var v) ? v : "";
		}

		internal static void SetUpgrade(string goodItemId, string upgradeItemId)
		{
			if (upgrades == null) Load();
			upgrades[goodItemId] = upgradeItemId;
			Save();
		}
	}
}

namespace Soomla.Store
{
	public class VirtualItemNotFoundException : Exception
	{
		public VirtualItemNotFoundException(string itemId) : base("No virtual item with id '" + itemId + "' in the store's catalogue.") { }
	}

	public class InsufficientFundsException : Exception
	{
		public InsufficientFundsException(string itemId, int amount) : base("Not enough '" + itemId + "': " + amount + " needed.") { }
	}

	/// <summary>The market's billing. It answers every purchase unpaid.</summary>
	public static class MarketBilling
	{
		internal static void Purchase(string productId, double price)
		{
			Debug.Log("[billing] " + productId + " (" + price + "): not paid");
		}
	}

	public static class SoomlaStore
	{
		public static bool Initialized { get; private set; }

		/// <summary>Reads the catalogue, loads the saved inventory afresh, then reports the store ready.</summary>
		public static void Initialize(IStoreAssets storeAssets)
		{
			StoreInfo.SetStoreAssets(storeAssets);
			InventoryStorage.Load();
			Initialized = true;
			StoreEvents.OnSoomlaStoreInitialized?.Invoke();
		}
	}

	public static class StoreInfo
	{
		public static List<VirtualCurrencyPack> CurrencyPacks = new List<VirtualCurrencyPack>();
		internal static List<VirtualCurrency> Currencies = new List<VirtualCurrency>();
		internal static List<VirtualGood> Goods = new List<VirtualGood>();
		internal static List<VirtualCategory> Categories = new List<VirtualCategory>();
		static Dictionary<string, VirtualItem> items = new Dictionary<string, VirtualItem>();

		internal static void SetStoreAssets(IStoreAssets assets)
		{
			Currencies = assets.GetCurrencies().ToList();
			Goods = assets.GetGoods().ToList();
			CurrencyPacks = assets.GetCurrencyPacks().ToList();
			Categories = assets.GetCategories().ToList();
			items = new Dictionary<string, VirtualItem>();
			foreach (var item in Currencies.Cast<VirtualItem>().Concat(Goods).Concat(CurrencyPacks))
				items[item.ItemId] = item;
		}

		public static VirtualItem GetItemByItemId(string itemId)
		{
			if (itemId == null || !items.TryGetValue(itemId, out var item))
				throw new VirtualItemNotFoundException(itemId);
			return item;
		}

		/// <summary>The upgrade with no previous one in the good's chain, or null if the good has none.</summary>
		public static UpgradeVG GetFirstUpgradeForVirtualGood(string goodItemId)
		{
			return Goods.OfType<UpgradeVG>().FirstOrDefault(u => u.GoodItemId == goodItemId && string.IsNullOrEmpty(u.PrevItemId));
		}
	}

	public static class StoreInventory
	{
		/// <summary>The saved balance of a currency or good; 0 for an item never given.</summary>
		public static int GetItemBalance(string itemId) { return InventoryStorage.GetBalance(itemId); }

		public static void GiveItem(string itemId, int amount) { StoreInfo.GetItemByItemId(itemId).Give(amount); }

		public static void TakeItem(string itemId, int amount) { StoreInfo.GetItemByItemId(itemId).Take(amount); }

		/// <summary>Buys the next upgrade in the good's chain; throws InsufficientFundsException when short of its price.</summary>
		public static void UpgradeGood(string goodItemId)
		{
			StoreInfo.GetItemByItemId(goodItemId);
			string current = GetGoodCurrentUpgrade(goodItemId);
			var next = current == ""
				? StoreInfo.GetFirstUpgradeForVirtualGood(goodItemId)
				: (UpgradeVG)StoreInfo.GetItemByItemId(((UpgradeVG)StoreInfo.GetItemByItemId(current)).NextItemId);
			if (next == null)
				throw new VirtualItemNotFoundException(goodItemId + " upgrade");
			next.PurchaseType.Buy("");
		}

		/// <summary>0 with no upgrade, else the current upgrade's place in its chain (1 for the first).</summary>
		public static int GetGoodUpgradeLevel(string goodItemId)
		{
			int level = 0;
			for (string id = GetGoodCurrentUpgrade(goodItemId); !string.IsNullOrEmpty(id); id = ((UpgradeVG)StoreInfo.GetItemByItemId(id)).PrevItemId)
				level++;
			return level;
		}

		/// <summary>The current upgrade's item id, or "" with none.</summary>
		public static string GetGoodCurrentUpgrade(string goodItemId) { return InventoryStorage.GetUpgrade(goodItemId); }
	}

	public static class StoreEvents
	{
		public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase;
		public static Action<PurchasableVirtualItem> OnMarketRefund;
		public static Action<PurchasableVirtualItem, string> OnItemPurchased;
		public static Action<EquippableVG> OnGoodEquipped;
		public static Action<EquippableVG> OnGoodUnEquipped;
		public static Action<VirtualGood, UpgradeVG> OnGoodUpgrade;
		public static Action OnBillingSupported;
		public static Action OnBillingNotSupported;
		public static Action<PurchasableVirtualItem> OnMarketPurchaseStarted;
		public static Action<PurchasableVirtualItem> OnItemPurchaseStarted;
		public static Action<int> OnUnexpectedStoreError;
		public static Action<VirtualCurrency, int, int> OnCurrencyBalanceChanged;
		public static Action<VirtualGood, int, int> OnGoodBalanceChanged;
		public static Action<PurchasableVirtualItem> OnMarketPurchaseCancelled;
		public static Action OnRestoreTransactionsStarted;
		public static Action<bool> OnRestoreTransactionsFinished;
		public static Action OnSoomlaStoreInitialized;
		public static Action OnIabServiceStarted;
		public static Action OnIabServiceStopped;
	}
}
