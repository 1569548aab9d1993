/*
 * Builds an options tray with music and sound-effect toggles, a parents button, a done button and,
 * when ConstantsApp.OPTION_DEBUG_BUTTONS is set, debug buttons that clear or unlock save data.
 * Each toggle writes a stored cloud flag, passes the result to the sound system, saves, then
 * rewrites both toggle labels from the sound system's mute state through _solveButtonTexts. The
 * label elements are kept in fields for that rewrite, so _solveButtonTexts needs _buildScreen to
 * have assigned them first. Done and Escape dispatch the close-options flow event, while the
 * parents and debug buttons dispatch other flow events.
 */
using UnityEngine;

//====================================================
//====================================================
public class ScreenOptions : ScreenBase 
{
	//-- Display Ojbects ---------------------------
	private Element m_tray;
	/// <summary>
	/// Label of the music toggle, kept so _solveButtonTexts can rewrite it after each change.
	/// </summary>
	private TextElement m_musicText;
	private TextElement m_sfxText;

	//== Screen Functions ===================================================================
	public ScreenOptions(SCREEN pId) : base(pId)
	{ }

	//--------------------------------------
	public override void dispose()
	{
		m_tray = null;
		m_musicText = null;
		m_sfxText = null;
		base.dispose();
	}

	//--------------------------------------
	protected override void _buildScreen()
	{
		DMOHelper.pageView("options");
		
		m_tray 		= addElement(new Element(					ASSET.mm_end_full_backing,		string.Empty, 0, 0, 0, 0, 0, 0, 1f, 0, 0, 0));
		
		float bigButtonX = 130;
		// With this base of -27, the title offset is -172 and the done button y is 168.
		float headerBaseY = -27;

		m_tray.addElement(new TextLocalized("op_options", 		FONT.MilesFontGreen, TextAnchor.MiddleCenter, 0, 0, 0, 0, headerBaseY - 145, -2, 0, 0, 0, .65f ));
		
		
		ButtonBase doneButton = m_tray.addElement(new ButtonBase(	_tween, 
																	null, 
																	ASSET.mm_end_skip, 
																	string.Empty, 
																	0, 
																	headerBaseY + 195, 
																	-2, 0, 0, 0, 1 ));
		doneButton.dispatcher.addEventListener(		EVENT.CLICK, _onButtonDoneClick);
		doneButton.addElement(						new TextLocalized("op_done", 				FONT.MilesFontGreen, TextAnchor.MiddleCenter, 0, 0, 0, 0, 0, -1, 0, 0, 0, .5f ));
		
		// The base becomes 13, so music and sfx sit at y -27 with x -130 and 130, and parents sits
		// at (0, 53).
		headerBaseY += 40;
		
		m_musicText 	= _addOptionsButton(_onMusicButtonClick, 	m_tray, "op_music_on",	-bigButtonX, headerBaseY - 40);
		m_sfxText 		= _addOptionsButton(_onSfxButtonClick, 		m_tray, "op_sfx_on",	bigButtonX, headerBaseY - 40);
		_addOptionsButton(_onParentsButtonClick, 	m_tray, "op_parents",	0, headerBaseY + 40);
		
		// The debug buttons share the parents row, 100 further out than the toggles: x -230 and
		// 230, y 53.
		if(ConstantsApp.OPTION_DEBUG_BUTTONS)
		{
			_addOptionsButton(_onDebugClearClick, 		m_tray, "op_debug_clear_save",	-bigButtonX-100, headerBaseY + 40);
			_addOptionsButton(_onDebugUnlockClick, 		m_tray, "op_debug_unlock_all",	bigButtonX+100, headerBaseY + 40);
		}

		// Must run after both label fields are set. It replaces the on-state keys given at
		// creation with ones that match the current mute state.
		_solveButtonTexts();
	}
	
	//--------------------------------------
	private TextElement _addOptionsButton(WMEventDispatcher.EventDelegate pButtonFunc, Element pParent, string pText, float pX, float pY)
	{
		// Every options button uses the mm_end_skip art. The label child is returned so callers
		// can keep it, as the music and sfx toggles do.
		ButtonBase myButton = pParent.addElement(new ButtonBase(_tween, null, ASSET.mm_end_skip, string.Empty, pX, pY, -2, 0, 0, 0, 1 ));
		myButton.dispatcher.addEventListener(EVENT.CLICK, pButtonFunc);
		return myButton.addElement(new TextLocalized(pText, FONT.MilesFontGreen, TextAnchor.MiddleCenter, 0, 0, 0, -5, 0, -1, 0, 0, 0, .45f ));
	}
	
	protected override void _onViewportResize()
	{
	}
	
