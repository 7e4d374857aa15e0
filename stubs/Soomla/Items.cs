// Working replacement of the Soomla store library for this game (the members the game calls), not the
// library itself: the catalogue's item kinds and the ways they are bought.
using System.Collections.Generic;
using System.Globalization;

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

	public abstract class VirtualItem
	{
		protected VirtualItem(string name, string description, string itemId)
		{
			Name = name;
			Description = description;
			ItemId = itemId;
		}

		public string Name { get; private set; }
		public string Description { get; private set; }
		public string ItemId { get; private set; }

		internal abstract void Give(int amount);
		internal abstract void Take(int amount);
	}

	public class VirtualCurrency : VirtualItem
	{
		public VirtualCurrency(string name, string description, string itemId) : base(name, description, itemId) { }

		internal override void Give(int amount) { Change(amount); }
		internal override void Take(int amount) { Change(-amount); }

		void Change(int amount)
		{
			int old = InventoryStorage.GetBalance(ItemId);
			int balance = System.Math.Max(0, old + amount);
			InventoryStorage.SetBalance(ItemId, balance);
			StoreEvents.OnCurrencyBalanceChanged?.Invoke(this, balance, balance - old);
		}
	}

	public abstract class PurchasableVirtualItem : VirtualItem
	{
		protected PurchasableVirtualItem(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId)
		{
			PurchaseType = purchaseType;
			purchaseType.AssociatedItem = this;
		}

		public PurchaseType PurchaseType { get; private set; }

		public bool CanAfford() { return PurchaseType.CanAfford(); }
	}

	/// <summary>Gives its currency amount of its currency, once per pack given.</summary>
	public class VirtualCurrencyPack : PurchasableVirtualItem
	{
		internal readonly int CurrencyAmount;
		internal readonly string CurrencyItemId;

		public VirtualCurrencyPack(string name, string description, string itemId, int currencyAmount, string currencyItemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType)
		{
			CurrencyAmount = currencyAmount;
			CurrencyItemId = currencyItemId;
		}

		internal override void Give(int amount) { StoreInfo.GetItemByItemId(CurrencyItemId).Give(CurrencyAmount * amount); }
		internal override void Take(int amount) { StoreInfo.GetItemByItemId(CurrencyItemId).Take(CurrencyAmount * amount); }
	}

	public abstract class VirtualGood : PurchasableVirtualItem
	{
		protected VirtualGood(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType) { }

		internal override void Give(int amount) { SetBalance(InventoryStorage.GetBalance(ItemId) + amount); }
		internal override void Take(int amount) { SetBalance(InventoryStorage.GetBalance(ItemId) - amount); }

		protected void SetBalance(int balance)
		{
			int old = InventoryStorage.GetBalance(ItemId);
			balance = System.Math.Max(0, balance);
			InventoryStorage.SetBalance(ItemId, balance);
			StoreEvents.OnGoodBalanceChanged?.Invoke(this, balance, balance - old);
		}
	}

	/// <summary>Used up one at a time: its balance counts the units held.</summary>
	public class SingleUseVG : VirtualGood
	{
		public SingleUseVG(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType) { }
	}

	/// <summary>Owned once and for all: its balance is 0 or 1.</summary>
	public class LifetimeVG : VirtualGood
	{
		public LifetimeVG(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType) { }

		internal override void Give(int amount) { SetBalance(System.Math.Min(1, InventoryStorage.GetBalance(ItemId) + amount)); }
	}

	public class EquippableVG : LifetimeVG
	{
		public sealed class EquippingModel
		{
			public static readonly EquippingModel LOCAL = new EquippingModel();
			EquippingModel() { }
		}

		/// <summary>
		/// The equipping model argument is dropped here, while Soomla keeps it on the good. Apart
		/// from that, the good acts as a LifetimeVG with a balance of 0 or 1.
		/// </summary>
		public EquippableVG(EquippingModel equippingModel, string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType) { }
	}

	/// <summary>One level of a good's upgrade chain; giving it makes it the good's current upgrade.</summary>
	public class UpgradeVG : VirtualGood
	{
		public UpgradeVG(string goodItemId, string nextItemId, string prevItemId, string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType)
		{
			GoodItemId = goodItemId;
			NextItemId = nextItemId;
			PrevItemId = prevItemId;
		}

		public string GoodItemId { get; private set; }
		public string NextItemId { get; private set; }
		public string PrevItemId { get; private set; }

		internal override void Give(int amount)
		{
			var good = (VirtualGood)StoreInfo.GetItemByItemId(GoodItemId);
			InventoryStorage.SetUpgrade(GoodItemId, ItemId);
			StoreEvents.OnGoodUpgrade?.Invoke(good, this);
		}
	}

	public class VirtualCategory
	{
		internal readonly string Name;
		internal readonly List<string> GoodItemIds;

		public VirtualCategory(string name, List<string> goodItemIds)
		{
			Name = name;
			GoodItemIds = goodItemIds;
		}
	}

	public abstract class PurchaseType
	{
		internal PurchasableVirtualItem AssociatedItem;

		internal abstract bool CanAfford();
		internal abstract void Buy(string payload);
	}

	/// <summary>Bought with real money through the market's billing (see MarketBilling).</summary>
	public class PurchaseWithMarket : PurchaseType
	{
		readonly string productId;
		readonly double price;

		public PurchaseWithMarket(string productId, double price)
		{
			this.productId = productId;
			this.price = price;
		}

		public string GetPrice() { return price.ToString(CultureInfo.InvariantCulture); }

		internal override bool CanAfford() { return true; }

		/// <summary>
		/// Soomla gives the item and raises OnMarketPurchase once the market confirms a payment.
		/// This Buy never gives AssociatedItem, and once MarketBilling.Purchase returns it always
		/// raises OnMarketPurchaseCancelled. Listeners therefore see every market purchase as
		/// started and then cancelled.
		/// </summary>
		internal override void Buy(string payload)
		{
			StoreEvents.OnMarketPurchaseStarted?.Invoke(AssociatedItem);
			MarketBilling.Purchase(productId, price);
			StoreEvents.OnMarketPurchaseCancelled?.Invoke(AssociatedItem);
		}
	}

	/// <summary>Bought by paying Amount of the item TargetItemId (a currency in this game).</summary>
	public class PurchaseWithVirtualItem : PurchaseType
	{
		public PurchaseWithVirtualItem(string targetItemId, int amount)
		{
			TargetItemId = targetItemId;
			Amount = amount;
		}

		public string TargetItemId { get; private set; }
		public int Amount { get; private set; }

		internal override bool CanAfford() { return StoreInventory.GetItemBalance(TargetItemId) >= Amount; }

		internal override void Buy(string payload)
		{
			if (!CanAfford())
				throw new InsufficientFundsException(TargetItemId, Amount);
			StoreEvents.OnItemPurchaseStarted?.Invoke(AssociatedItem);
			StoreInfo.GetItemByItemId(TargetItemId).Take(Amount);
			AssociatedItem.Give(1);
			StoreEvents.OnItemPurchased?.Invoke(AssociatedItem, payload);
		}
	}
}
