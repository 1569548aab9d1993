/*
 * Shows a messages tray with a localized title, a done button and three thumbnail buttons, each
 * tied to a movie file name. Tapping a thumbnail while the screen is on top and OPEN reports a
 * navigation action through DMOHelper and plays that file full screen through Unity's Handheld
 * API; this screen stays open. The done button and Escape dispatch the close-Miles-message flow
 * event instead. DMOHelper.pageView is called each time _buildScreen runs, and the open and close
 * tweens bounce the tray in and out.
 */
using UnityEngine;

//====================================================
//====================================================
public class ScreenMilesMessage : ScreenBase 
{
	//-- Display Ojbects ---------------------------
	private Element m_tray;

	//== Screen Functions ===================================================================
	public ScreenMilesMessage(SCREEN pId) : base(pId)
	{ }

	//--------------------------------------
	public override void dispose()
	{
		m_tray = null;
		base.dispose();
	}

	/// <summary>
	/// Adds one video button. The file name goes in as ButtonBase's second argument, where the
	/// other buttons here pass null. Every such button shares _onVideoButtonClick, which tells them
	/// apart only by the string in the click event's data.
	/// </summary>
	void _addMMButton(string tFilePath, Element pParent, ASSET asset, float pX, float pY)
	{
		var MMButton = pParent.addElement(new ButtonBase(_tween, tFilePath, asset, string.Empty, pX, pY, -2, 0, 0, 0, 1 ));
        MMButton.dispatcher.addEventListener(EVENT.CLICK, _onVideoButtonClick);
	}

	//--------------------------------------
	protected override void _buildScreen()
	{
		DMOHelper.pageView("messages_from_miles");
		
		m_tray 		= addElement(new Element(					ASSET.mm_end_full_backing,		string.Empty, 0, 0, 0, 0, 0, 0, 1f, 0, 0, 0));
		
		// The header and the done button are placed from this base: the header offset is -27 - 145
		// = -172 and the done button y is -27 + 195 = 168.
		float headerBaseY = -27;

		m_tray.addElement(new TextLocalized("mm_messages", 		FONT.MilesFontGreen, TextAnchor.MiddleCenter, 0, 0, 0, 0, headerBaseY - 145, -2, 0, 0, 0, .65f ));
		
		ButtonBase doneButton = m_tray.addElement(new ButtonBase(	_tween, 
																	null, 
																	ASSET.mm_end_skip, 
																	string.Empty, 
																	0, 
																	headerBaseY + 195, 
																	-2, 0, 0, 0, 1 ));
		doneButton.dispatcher.addEventListener(		EVENT.CLICK, _onButtonDoneClick);
		doneButton.addElement(						new TextLocalized("mm_messages_done", FONT.MilesFontGreen, TextAnchor.MiddleCenter, 0, 0, 0, 0, 0, -1, 0, 0, 0, .5f ));
		
		headerBaseY = -67;
		
		//file name is message_1.mp4
		_addMMButton("message_1.mp4", m_tray, ASSET.mm_messages_1, -220, 10);
		// Together with the line above, this makes three buttons spaced 220 apart at x -220, 0 and
		// 220, all at y 10.
		_addMMButton("message_2.mp4", m_tray, ASSET.mm_messages_2, 0, 10);
		_addMMButton("message_3.mp4", m_tray, ASSET.mm_messages_3, 220, 10);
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
	private void _onButtonDoneClick(WMEvent pEvent)
	{
	 	// Clicks are accepted only while on top and OPEN.
	 	if (!_isOnTop || _state != SCREEN_STATE.OPEN) return;
		RalnoTec.instance.sound.playClip("button_click", 1, true, false);
		ConstantsApp.dispatchFlowEvent(FLOW.FLOW_CLOSE_MILES_MESSAGE);
	}
	
	//--------------------------------------
	private void _onVideoButtonClick(WMEvent pEvent)
	{
	 	if (!_isOnTop || _state != SCREEN_STATE.OPEN) return;
		// The same data string is sent as the navigation label and passed as the movie path.
		// PlayFullScreenMovie resolves a relative path against Unity's StreamingAssets folder.
		// Unlike the done button, no click sound plays and no flow event is dispatched.
		DMOHelper.navigationAction("video_button", "messages_from_miles", "video", pEvent.data.getString("data"));
		Handheld.PlayFullScreenMovie(pEvent.data.getString("data"));
	}

	//--------------------------------------
	protected override void _onEventInput(INPUT_TYPE pInput, INPUT_PHASE pPhase, WMPointer pPointer)
	{
		// Ignored while another screen is on top; only Escape on the DOWN phase closes.
		if (!_isOnTop) return;

		switch (pPhase)
		{
			case INPUT_PHASE.DOWN:
			{
				switch (pInput)
				{
					case INPUT_TYPE.INPUT_ESCAPE:
						ConstantsApp.dispatchFlowEvent(FLOW.FLOW_CLOSE_MILES_MESSAGE);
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
