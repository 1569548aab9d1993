/// <summary>
/// Offer to buy the Calandra planet.
/// </summary>
public class ScreenIAPCalandraUnlock : ScreenIAPUnlock 
{
	//== Screen Functions ===================================================================
	public ScreenIAPCalandraUnlock(SCREEN pId) : base(pId)
	{
		// This close flow is used by the base screen's back button, by Escape and by a finished
		// purchase.
		_closeFlow = FLOW.FLOW_CLOSE_IAP_CALANDRA_UNLOCK;
	}

	//--------------------------------------
	protected override void _buildOffers()
	{
		_addHeader("iap_unlock_calandra_header");
		// The single offer is centred at x 0, with its price taken from IAPPurchases.
		_addOffer(IAPPurchases.IAP_CALANDRA_UNLOCK, ASSET.iap_calandra_screenshot, ASSET.iap_price_button, IAPPurchases.getCalandraUnlockCost(), 0);
	}
}
