/*
 * Builds a popup listing purchased unlocks. It reads three unlock flags from RalnoTec's cloud
 * booleans, joins one localized line for each flag that is set, and shows that text under a
 * localized header. The tray layout, the bounce tweens and the closing match the other tray
 * popups: the yes button, accepted only while on top and OPEN, and Escape while on top both
 * dispatch the close-IAP-unlocked flow event. The list reflects the flags as they were when
 * _buildScreen ran.
 */
using System;
using UnityEngine;

//====================================================
//====================================================
public class ScreenIAPUnlocked : ScreenBase 
{
	//-- Display Ojbects ---------------------------
	private Element m_tray;

	//== Screen Functions ===================================================================
	public ScreenIAPUnlocked(SCREEN pId) : base(pId)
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
		
		m_tray.addElement(new TextLocalized(		"iap_unlocked_header",FONT.MilesFontGreen, TextAnchor.MiddleCenter, 0, 0, 0, 0, -164, -2, 0, 0, 0, .6f ));
		
		string unlockedString = string.Empty;
		// This lookup happens before any flag is checked and supplies only the scale and offsets
		// for the text element below. The element therefore takes its layout from the cc entry,
		// whichever items are unlocked.
		WMLocalizedData ld = RalnoTec.instance.localization.getTranslationData("iap_unlock_cc_unlocked");
		
		// Created with empty text; setText fills it once the list is built.
		TextElement unlockTextElement = m_tray.addElement(new TextElement(string.Empty, FONT.MilesFontGreen, TextAnchor.MiddleCenter, 0, 0, 0, 0, 10, -3, 0, 0, 0, .3f ));
		
		unlockTextElement.renderable.scaleX = unlockTextElement.renderable.scaleY = ld.scale;
		unlockTextElement.renderOffsetX = ld.offsetX;
		unlockTextElement.renderOffsetY = ld.offsetY;

		bool chaseUnlocked = RalnoTec.instance.getBool(CLOUD.BOOL_IAP_CHASE_UNLOCKED);
		bool calandraUnlocked = RalnoTec.instance.getBool(CLOUD.BOOL_IAP_CALANDRA_UNLOCKED);
		bool calpurniaUnlocked = RalnoTec.instance.getBool(CLOUD.BOOL_IAP_CALPURNIA_UNLOCKED);
		
		// Logs the three flags each time the screen is built.
		Debug.Log("THINGS CC: " + chaseUnlocked + " / calandra: " + calandraUnlocked + " / calpurnia:" + calpurniaUnlocked);

		// Lines are appended in a fixed order (chase, calandra, calpurnia), each followed by a
		// newline. For example, with chase and calpurnia set the text is the cc line, a newline,
		// the calpurnia line and a newline. With no flag set the text stays empty.
		if(chaseUnlocked)
		{
			ld = RalnoTec.instance.localization.getTranslationData("iap_unlock_cc_unlocked");
			unlockedString += ld.data + "\n";
		}
		
		if(calandraUnlocked)
		{
			ld = RalnoTec.instance.localization.getTranslationData("iap_unlock_calandra_unlocked");
			unlockedString += ld.data + "\n";
		}	
		
		if(calpurniaUnlocked)
		{
			ld = RalnoTec.instance.localization.getTranslationData("iap_unlock_calpurnia_unlocked");
			unlockedString += ld.data + "\n";
		}		
		
		// A single setText call shows the whole list, including its trailing newline.
		unlockTextElement.setText(unlockedString);
		
		// The button hangs off the backing, so the tray tween carries it along with the text.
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
	 	// Clicks are accepted only while on top and OPEN.
	 	if (!_isOnTop || _state != SCREEN_STATE.OPEN) return;
		RalnoTec.instance.sound.playClip("button_click", 1, true, false);
		ConstantsApp.dispatchFlowEvent(FLOW.FLOW_CLOSE_IAP_UNLOCKED);
	}

	//--------------------------------------
	protected override void _onEventInput(INPUT_TYPE pInput, INPUT_PHASE pPhase, WMPointer pPointer)
	{
		if (!_isOnTop) return;
		

		switch (pPhase)
		{
			case INPUT_PHASE.DOWN:
			{
				switch (pInput)
				{
					case INPUT_TYPE.INPUT_ESCAPE:
						ConstantsApp.dispatchFlowEvent(FLOW.FLOW_CLOSE_IAP_UNLOCKED);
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
