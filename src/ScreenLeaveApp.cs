/*
 * Asks the user to confirm leaving the app for an address held in the cloud string
 * STRING_LEAVE_APP_URL. Yes closes the screen and keeps the address, while No and Escape clear it
 * before closing. When the close bounce tween ends, _onCloseComplete opens any address still
 * stored with Application.OpenURL and clears it, then runs the base completion. The address is
 * therefore opened only after the popup has fully animated out.
 */
using System;
using UnityEngine;

//====================================================
//====================================================
public class ScreenLeaveApp : ScreenBase 
{
	//-- Display Ojbects ---------------------------
	private Element m_tray;

	//== Screen Functions ===================================================================
	public ScreenLeaveApp(SCREEN pId) : base(pId)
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
		
		m_tray.addElement(new TextLocalized(		"about_leave_header",FONT.MilesFontGreen, TextAnchor.MiddleCenter, 0, 0, 0, 0, -140, -2, 0, 0, 0, .6f ));
		m_tray.addElement(new TextLocalized(		"about_leave_web",FONT.MilesFontGreen, TextAnchor.MiddleCenter, 0, 0, 0, 0, -30, -3, 0, 0, 0, .4f ));
		
		// The two buttons sit symmetrically on the backing, yes at x -115 and no at x 115, both at
		// y 75.
		float posX = 115;
		float posY = 75;

		ButtonBase b = back.addElement(new ButtonBase(_tween, null, ASSET.mm_cytera_yes, string.Empty, -posX, posY, -1, 0, 0, 0, 1 ));
		b.dispatcher.addEventListener(EVENT.CLICK, 				_onButtonYesClick);
		
		ButtonBase a = back.addElement(new ButtonBase(_tween, null, ASSET.mm_cytera_no, string.Empty, posX, posY, -1, 0, 0, 0, 1 ));
		a.dispatcher.addEventListener(EVENT.CLICK, 				_onButtonNoClick);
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
		// An empty string means there is no address. No and Escape set it empty, so nothing opens
		// after those closes.
		if(RalnoTec.instance.getString(CLOUD.STRING_LEAVE_APP_URL) != string.Empty)
		{
			Application.OpenURL(RalnoTec.instance.getString(CLOUD.STRING_LEAVE_APP_URL));
			// Cleared after opening, so a later close of this screen does not open the same
			// address again.
			RalnoTec.instance.setString(CLOUD.STRING_LEAVE_APP_URL, string.Empty);
		}
		
		base._onCloseComplete();
	}

	//--------------------------------------
	private void _onButtonYesClick(WMEvent pEvent)
	{
	 	if (!_isOnTop || _state != SCREEN_STATE.OPEN) return;
		RalnoTec.instance.sound.playClip("button_click", 1, true, false);
		// Yes leaves the address in place; _onCloseComplete opens it once the close tween ends.
		ConstantsApp.dispatchFlowEvent(FLOW.FLOW_CLOSE_LEAVE_CONFIRM);
	}

	//--------------------------------------
	private void _onButtonNoClick(WMEvent pEvent)
	{
	 	if (!_isOnTop || _state != SCREEN_STATE.OPEN) return;
		RalnoTec.instance.sound.playClip("button_click", 1, true, false);
		// Clearing before the flow event means _onCloseComplete finds an empty address and opens
		// nothing.
		RalnoTec.instance.setString(CLOUD.STRING_LEAVE_APP_URL, string.Empty);
		ConstantsApp.dispatchFlowEvent(FLOW.FLOW_CLOSE_LEAVE_CONFIRM);
	}

	//--------------------------------------
	protected override void _onEventInput(INPUT_TYPE pInput, INPUT_PHASE pPhase, WMPointer pPointer)
	{
		// Ignored while another screen is on top.
		if (!_isOnTop) return;
		

		switch (pPhase)
		{
			case INPUT_PHASE.DOWN:
			{
				switch (pInput)
				{
					case INPUT_TYPE.INPUT_ESCAPE:
						// Escape on the DOWN phase behaves like No, clearing the address before
						// the close event so nothing opens.
						RalnoTec.instance.setString(CLOUD.STRING_LEAVE_APP_URL, string.Empty);
						ConstantsApp.dispatchFlowEvent(FLOW.FLOW_CLOSE_LEAVE_CONFIRM);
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
