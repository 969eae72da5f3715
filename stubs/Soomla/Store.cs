// Stand-in for the store SDK (billing), namespace Soomla.Store. There is no market here: items have
// no local price, and every purchase is answered unpaid (the market cancels). Only a test's own call
// of AnswerPaid can make it answer paid.
using System;
using System.Collections.Generic;

namespace Soomla.Store
{
	public interface IStoreAssets
	{
		int GetVersion();
		VirtualCurrency[] GetCurrencies();
		VirtualGood[] GetGoods();
		VirtualCurrencyPack[] GetCurrencyPacks();
		VirtualCategory[] GetCategories();
		LifetimeVG[] GetNonConsumableItems();
	}

	public class VirtualItemNotFoundException : Exception
	{
		public VirtualItemNotFoundException(string id) : base("Virtual item not found: " + id)
		{
		}
	}

	public abstract class PurchaseType
	{
	}

	public class MarketItem
	{
		public string ProductId;
		public double Price;
		/// <summary>The market's local price text; empty, as there is no market.</summary>
		public string MarketPriceAndCurrency = string.Empty;

		public MarketItem(string productId, double price)
		{
			ProductId = productId;
			Price = price;
		}
	}

	public class PurchaseWithMarket : PurchaseType
	{
		public MarketItem MarketItem;

		public PurchaseWithMarket(MarketItem marketItem)
		{
			MarketItem = marketItem;
		}
	}

	public class PurchaseWithVirtualItem : PurchaseType
	{
		public int Amount;
	}

	public abstract class VirtualItem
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

		public string ID { get { return ItemId; } }
	}

	public abstract class PurchasableVirtualItem : VirtualItem
	{
		public PurchaseType PurchaseType;

		protected PurchasableVirtualItem(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId)
		{
			PurchaseType = purchaseType;
		}
	}

	public abstract class VirtualGood : PurchasableVirtualItem
	{
		protected VirtualGood(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType)
		{
		}
	}

	public class SingleUseVG : VirtualGood
	{
		public SingleUseVG(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType)
		{
		}
	}

	public class LifetimeVG : VirtualGood
	{
		public LifetimeVG(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType)
		{
		}
	}

	public class VirtualCurrency : VirtualItem
	{
		public VirtualCurrency(string name, string description, string itemId) : base(name, description, itemId)
		{
		}
	}

	public class VirtualCurrencyPack : PurchasableVirtualItem
	{
		public VirtualCurrencyPack(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType)
		{
		}
	}

	public class VirtualCategory
	{
	}

	public static class StoreEvents
	{
		public static Action<PurchasableVirtualItem> OnMarketPurchaseCancelled = delegate { };
		public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase = delegate { };
		public static Action<PurchasableVirtualItem, string> OnItemPurchased = delegate { };

		/// <summary>Drops every handler; for tests.</summary>
		internal static void Reset()
		{
			OnMarketPurchaseCancelled = delegate { };
			OnMarketPurchase = delegate { };
			OnItemPurchased = delegate { };
			StoreInfo.items.Clear();
			StoreInventory.paid = false;
		}
	}

	public static class SoomlaStore
	{
		public static void Initialize(IStoreAssets storeAssets)
		{
			// Only goods and currency packs are registered here; currencies, categories and the
			// non-consumable list are ignored. Looking up a currency's id therefore throws, while
			// the library's StoreInfo also knows currencies.
			StoreInfo.items.Clear();
			foreach (VirtualGood good in storeAssets.GetGoods())
				StoreInfo.items.Add(good);
			foreach (VirtualCurrencyPack pack in storeAssets.GetCurrencyPacks())
				StoreInfo.items.Add(pack);
		}
	}

	public static class StoreInfo
	{
		internal static readonly List<PurchasableVirtualItem> items = new List<PurchasableVirtualItem>();

		public static VirtualItem GetItemByItemId(string itemId)
		{
			PurchasableVirtualItem item = items.Find(i => i.ItemId == itemId);
			if (item == null)
				throw new VirtualItemNotFoundException(itemId);
			return item;
		}

		public static PurchasableVirtualItem GetPurchasableItemWithProductId(string productId)
		{
			PurchasableVirtualItem item = items.Find(i => i.PurchaseType is PurchaseWithMarket && ((PurchaseWithMarket)i.PurchaseType).MarketItem.ProductId == productId);
			if (item == null)
				throw new VirtualItemNotFoundException(productId);
			return item;
		}
	}

	public static class StoreInventory
	{
		internal static bool paid;

		/// <summary>
		/// Makes the market answer the next purchases as paid; only a test calls this.
		/// </summary>
		internal static void AnswerPaid()
		{
			paid = true;
		}

		public static void BuyItem(string itemId)
		{
			PurchasableVirtualItem item = (PurchasableVirtualItem)StoreInfo.GetItemByItemId(itemId);
			// Every item takes this market path, even one priced in virtual currency, and no
			// balance changes. Both events are raised within this call. The library instead pays a
			// virtual-item price from the balance.
			if (!paid)
			{
				StoreEvents.OnMarketPurchaseCancelled(item);
				return;
			}
			StoreEvents.OnMarketPurchase(item, "stand-in token", new Dictionary<string, string>());
			StoreEvents.OnItemPurchased(item, string.Empty);
		}
	}
}
