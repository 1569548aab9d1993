// Stands in for the Soomla Store billing library (namespace Soomla.Store): only the members the
// game calls. It is no store. It keeps the goods given to SoomlaStore.Initialize, reports billing
// as supported (not supported when SoomlaStore.storeAbsent is set, or env var STORE_ABSENT=1),
// answers every purchase unpaid (OnMarketPurchaseCancelled) and never gives an item by itself.
//
// StoreInventory.GiveItem exists only in this stand-in, and ONLY TESTS MAY CALL IT: it is the one
// way an item becomes owned. It raises OnItemPurchased as a paid purchase would. No game code,
// setting, option or start calls it.
using System;
using System.Collections.Generic;
using System.Globalization;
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

	public class VirtualCurrency { }
	public class VirtualCurrencyPack { }
	public class VirtualCategory { }

	public abstract class PurchaseType { }

	public class MarketItem
	{
		public string ProductId;
		public double Price;
		public string MarketPriceAndCurrency;
		public string MarketCurrencyCode;
	}

	public class PurchaseWithMarket : PurchaseType
	{
		public MarketItem MarketItem;

		// The market's price is the given default price, in US dollars, e.g. "$1.99".
		public PurchaseWithMarket(string productId, double price)
		{
			MarketItem = new MarketItem();
			MarketItem.ProductId = productId;
			MarketItem.Price = price;
			MarketItem.MarketPriceAndCurrency = "$" + price.ToString("0.00", CultureInfo.InvariantCulture);
			MarketItem.MarketCurrencyCode = "USD";
		}
	}

	public abstract class PurchasableVirtualItem
	{
		public string Name;
		public string Description;
		public string ItemId;
		public PurchaseType PurchaseType;

		protected PurchasableVirtualItem(string name, string description, string itemId, PurchaseType purchaseType)
		{
			Name = name;
			Description = description;
			ItemId = itemId;
			PurchaseType = purchaseType;
		}
	}

	public abstract class VirtualGood : PurchasableVirtualItem
	{
		protected VirtualGood(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType) { }
	}

	public class LifetimeVG : VirtualGood
	{
		public LifetimeVG(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType) { }
	}

	//----------------------------------------------------

	public static class StoreEvents
	{
		public static Action OnBillingSupported = delegate { };
		public static Action OnBillingNotSupported = delegate { };
		public static Action<PurchasableVirtualItem> OnMarketPurchaseCancelled = delegate { };
		// Raised after the item is given, with the purchase's developer payload.
		public static Action<PurchasableVirtualItem, string> OnItemPurchased = delegate { };
	}

	public static class SoomlaStore
	{
		// Set by the host (or env var STORE_ABSENT=1) to run as a device without billing.
		public static bool storeAbsent = false;

		internal static VirtualGood[] goods = new VirtualGood[0];

		public static void Initialize(IStoreAssets storeAssets)
		{
			goods = storeAssets.GetGoods();

			if (Environment.GetEnvironmentVariable("STORE_ABSENT") == "1")
				storeAbsent = true;

			Debug.Log("[SoomlaStore](Initialize) " + goods.Length + " goods, billing " + (storeAbsent ? "not supported" : "supported"));

			if (storeAbsent)
				StoreEvents.OnBillingNotSupported();
			else
				StoreEvents.OnBillingSupported();
		}

		internal static VirtualGood getGood(string itemId)
		{
			foreach (VirtualGood good in goods)
			{
				if (good.ItemId == itemId)
					return good;
			}
			return null;
		}
	}

	public static class StoreInfo
	{
		public static PurchasableVirtualItem GetPurchasableItemWithProductId(string productId)
		{
			foreach (VirtualGood good in SoomlaStore.goods)
			{
				if (((PurchaseWithMarket)good.PurchaseType).MarketItem.ProductId == productId)
					return good;
			}
			return null;
		}
	}

	public static class StoreInventory
	{
		private static Dictionary<string, int> _balances = new Dictionary<string, int>();

		public static int GetItemBalance(string itemId)
		{
			int balance;
			_balances.TryGetValue(itemId, out balance);
			return balance;
		}

		public static void TakeItem(string itemId, int amount)
		{
			_balances[itemId] = Math.Max(0, GetItemBalance(itemId) - amount);
		}

		// No market here: every purchase comes back unpaid and the item is not given.
		public static void BuyItem(string itemId)
		{
			Debug.Log("[StoreInventory](BuyItem) " + itemId + " not paid: purchase cancelled");
			StoreEvents.OnMarketPurchaseCancelled(SoomlaStore.getGood(itemId));
		}

		// ONLY TESTS MAY CALL THIS (see the top of the file): gives the item as a paid purchase
		// would, then raises OnItemPurchased.
		public static void GiveItem(string itemId, int amount)
		{
			_balances[itemId] = GetItemBalance(itemId) + amount;
			Debug.Log("[StoreInventory](GiveItem) " + itemId + " balance " + _balances[itemId]);
			StoreEvents.OnItemPurchased(SoomlaStore.getGood(itemId), "");
		}
	}
}
