using System.Collections.Generic;
using UnityEngine;
using Soomla.Store;

/// <summary>
/// Base of the offers to buy a paid planet: a tray with the planet's screenshots and price buttons
/// (a button's data is its store item id), and a back button. A finished purchase of one of its
/// items updates the unlock flags, logs the payment and shows the unlocked notice; a cancelled one
/// leaves the offer open.
/// </summary>
public class ScreenIAPUnlock : ScreenBase 
{
	//-- Display Ojbects ---------------------------
	protected Element m_tray;
	private Element m_back;

	//-- Offer ---------------------------
	// Set by each screen's constructor; read only by the handlers, after the screen is built.
	protected FLOW _closeFlow;
	private List<string> _items = new List<string>();

	//== Screen Functions ===================================================================
	public ScreenIAPUnlock(SCREEN pId) : base(pId)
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
		m_back		= m_tray.addElement( new Element(	ASSET.mm_end_full_backing,		string.Empty ));
		
		_buildOffers();
		
		ButtonBase a = m_back.addElement(new ButtonBase(_tween, null, ASSET.mm_info_quit, string.Empty, 340, -245, -1, 0, 0, 0, 1 ));
		a.dispatcher.addEventListener(EVENT.CLICK, 				_onButtonBackClick);
		
		StoreEvents.OnItemPurchased += _onItemPurchased;
	}

	protected virtual void _buildOffers()
	{
	}

	//--------------------------------------
	protected void _addHeader(string pId)
	{
		m_tray.addElement(new TextLocalized(		pId,FONT.MilesFontGreen, TextAnchor.MiddleCenter, 0, 0, 0, 0, -164, -2, 0, 0, 0, .6f ));
	}

	//--------------------------------------
	protected void _addOffer(string pItem, ASSET pScreenshot, ASSET pButton, string pPrice, float pX)
	{
		_items.Add(pItem);
		m_tray.addElement(new Element(				pScreenshot,	string.Empty, pX, -20, -2 ));
		ButtonBase b = m_back.addElement(new ButtonBase(_tween, pItem, pButton, string.Empty, pX, 140, -1, 0, 0, 0, 1 ));
		b.dispatcher.addEventListener(EVENT.CLICK, 				_onButtonBuyClick);
		b.addElement(new TextElement(				pPrice, FONT.MilesFontGreen, TextAnchor.MiddleCenter, 0, 0, 0, 0, 0, -1, 0, 0, 0, .5f ));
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
		StoreInventory.BuyItem(pEvent.data.getString("data"));
	}

	//--------------------------------------
	private void _onButtonBackClick(WMEvent pEvent)
	{
	 	if (!_isOnTop || _state != SCREEN_STATE.OPEN) return;
		RalnoTec.instance.sound.playClip("button_click", 1, true, false);
		ConstantsApp.dispatchFlowEvent(_closeFlow);
	}

	//--------------------------------------
	private void _onItemPurchased(PurchasableVirtualItem pItem, string pPayload)
	{
		if (!_items.Contains(pItem.ItemId)) return;
		
		IAPPurchases.checkIAPUnlocks();
		DMOHelper.paymentAction(((PurchaseWithMarket)pItem.PurchaseType).MarketItem.Price.ToString(), pItem.ItemId, "durable");
		
		ConstantsApp.dispatchFlowEvent(_closeFlow);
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
						ConstantsApp.dispatchFlowEvent(_closeFlow);
					break;
				}
			} break;
		}
	}
}
