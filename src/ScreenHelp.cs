/*
 * Builds the help tray and plays it in and out with a bounce tween and a sound. Pressing the back
 * button or Escape leaves closing to the flow event FLOW_CLOSE_HELP. Every element hangs off one
 * tray element, so a single tween moves the whole screen.
 */
using UnityEngine;

/// <summary>
/// How to play, opened from the pause menu: a picture and the controls on a tray, with a back
/// button.
/// </summary>
public class ScreenHelp : ScreenBase 
{
	//-- Display Ojbects ---------------------------
	private Element m_tray;

	//== Screen Functions ===================================================================
	public ScreenHelp(SCREEN pId) : base(pId)
	{ }

	//--------------------------------------
	public override void dispose()
	{
		base.dispose();
	}

	//--------------------------------------
	protected override void _buildScreen()
	{
		// Sitting 20 below centre, the tray is the only thing the open and close tweens move.
		m_tray 		= addElement(new Element(			ASSET.NONE,						"HelpTray", 0, -20, 0, 0, 0, 0, 1f, 0, 0, 0));  
		Element back= m_tray.addElement( new Element(	ASSET.mm_end_full_backing,		string.Empty ));
		
		m_tray.addElement(new TextLocalized(		"help_header",FONT.MilesFontGreen, TextAnchor.MiddleCenter, 0, 0, 0, 0, -164, -2, 0, 0, 0, .6f ));
		m_tray.addElement(new Element(				ASSET.mm_pause_help,			string.Empty, 0, -40, -2 ));
		m_tray.addElement(new TextLocalized(		"help_info",FONT.MilesFontGreen, TextAnchor.MiddleCenter, 0, 0, 0, 0, 80, -3, 0, 0, 0, .4f ));
		
		// The button hangs under the backing at its top right corner, so it moves with the tray.
		ButtonBase b = back.addElement(new ButtonBase(_tween, null, ASSET.mm_info_quit, string.Empty, 340, -245, -1, 0, 0, 0, 1 ));
		b.dispatcher.addEventListener(EVENT.CLICK, 				_onButtonBackClick);
	}

	protected override void _onViewportResize()
	{
	}

	//--------------------------------------
	protected override void _openScreen()
	{
		RalnoTec.instance.sound.playClip("screen_open", 1, true, false);
		// When the tween ends it calls _onOpenComplete, and only then does the back button check
		// below pass.
		WMTweenUtils.easeBounceIn(m_tray, _tween, true, 0).onComplete(_onOpenComplete);
	}

	//--------------------------------------
	protected override void _closeScreen()
	{
		RalnoTec.instance.sound.playClip("screen_close", 1, true, false);
		WMTweenUtils.easeBounceOut(m_tray, _tween, false, 0).onComplete(_onCloseComplete);
	}

	//--------------------------------------
	private void _onButtonBackClick(WMEvent pEvent)
	{
	 	// Clicks made while the screen is tweening, or while another screen covers it, are
	 	// ignored.
	 	if (!_isOnTop || _state != SCREEN_STATE.OPEN) return;
		RalnoTec.instance.sound.playClip("button_click", 1, true, false);
		ConstantsApp.dispatchFlowEvent(FLOW.FLOW_CLOSE_HELP);
	}

	//--------------------------------------
	protected override void _onEventInput(INPUT_TYPE pInput, INPUT_PHASE pPhase, WMPointer pPointer)
	{
		// Only being on top is checked here, not the OPEN state the back button needs.
		if (!_isOnTop) return;

		switch (pPhase)
		{
			// Key-down only, so one key press closes the screen once.
			case INPUT_PHASE.DOWN:
			{
				switch (pInput)
				{
					case INPUT_TYPE.INPUT_ESCAPE:
						ConstantsApp.dispatchFlowEvent(FLOW.FLOW_CLOSE_HELP);
					break;
				}
			} break;
		}
	}
}
