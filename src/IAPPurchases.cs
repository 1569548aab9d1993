/*
 * Store catalogue for the Soomla store, plus static helpers around it. It defines four lifetime
 * goods bought through the platform market, price and currency lookups by product id, and a check
 * that copies owned goods into RalnoTec's cloud unlock flags. Soomla reads the catalogue through
 * the IStoreAssets methods, and the static helpers query StoreInfo and StoreInventory for those
 * same ids.
 */
using Soomla.Store;

public class IAPPurchases : IStoreAssets 
{
	/// <summary>
	/// Item ids used for inventory balance checks. Each must match the item id given to the
	/// matching LifetimeVG below, or checkIAPUnlocks will never see the purchase.
	/// </summary>
	public const string IAP_CC_UNLOCK = "iap_cc_unlock";
	public const string IAP_CALANDRA_UNLOCK = "iap_calandra_unlock";
	public const string IAP_CALPURNIA_UNLOCK = "iap_calpurnia_unlock";
	public const string IAP_BUY3_UNLOCK = "iap_unlock_buy3";

    /// <summary>
    /// Market product ids, used for price lookups and attached to each good's PurchaseWithMarket.
    /// </summary>
    private const string _IAP_CC_ID = "milesfromtomorrowlandmissions.cosmicchase1";
    private const string _IAP_CALANDRA_ID = "milesfromtomorrowlandmissions.calandra";
    private const string _IAP_CALPURNIA_ID = "milesfromtomorrowlandmissions.calpurnia";
    private const string _IAP_BUY3_ID = "milesfromtomorrowlandmissions.buyallthreeplanets";

    /// <summary>
    /// Each LifetimeVG is bought once through the market at its listed price: 1.99 for each single
    /// unlock and 3.99 for the bundle.
    /// </summary>
    private static VirtualGood _IAP_CC_VG = new LifetimeVG(
        "Cosmic Chase", 							// name
        "Unlock Cosmic Chase.",						// description
        "iap_cc_unlock", 							// item id
        new PurchaseWithMarket(_IAP_CC_ID, 1.99));	// the way this virtual good is purchased
    private static VirtualGood _IAP_CALANDRA_VG = new LifetimeVG(
        "Calandra", 							// name
        "Unlock Calandra.",						// description
        "iap_calandra_unlock", 							// item id
        new PurchaseWithMarket(_IAP_CALANDRA_ID, 1.99));	// the way this virtual good is purchased
    private static VirtualGood _IAP_CALPURNIA_VG = new LifetimeVG(
        "Calpurnia", 							// name
        "Unlock Calpurnia.",						// description
        "iap_calpurnia_unlock", 							// item id
        new PurchaseWithMarket(_IAP_CALPURNIA_ID, 1.99));	// the way this virtual good is purchased
    private static VirtualGood _IAP_BUY3_VG = new LifetimeVG(
        "3 Planets", 							// name
        "Unlock all 3 planets.",						// description
        "iap_unlock_buy3", 							// item id
        new PurchaseWithMarket(_IAP_BUY3_ID, 3.99));	// the way this virtual good is purchased


	/// <summary>
	/// Version number reported to Soomla for this catalogue.
	/// </summary>
	public int GetVersion()
    {
        return 7;
    }

    public static string getCCUnlockCost()
    {
        PurchasableVirtualItem iapItem = StoreInfo.GetPurchasableItemWithProductId(_IAP_CC_ID);
        // Finds the good by market product id, casts its purchase type to PurchaseWithMarket and
        // returns the market item's formatted price with currency. The other three cost getters
        // differ only in the product id.
        MarketItem mi = ((PurchaseWithMarket)iapItem.PurchaseType).MarketItem;
        return mi.MarketPriceAndCurrency;
    }

    public static string getCalandraUnlockCost()
    {
        PurchasableVirtualItem iapItem = StoreInfo.GetPurchasableItemWithProductId(_IAP_CALANDRA_ID);
        MarketItem mi = ((PurchaseWithMarket)iapItem.PurchaseType).MarketItem;
        return mi.MarketPriceAndCurrency;
    }

