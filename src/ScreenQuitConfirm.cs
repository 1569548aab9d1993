/*
 * Asks whether to quit the current game, showing a title over two labeled buttons on a backing
 * tray that bounces in and out. Yes dispatches FLOW_QUIT_GAME and then reports the game end to
 * analytics, while No and Escape dispatch FLOW_CLOSE_QUIT_CONFIRM. Button clicks count only while
 * the screen is on top and in the OPEN state, whereas Escape only needs the screen to be on top.
 */
using UnityEngine;

public class ScreenQuitConfirm : ScreenBase
{
	private Element _tray;
	
	public ScreenQuitConfirm(SCREEN pId) : base(pId)
	{
	}
	
	public override void dispose()
	{
		base.dispose();
	}
	
	protected override void _buildScreen()
	{
		_tray = addElement<Element>(new Element(ASSET.mm_end_full_backing, string.Empty, 0f, 0f, 0f, 0f, 0f, 0f, 1f, 0f, 0f, 0f));

		float xx = 150f;
		float yy = -27f;

		// The title sits at yy - 145, that is y = -172, apart from the two buttons that share y =
		// 0.
		_tray.addElement<TextLocalized>(	new TextLocalized("eg_quit_q", FONT.MilesFontGreen, TextAnchor.MiddleCenter, 0, 0f, 0, 0f, yy - 145.0f, -2f, 0f, 0f, 0f, 0.65f));
		
		ButtonBase ea;
		
		// Both buttons reuse the same skin at x = -150 and x = 150 and differ only in their child
		// label and click listener.
		ea = _tray.addElement<ButtonBase>(new ButtonBase(_tween, null, ASSET.mm_end_skip, string.Empty, -xx, 0.0f, -1f, 0f, 0f, 0f, 1f, 0f, 0f, 0f)); ea.dispatcher.addEventListener(EVENT.CLICK, _onButtonYesClick);
		 			ea.addElement<TextLocalized>(	new TextLocalized("eg_quit_yes", FONT.MilesFontGreen, TextAnchor.MiddleCenter, 0, 0f, 0, 0f, 0.0f, -1f, 0f, 0f, 0f, 0.5f));
		
		ea = _tray.addElement<ButtonBase>(new ButtonBase(_tween, null, ASSET.mm_end_skip, string.Empty, xx, 0.0f, -1f, 0f, 0f, 0f, 1f, 0f, 0f, 0f)); ea.dispatcher.addEventListener(EVENT.CLICK, _onButtonNoClick);
		 			ea.addElement<TextLocalized>(	new TextLocalized("eg_quit_no" , FONT.MilesFontGreen, TextAnchor.MiddleCenter, 0, 0f, 0, 0f, 0.0f, -1f, 0f, 0f, 0f, 0.5f));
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
	
	private void _onButtonYesClick(WMEvent pEvent)
	{
		if(false == _isOnTop || SCREEN_STATE.OPEN != _state) 
		{
			return;
		}
		
		RalnoTec.instance.sound.playClip("button_click");
		
		ConstantsApp.dispatchFlowEvent(FLOW.FLOW_QUIT_GAME);
		
		// Planet, level and elapsed screen time are read from the cloud store only after the quit
		// flow event has been dispatched.
		PLANET planet		= (PLANET)RalnoTec.instance.getInt(CLOUD.INT_PLANET);
		int level			= RalnoTec.instance.getInt(CLOUD.INT_GAME_LEVEL);
		// Rounds the timer to two decimals: for example, 12.3456 becomes 1234.56, rounds to 1235
		// and divides back to 12.35.
		float playDuration	= Mathf.Round(RalnoTec.instance.getFloat(CLOUD.FLOAT_SCREEN_TIMER)*100f)/100f;
		
		// The timing key is the PLANET enum name and the level number joined by an underscore.
		DMOHelper.timingAction(planet.ToString()+"_"+level, playDuration);
		DMOHelper.gameAction("game_end", "quit", string.Empty);
	}
	
	private void _onButtonNoClick(WMEvent pEvent)
	{
		if(false == _isOnTop || SCREEN_STATE.OPEN != _state) 
		{
			return;
		}
		
		RalnoTec.instance.sound.playClip("button_click");
		ConstantsApp.dispatchFlowEvent(FLOW.FLOW_CLOSE_QUIT_CONFIRM);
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
						ConstantsApp.dispatchFlowEvent(FLOW.FLOW_CLOSE_QUIT_CONFIRM);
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
