/*
 * Shows a popup tray with a backing image, a localized warning header and body, and a single yes
 * button. Opening and closing play a sound and bounce the tray in or out, and the base open or
 * close completion runs when the tween ends. The yes button and the Escape key both dispatch the
 * same close-IAP-info flow event, and both are ignored unless the screen is on top.
 */
using System;
using UnityEngine;

//====================================================
//====================================================
public class ScreenIAPInfo : ScreenBase 
{
	//-- Display Ojbects ---------------------------
	private Element m_tray;

	//== Screen Functions ===================================================================
	public ScreenIAPInfo(SCREEN pId) : base(pId)
	{ }

	//--------------------------------------
	public override void dispose()
	{
		base.dispose();
	}

	//--------------------------------------
	protected override void _buildScreen()
	{
		// The tray uses ASSET.NONE, so it only groups children; the open and close tweens move it,
		// and the backing, texts and button move with it.
		m_tray 		= addElement(new Element(			ASSET.NONE,						"LeaveAppTray", 0, -20, 0, 0, 0, 0, 1f, 0, 0, 0));  
		Element back= m_tray.addElement( new Element(	ASSET.mm_end_full_backing,		string.Empty ));
		
		m_tray.addElement(new TextLocalized(		"iap_warning_header",FONT.MilesFontGreen, TextAnchor.MiddleCenter, 0, 0, 0, 0, -164, -2, 0, 0, 0, .6f ));
		m_tray.addElement(new TextLocalized(		"iap_warning_info",FONT.MilesFontGreen, TextAnchor.MiddleCenter, 0, 0, 0, 0, -20, -3, 0, 0, 0, .4f ));
		
		// The button is parented to the backing rather than the tray, so it still follows the
		// tray's tween through the backing.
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
	 	// Clicks count only while this screen is on top and its state is OPEN; in any other state
	 	// the click does nothing.
	 	if (!_isOnTop || _state != SCREEN_STATE.OPEN) return;
		RalnoTec.instance.sound.playClip("button_click", 1, true, false);
		ConstantsApp.dispatchFlowEvent(FLOW.FLOW_CLOSE_IAP_INFO);
	}

	//--------------------------------------
	protected override void _onEventInput(INPUT_TYPE pInput, INPUT_PHASE pPhase, WMPointer pPointer)
	{
		// Input is dropped while another screen is on top, so Escape only closes the topmost
		// screen.
		if (!_isOnTop) return;
		

		switch (pPhase)
		{
			// Escape acts on the DOWN phase only, so one key press closes the screen once.
			case INPUT_PHASE.DOWN:
			{
				switch (pInput)
				{
					case INPUT_TYPE.INPUT_ESCAPE:
						ConstantsApp.dispatchFlowEvent(FLOW.FLOW_CLOSE_IAP_INFO);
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
