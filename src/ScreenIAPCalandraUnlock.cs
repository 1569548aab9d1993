using UnityEngine;
using Soomla.Store;

/// <summary>
/// Offer to buy the Calandra planet: a screenshot, a price button that asks the store to buy it,
/// and a back button. A finished purchase updates the unlock flags, logs the payment and shows the
/// unlocked notice; a cancelled one leaves the offer open.
/// </summary>
public class ScreenIAPCalandraUnlock : ScreenBase 
{
	//-- Display Ojbects ---------------------------
	private Element m_tray;

	//== Screen Functions ===================================================================
	public ScreenIAPCalandraUnlock(SCREEN pId) : base(pId)
	{ }

	//--------------------------------------
	public override void dispose()
	{
		StoreEvents.OnItemPurchased -= _onItemPurchased;
		base.dispose();
	}

	//--------------------------------------
	protected override void _buildScreen()
	{
		m_tray 		= addElement(new Element(			ASSET.NONE,						"IAPUnlockTray", 0, -20, 0, 0, 0, 0, 1f, 0, 0, 0));  
		Element back= m_tray.addElement( new Element(	ASSET.mm_end_full_backing,		string.Empty ));
		
		m_tray.addElement(new TextLocalized(		"iap_unlock_calandra_header",FONT.MilesFontGreen, TextAnchor.MiddleCenter, 0, 0, 0, 0, -164, -2, 0, 0, 0, .6f ));
		m_tray.addElement(new Element(				ASSET.iap_calandra_screenshot,	string.Empty, 0, -20, -2 ));
		
		ButtonBase b = back.addElement(new ButtonBase(_tween, null, ASSET.iap_price_button, string.Empty, 0, 140, -1, 0, 0, 0, 1 ));
		b.dispatcher.addEventListener(EVENT.CLICK, 				_onButtonBuyClick);
		b.addElement(new TextElement(				IAPPurchases.getCalandraUnlockCost(), FONT.MilesFontGreen, TextAnchor.MiddleCenter, 0, 0, 0, 0, 0, -1, 0, 0, 0, .5f ));
		
		ButtonBase a = back.addElement(new ButtonBase(_tween, null, ASSET.mm_info_quit, string.Empty, 340, -245, -1, 0, 0, 0, 1 ));
		a.dispatcher.addEventListener(EVENT.CLICK, 				_onButtonBackClick);
		
		StoreEvents.OnItemPurchased += _onItemPurchased;
	}

	protected override void _onViewportResize()
	{
	}

	//--------------------------------------
	protected override void _openScreen()
	{
		RalnoTec.instance.sound.playClip("screen_open", 1, true, false);
		WMTweenUtils.easeBounceIn(m_tray, _tween, true, 0).onComplete(_onOpenComplete);
	}

	//--------------------------------------
	protected override void _closeScreen()
	{
		RalnoTec.instance.sound.playClip("screen_close", 1, true, false);
		WMTweenUtils.easeBounceOut(m_tray, _tween, false, 0).onComplete(_onCloseComplete);
	}

	//--------------------------------------
	private void _onButtonBuyClick(WMEvent pEvent)
	{
	 	if (!_isOnTop || _state != SCREEN_STATE.OPEN) return;
		RalnoTec.instance.sound.playClip("button_click", 1, true, false);
		StoreInventory.BuyItem(IAPPurchases.IAP_CALANDRA_UNLOCK);
	}

	//--------------------------------------
	private void _onButtonBackClick(WMEvent pEvent)
	{
	 	if (!_isOnTop || _state != SCREEN_STATE.OPEN) return;
		RalnoTec.instance.sound.playClip("button_click", 1, true, false);
		ConstantsApp.dispatchFlowEvent(FLOW.FLOW_CLOSE_IAP_CALANDRA_UNLOCK);
	}

	//--------------------------------------
	private void _onItemPurchased(PurchasableVirtualItem pItem, string pPayload)
	{
		if (pItem.ItemId != IAPPurchases.IAP_CALANDRA_UNLOCK) return;
		
		IAPPurchases.checkIAPUnlocks();
		DMOHelper.paymentAction(((PurchaseWithMarket)pItem.PurchaseType).MarketItem.Price.ToString(), pItem.ItemId, "durable");
		
		ConstantsApp.dispatchFlowEvent(FLOW.FLOW_CLOSE_IAP_CALANDRA_UNLOCK);
		ConstantsApp.dispatchFlowEvent(FLOW.FLOW_OPEN_IAP_UNLOCKED);
	}

	//--------------------------------------
	protected override void _onEventInput(INPUT_TYPE pInput, INPUT_PHASE pPhase, WMPointer pPointer)
	{
		if (!_isOnTop) return;

		switch (pPhase)
		{
			// Key-down only, so one key press closes the screen once.
			case INPUT_PHASE.DOWN:
			{
				switch (pInput)
				{
					case INPUT_TYPE.INPUT_ESCAPE:
						ConstantsApp.dispatchFlowEvent(FLOW.FLOW_CLOSE_IAP_CALANDRA_UNLOCK);
					break;
				}
			} break;
		}
	}
}
