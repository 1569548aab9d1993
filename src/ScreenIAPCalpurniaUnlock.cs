/// <summary>
/// Offer to buy the Calpurnia planet.
/// </summary>
public class ScreenIAPCalpurniaUnlock : ScreenIAPUnlock 
{
	//== Screen Functions ===================================================================
	public ScreenIAPCalpurniaUnlock(SCREEN pId) : base(pId)
	{
		// The base screen's back button, Escape and a finished purchase all close the screen
		// through this flow.
		_closeFlow = FLOW.FLOW_CLOSE_IAP_CALPURNIA_UNLOCK;
	}

	//--------------------------------------
	protected override void _buildOffers()
	{
		_addHeader("iap_unlock_calpurnia_header");
		// Placed at x 0, the one offer is centred on the tray; its price comes from IAPPurchases.
		_addOffer(IAPPurchases.IAP_CALPURNIA_UNLOCK, ASSET.iap_calpurnia_screenshot, ASSET.iap_price_button, IAPPurchases.getCalpurniaUnlockCost(), 0);
	}
}
