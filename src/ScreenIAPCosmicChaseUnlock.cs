using UnityEngine;

/// <summary>
/// Offer to buy Cosmic Chase, or the pack of all three paid planets.
/// </summary>
public class ScreenIAPCosmicChaseUnlock : ScreenIAPUnlock 
{
	//== Screen Functions ===================================================================
	public ScreenIAPCosmicChaseUnlock(SCREEN pId) : base(pId)
	{
		_closeFlow = FLOW.FLOW_CLOSE_IAP_CC_UNLOCK;
	}

	//--------------------------------------
	protected override void _buildOffers()
	{
		_addHeader("iap_unlock_cc_header");
		
		// Cosmic Chase on the left, the three-planet pack on the right.
		float posX = 170;
		
		_addOffer(IAPPurchases.IAP_CC_UNLOCK, ASSET.iap_cosmicchase_screenshot, ASSET.iap_price_button, IAPPurchases.getCCUnlockCost(), -posX);
		_addOffer(IAPPurchases.IAP_BUY3_UNLOCK, ASSET.iap_pack_screenshot, ASSET.iap_large_button, IAPPurchases.getBuy3UnlockCost(), posX);
		m_tray.addElement(new TextLocalized(		"iap_unlock_pack",FONT.MilesFontGreen, TextAnchor.MiddleCenter, 0, 0, 0, posX, 75, -3, 0, 0, 0, .4f ));
	}
}