    public static string getCalpurniaUnlockCost()
    {
        PurchasableVirtualItem iapItem = StoreInfo.GetPurchasableItemWithProductId(_IAP_CALPURNIA_ID);
        MarketItem mi = ((PurchaseWithMarket)iapItem.PurchaseType).MarketItem;
        return mi.MarketPriceAndCurrency;
    }

    public static string getBuy3UnlockCost()
    {
        PurchasableVirtualItem iapItem = StoreInfo.GetPurchasableItemWithProductId(_IAP_BUY3_ID);
        MarketItem mi = ((PurchaseWithMarket)iapItem.PurchaseType).MarketItem;
        return mi.MarketPriceAndCurrency;
    }

    public static string getCurrencyCode()
    {
        // The currency code is read from the bundle product's market item.
        PurchasableVirtualItem iapItem = StoreInfo.GetPurchasableItemWithProductId(_IAP_BUY3_ID);
        MarketItem mi = ((PurchaseWithMarket)iapItem.PurchaseType).MarketItem;
        return mi.MarketCurrencyCode;
    }

    public static bool checkIAPUnlocks()
    {
    	bool retVal = false;

    	// Each setBool writes whether the item balance is above 0. The branch runs, and the result
    	// becomes true, when RalnoTec's setBool returns true.
    	if( RalnoTec.instance.setBool(CLOUD.BOOL_IAP_CHASE_UNLOCKED, StoreInventory.GetItemBalance(IAP_CC_UNLOCK) > 0) )
    	{
    		UnityEngine.Debug.Log("Test Unlock Cosmic Chase Successful!");
    		retVal = true;
    	}
    	if( RalnoTec.instance.setBool(CLOUD.BOOL_IAP_CALANDRA_UNLOCKED, StoreInventory.GetItemBalance(IAP_CALANDRA_UNLOCK) > 0) )
    	{
    		UnityEngine.Debug.Log("Test Unlock Calandra Successful!");
    		retVal = true;
    	}
    	if( RalnoTec.instance.setBool(CLOUD.BOOL_IAP_CALPURNIA_UNLOCKED, StoreInventory.GetItemBalance(IAP_CALPURNIA_UNLOCK) > 0) )
    	{
    		UnityEngine.Debug.Log("Test Unlock Calpurnia Successful!");
    		retVal = true;
    	}

        // Checked after the single unlocks, so owning the bundle overrides them. With a
        // single-unlock balance of 0 and a bundle balance of 1, that flag is first written false
        // and then true.
        bool isBuy3 = StoreInventory.GetItemBalance(IAP_BUY3_UNLOCK) > 0;
        if(isBuy3)
        {
            UnityEngine.Debug.Log("Test Unlock buy3 Successful!");
            RalnoTec.instance.setBool(CLOUD.BOOL_IAP_CHASE_UNLOCKED, true);
            RalnoTec.instance.setBool(CLOUD.BOOL_IAP_CALANDRA_UNLOCKED, true);
            RalnoTec.instance.setBool(CLOUD.BOOL_IAP_CALPURNIA_UNLOCKED, true);
            retVal = true;
        }

    	return retVal;
    }

    /// <summary>
    /// No virtual currencies, currency packs or categories are defined; only the four goods are
    /// offered.
    /// </summary>
    public VirtualCurrency[] GetCurrencies() {
        return new VirtualCurrency[]{};
    }

    public VirtualGood[] GetGoods() {
        return new VirtualGood[] { _IAP_CC_VG, _IAP_CALANDRA_VG, _IAP_CALPURNIA_VG, _IAP_BUY3_VG};
    }

    public VirtualCurrencyPack[] GetCurrencyPacks() 
    {
        return new VirtualCurrencyPack[] {};
    }

    public VirtualCategory[] GetCategories() 
    {
        return new VirtualCategory[] {};
    }
}
