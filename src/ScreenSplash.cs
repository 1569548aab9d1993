/*
 * Shows the splash image with a play button and hands control to the flow system when the player
 * moves on. Play or Space call _doSplashClose, which opens the IAP info screen when the warning is
 * due and otherwise dispatches FLOW_CLOSE_SPLASH. Opening and closing skip any tween and complete
 * at once, so the splash voice-over starts as soon as the screen opens. A one-way _closing flag
 * stops repeated input from dispatching twice.
 */
using UnityEngine;

public class ScreenSplash : ScreenBase
{
	/// <summary>
	/// Set on the first close request and never cleared in this class, so each instance can leave
	/// the splash only once.
	/// </summary>
	private bool _closing = false;
    private ButtonBase _playButton;
	
	public ScreenSplash(SCREEN pId) : base(pId)
	{
	}
	
	protected override void _buildScreen()
	{
        addElement<Element>(	new Element(ASSET.ui_splash, string.Empty, 0f, 0f, 0f, 0f, 0f, 0f, 1f, 0f, 0f, 0f));

        // The play button sits at STAGE_CENTER_Y - 50 and x = -200, scaled to 0.75, with its icon
        // left of centre and its label to the right.
        float yy = ConstantsApp.STAGE_CENTER_Y - 50.0f;

        _playButton = addElement<ButtonBase>(new ButtonBase(_tween, null, ASSET.mm_splash_play_no_txt, string.Empty, -200.0f, yy, -1f, 0f, 0f, 0f, 0.75f, 0f, 0f, 0f));
        _playButton.addElement<Element>(new Element(ASSET.mm_splash_play_icon, string.Empty, -60f, -7f, -1f, 0f, 0f, 0f, 0.7f, 0f, 0f, 0f));
        _playButton.addElement<TextLocalized>(new TextLocalized("gen_play", FONT.MilesFontYellow, TextAnchor.MiddleCenter, 0, 0f, 0, 15f, -5f, -1f, 0f, 0f, 0f, 0.75f));
        _playButton.dispatcher.addEventListener(EVENT.CLICK, _onButtonPlayClick);
	}
	
	public override void dispose()
	{
		base.dispose();
	}
	
	protected void _tweenBackDown(params object[] pParams)
	{
	}
	
	protected override void _onViewportResize()
	{
	}
	
	protected override void _addEventListeners()
	{
		base._addEventListeners();
	}
	
	protected override void _removeEventListeners()
	{
		base._removeEventListeners();
	}
	
	protected override void _openScreen()
	{
		_onOpenComplete();
	}
	
	protected override void _closeScreen()
	{
		_onCloseComplete();
	}

	protected override void _onOpenComplete(params object[] pParams)
	{
		base._onOpenComplete();
		
		RalnoTec.instance.sound.playVO("vo_splash");
	}

	protected override void _onEventInput(INPUT_TYPE pInput, INPUT_PHASE pPhase, WMPointer pPointer)
	{
		if(false == _isOnTop) 
		{
			return;
		}

		switch(_state)
		{
			case SCREEN_STATE.OPEN:

				switch(pInput)
				{
					case INPUT_TYPE.INPUT_ESCAPE:
					{
						// Escape on the splash asks for the leave-app dialog rather than quitting
						// directly. Key-down only, so the release of the Escape that came back
						// from world select does not ask.
						if(pPhase == INPUT_PHASE.DOWN)
						{
							RalnoTec.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.EVENT_FLOW, "id", FLOW.FLOW_OPEN_QUIT_APP_CONFIRM));
						}
					}
					break;

					// Space reacts on any input phase; the _closing latch turns repeats into
					// no-ops.
					case INPUT_TYPE.INPUT_SPACE:
					{
						_doSplashClose();
					}
					break;
				}
				break;
		}
	}
	
	protected void _onButtonQuitClick(WMEvent pEvent)
	{
		switch(_state)
		{
			case SCREEN_STATE.OPEN:
			{
				Application.Quit();
			}
			break;
		}
	}
	
	protected void _onButtonPlayClick(WMEvent pEvent)
	{
		if(false == _isOnTop) 
		{
			return;
		}
		
		switch(_state)
		{
			case SCREEN_STATE.OPEN:
			{
				_doSplashClose();	

				// The click sound plays even when a close is already under way, because
				// _doSplashClose returns silently in that case.
				RalnoTec.instance.sound.playClip("button_click");
			}
			break;
		}
	}
	
	protected void _onDeleteClicked(WMEvent pEvent)
	{
		switch(_state)
		{
			case SCREEN_STATE.OPEN:
			{	
				PlayerPrefs.DeleteAll();
			}
			break;
		}
	}
	
	private void _doSplashClose()
	{
		if(_closing)
		{
			return;	
		}
		_closing = true;
		
		if(SaveData.instance.showIAPWarning())
		{
			// The warning flag is cleared before dispatching, so the IAP info screen appears only
			// once and later closes go straight to FLOW_CLOSE_SPLASH.
			SaveData.instance.setShowIAPWarning(false);
			RalnoTec.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.EVENT_FLOW, "id", FLOW.FLOW_OPEN_IAP_INFO));
		}
		else
		{
			RalnoTec.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.EVENT_FLOW, "id", FLOW.FLOW_CLOSE_SPLASH));
		}
	}
	
	public override void update(float dt)
	{
		base.update(dt);
	}
}
