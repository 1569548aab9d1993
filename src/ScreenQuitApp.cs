/*
 * Shows a leave-app dialog: a tray holding a backing image, two localized lines and yes/no
 * buttons, which bounces in on open and out on close. Yes quits the application, while No or
 * Escape dispatch FLOW_CLOSE_QUIT_APP_CONFIRM so the flow system closes the screen. Both buttons
 * act only while the screen is on top and fully open, so clicks made during the bounce tweens are
 * dropped.
 */
using UnityEngine;

public class ScreenQuitApp : ScreenBase
{
	private Element _tray;
	
	public ScreenQuitApp(SCREEN pId) : base(pId)
	{
	}
	
	public override void dispose()
	{
		base.dispose();
	}
	
	protected override void _buildScreen()
	{
		// The tray is an asset-less group offset 20 units down; every other element hangs under
		// it, so the open and close tweens move the whole dialog at once.
		_tray = addElement<Element>(new Element(ASSET.NONE, "LeaveAppTray", 0f, -20f, 0f, 0f, 0f, 0f, 1f, 0f, 0f, 0f));
		
		Element backing = _tray.addElement<Element>(new Element(ASSET.mm_end_full_backing, string.Empty, 0f, 0f, 0f, 0f, 0f, 0f, 1f, 0f, 0f, 0f));
		_tray.addElement<TextLocalized>(	new TextLocalized("about_leave_header", FONT.MilesFontGreen, TextAnchor.MiddleCenter, 0, 0f, 0, 0f, -140f, -2f, 0f, 0f, 0f, 0.6f));
		_tray.addElement<TextLocalized>(	new TextLocalized("about_leave_close", FONT.MilesFontGreen, TextAnchor.MiddleCenter, 0, 0f, 0, 0f, -30f, -3f, 0f, 0f, 0f, 0.4f));
		
		float xx = 115.0f;
		float yy = 75.0f;
		
		ButtonBase b;
		// The buttons are children of the backing rather than the tray and sit symmetrically at x
		// = -115 and x = 115, both at y = 75.
		b = backing.addElement<ButtonBase>(new ButtonBase(_tween, null, ASSET.mm_cytera_yes, string.Empty, -xx, yy, -1f, 0f, 0f, 0f, 1f, 0f, 0f, 0f)); b.dispatcher.addEventListener(EVENT.CLICK, _onButtonYesClick);
		b = backing.addElement<ButtonBase>(new ButtonBase(_tween, null, ASSET.mm_cytera_no, string.Empty, xx, yy, -1f, 0f, 0f, 0f, 1f, 0f, 0f, 0f)); b.dispatcher.addEventListener(EVENT.CLICK, _onButtonNoClick);
	}
	
	protected override void _onViewportResize()
	{
	}
	
	protected override void _openScreen()
	{
		RalnoTec.instance.sound.playClip("screen_open");
		WMTweenUtils.easeBounceIn(_tray, _tween, true, 0.0f).onComplete(_onOpenComplete);
	}
	
	protected override void _closeScreen()
	{
		RalnoTec.instance.sound.playClip("screen_close");
		WMTweenUtils.easeBounceOut(_tray, _tween, false, 0.0f).onComplete(_onCloseComplete);
	}
	
	protected override void _onCloseComplete(params object[] pParams)
	{
		base._onCloseComplete();
	}
	
	
	private void _onButtonYesClick(WMEvent pEvent)
	{
		if(false == _isOnTop || SCREEN_STATE.OPEN != _state) 
		{
			return;
		}
		
		Application.Quit();
	}
	
	private void _onButtonNoClick(WMEvent pEvent)
	{
		if(false == _isOnTop || SCREEN_STATE.OPEN != _state) 
		{
			return;
		}
		
		RalnoTec.instance.sound.playClip("button_click");
		ConstantsApp.dispatchFlowEvent(FLOW.FLOW_CLOSE_QUIT_APP_CONFIRM);
	}
	
	protected override void _onEventInput(INPUT_TYPE pInput, INPUT_PHASE pPhase, WMPointer pPointer)
	{
		if(false == _isOnTop) 
		{
			return;
		}

		switch(pPhase)
		{
			case INPUT_PHASE.DOWN:

				switch(pInput)
				{
					case INPUT_TYPE.INPUT_ESCAPE:
						// Escape also clears the stored leave-app URL before closing, whereas the
						// No button closes without touching it.
						RalnoTec.instance.setString(CLOUD.STRING_LEAVE_APP_URL, string.Empty);
						ConstantsApp.dispatchFlowEvent(FLOW.FLOW_CLOSE_QUIT_APP_CONFIRM);
						break;
				}
				break;
		}
	}
	
	public override void update(float dt)
	{
		base.update(dt);
	}
}
