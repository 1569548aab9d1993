/*
 * Shows a popup that tells the user purchases are unavailable. It holds a header, a body text
 * chosen by store build, and one yes button on a backing inside a tween-animated tray. Opening and
 * closing play a sound and bounce the tray, then hand off to the base completion callbacks when
 * the tween ends. The yes button, accepted only while on top and OPEN, and an Escape DOWN while on
 * top both dispatch the close-IAP-unavailable flow event.
 */
using System;
using UnityEngine;

//====================================================
//====================================================
public class ScreenIAPUnavailable : ScreenBase 
{
	//-- Display Ojbects ---------------------------
	private Element m_tray;

	//== Screen Functions ===================================================================
	public ScreenIAPUnavailable(SCREEN pId) : base(pId)
	{ }

	//--------------------------------------
	public override void dispose()
	{
		base.dispose();
	}

	//--------------------------------------
	protected override void _buildScreen()
	{
		m_tray 		= addElement(new Element(			ASSET.NONE,						"LeaveAppTray", 0, -20, 0, 0, 0, 0, 1f, 0, 0, 0));  
		Element back= m_tray.addElement( new Element(	ASSET.mm_end_full_backing,		string.Empty ));
		
		m_tray.addElement(new TextLocalized(		"iap_unavailable_header",FONT.MilesFontGreen, TextAnchor.MiddleCenter, 0, 0, 0, 0, -164, -2, 0, 0, 0, .6f ));
		
		// At most one body text is added, picked by the first build check that passes in the order
		// Amazon, Google, iOS. If none passes, the tray shows only the header and the button.
		if(MimetiaSettings.IsAmazonBuild())
			m_tray.addElement(new TextLocalized(		"iap_unavailable_info_ama",FONT.MilesFontGreen, TextAnchor.MiddleCenter, 0, 0, 0, 0, -20, -3, 0, 0, 0, .4f ));
		else if (MimetiaSettings.IsGoogleBuild())
			m_tray.addElement(new TextLocalized(		"iap_unavailable_info_goo",FONT.MilesFontGreen, TextAnchor.MiddleCenter, 0, 0, 0, 0, -20, -3, 0, 0, 0, .4f ));
		else if (MimetiaSettings.IsIOSBuild())
			m_tray.addElement(new TextLocalized(		"iap_unavailable_info_ios",FONT.MilesFontGreen, TextAnchor.MiddleCenter, 0, 0, 0, 0, -20, -3, 0, 0, 0, .4f ));
		
		// Parented to the backing, so the tray tween moves it too; its click is the only listener
		// this screen adds.
		ButtonBase b = back.addElement(new ButtonBase(_tween, null, ASSET.mm_cytera_yes, string.Empty, 0, 140, -1, 0, 0, 0, 1 ));
		b.dispatcher.addEventListener(EVENT.CLICK, 				_onButtonYesClick);
	}

	protected override void _onViewportResize()
	{
	}

	//--------------------------------------
	protected override void _openScreen()
	{
		RalnoTec.instance.sound.playClip("screen_open", 1, true, false);
		// _onOpenComplete is chained to the bounce-in tween, so it runs only after the tray
		// finishes moving in.
		WMTweenUtils.easeBounceIn(m_tray, _tween, true, 0).onComplete(_onOpenComplete);
	}

	//--------------------------------------
	protected override void _closeScreen()
	{
		RalnoTec.instance.sound.playClip("screen_close", 1, true, false);
		WMTweenUtils.easeBounceOut(m_tray, _tween, false, 0).onComplete(_onCloseComplete);
	}

	//--------------------------------------
	protected override void _onCloseComplete(params System.Object[] pParams)
	{
		base._onCloseComplete();
	}

	//--------------------------------------
	private void _onButtonYesClick(WMEvent pEvent)
	{
	 	// Ignored unless the screen is on top and OPEN, so a click in any other state dispatches
	 	// nothing.
	 	if (!_isOnTop || _state != SCREEN_STATE.OPEN) return;
		RalnoTec.instance.sound.playClip("button_click", 1, true, false);
		ConstantsApp.dispatchFlowEvent(FLOW.FLOW_CLOSE_IAP_UNAVAILABLE);
	}

	//--------------------------------------
	protected override void _onEventInput(INPUT_TYPE pInput, INPUT_PHASE pPhase, WMPointer pPointer)
	{
		// Input while another screen is on top is ignored; only Escape on the DOWN phase acts, so
		// one press gives one close event.
		if (!_isOnTop) return;
		

		switch (pPhase)
		{
			case INPUT_PHASE.DOWN:
			{
				switch (pInput)
				{
					case INPUT_TYPE.INPUT_ESCAPE:
						ConstantsApp.dispatchFlowEvent(FLOW.FLOW_CLOSE_IAP_UNAVAILABLE);
					break;
				}
			} break;
		}
	}

	public override void update(float dt)
	{
		base.update(dt);
	}
}