	private void _solveButtonTexts()
	{
		string buttonText = string.Empty;
		
		// Each label follows its own mute flag: a muted channel shows the off key, otherwise the
		// on key.
		if(RalnoTec.instance.sound.mutedSfx)
			buttonText = "op_sfx_off";
		else
			buttonText = "op_sfx_on";

		m_sfxText.setText(buttonText);
		
		if(RalnoTec.instance.sound.mutedMusic)
			buttonText = "op_music_off";
		else
			buttonText = "op_music_on";
		
		m_musicText.setText(buttonText);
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
	private void _onButtonDoneClick(WMEvent pEvent)
	{
	 	if (!_isOnTop || _state != SCREEN_STATE.OPEN) return;
		RalnoTec.instance.sound.playClip("button_click", 1, true, false);
		ConstantsApp.dispatchFlowEvent(FLOW.FLOW_CLOSE_OPTIONS);
	}
	
	//--------------------------------------
	private void _onAboutButtonClick(WMEvent pEvent)
	{
	 	if (!_isOnTop || _state != SCREEN_STATE.OPEN) return;
		ConstantsApp.dispatchFlowEvent(FLOW.FLOW_OPEN_ABOUT);
	}
	
	//--------------------------------------
	private void _onSfxButtonClick(WMEvent pEvent)
	{
	 	if (!_isOnTop || _state != SCREEN_STATE.OPEN) return;
		// The new flag is the opposite of the sound system's current sfx mute state; for example,
		// mutedSfx true writes false. Whatever setBool returns is what setMuteSfx receives. Saving
		// follows, then the labels are rewritten.
		RalnoTec.instance.sound.setMuteSfx(RalnoTec.instance.setBool(CLOUD.BOOL_SOUND_OFF, !RalnoTec.instance.sound.mutedSfx));
		SaveData.instance.save();
		_solveButtonTexts();
	}
	
	//--------------------------------------
	private void _onMusicButtonClick(WMEvent pEvent)
	{
	 	if (!_isOnTop || _state != SCREEN_STATE.OPEN) return;
		// Unlike sfx, the new value comes from toggling the stored BOOL_MUSIC_OFF flag itself
		// rather than from the sound system's current state.
		RalnoTec.instance.sound.setMuteMusic(RalnoTec.instance.toggleBool(CLOUD.BOOL_MUSIC_OFF));
		SaveData.instance.save();
		_solveButtonTexts();
	}
	
	//--------------------------------------
	private void _onDebugClearClick(WMEvent pEvent)
	{
		// Debug reset: clears save data, then, depending on the two ConstantsApp switches, the
		// three cloud unlock flags and the four store items, before returning to the splash flow.
		SaveData.instance.clearSaveData();
		
		if(ConstantsApp.OPTION_DEBUG_BUTTONS_CLEAR_CLOUD_IAP)
		{
			RalnoTec.instance.setBool(CLOUD.BOOL_IAP_CALANDRA_UNLOCKED, false);
			RalnoTec.instance.setBool(CLOUD.BOOL_IAP_CHASE_UNLOCKED, false);
			RalnoTec.instance.setBool(CLOUD.BOOL_IAP_CALPURNIA_UNLOCKED, false);
		}
		
		if(ConstantsApp.OPTION_DEBUG_BUTTONS_CLEAR_DB_IAP)
		{
			// Soomla's StoreInventory.TakeItem removes the given amount of an item from the store
			// inventory, here one of each.
			Soomla.Store.StoreInventory.TakeItem("iap_calandra_unlock", 1);
			Soomla.Store.StoreInventory.TakeItem("iap_cc_unlock", 1);
			Soomla.Store.StoreInventory.TakeItem("iap_calpurnia_unlock", 1);
			Soomla.Store.StoreInventory.TakeItem("iap_unlock_buy3", 1);
		}
		
		ConstantsApp.dispatchFlowEvent(FLOW.FLOW_WORLD_SEL_TO_SPLASH);
	}
	
	//--------------------------------------
	private void _onDebugUnlockClick(WMEvent pEvent)
	{
		// Unlocks everything in save data, then returns to the splash flow just as the clear
		// button does.
		SaveData.instance.unlockAll();
		ConstantsApp.dispatchFlowEvent(FLOW.FLOW_WORLD_SEL_TO_SPLASH);
	}
	
	//--------------------------------------
	private void _onParentsButtonClick(WMEvent pEvent)
	{
	 	if (!_isOnTop || _state != SCREEN_STATE.OPEN) return;
		// The value 15 is stored before the age-gate flow event is dispatched, so it is already in
		// place when that flow runs.
		RalnoTec.instance.setInt(CLOUD.INT_AGE_GATE_FLOW, 15);
		ConstantsApp.dispatchFlowEvent(FLOW.FLOW_OPEN_AGE_GATE);
	}

	//--------------------------------------
	protected override void _onEventInput(INPUT_TYPE pInput, INPUT_PHASE pPhase, WMPointer pPointer)
	{
		// Ignored while another screen is on top; Escape on the DOWN phase closes the options
		// screen just as done does.
		if (!_isOnTop) return;
		

		switch (pPhase)
		{
			case INPUT_PHASE.DOWN:
			{
				switch (pInput)
				{
					case INPUT_TYPE.INPUT_ESCAPE:
						ConstantsApp.dispatchFlowEvent(FLOW.FLOW_CLOSE_OPTIONS);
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
