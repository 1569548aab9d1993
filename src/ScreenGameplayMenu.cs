/*
 * Shows the pause menu over gameplay as a single tray holding a snapshot of mission progress, a
 * mission label and three buttons. Opening dispatches EVENT_HIDE_PAUSE to the gameplay screen and
 * pauses music; closing dispatches EVENT_SHOW_PAUSE and resumes it. Each button dispatches a flow
 * event, but only while the menu is open and on top.
 */
using System;

using UnityEngine;

public class ScreenGameplayMenu : ScreenBase {

	/// <summary>
	/// Parent of every menu element. The open and close bounce tweens act on it, so its children
	/// move together.
	/// </summary>
	private Element _tray;

	public ScreenGameplayMenu(SCREEN pId) : base(pId) {
		
	}

	public override void dispose()
	{
		
		base.dispose();
	}

	protected override void _buildScreen()
	{
		RalnoTec.instance.sound.stopAllSounds();

		//tray
		_tray = addElement<Element>
		(
			new Element
			(
				ASSET.mm_pause_menu,
				string.Empty,
				0f,
				0f
			)
		);
		

		MISSION_TYPE missionType = (MISSION_TYPE)RalnoTec.instance.getInt(CLOUD.INT_MISSION_TYPE);
		string missionAttribute = string.Empty;

		// Reused for the mission layout and again for the button positions.
		float intervalX, intervalY;

		float xStart = 85;
		float yStart = 70;

		float missionYStart = -100;

		switch (missionType) {
			case MISSION_TYPE.COLLECT_ITEMS:
				missionAttribute = "gp_collect";

				xStart = 85;
				yStart = 70;

				int missionMax = RalnoTec.instance.getInt(CLOUD.INT_MISSION_COLLECTABLES_MAX);
				int missionCount = RalnoTec.instance.getInt(CLOUD.INT_MISSION_COLLECTABLES);
				string missionOrder = RalnoTec.instance.getString(CLOUD.STRING_MISSION_COLLECTABLES);
				string[] missionOrderSplit = missionOrder.Split(';');

				// Centres the slots around x 0 with 85 units between them. With missionMax 3 they
				// land at -85, 0 and 85. Each slot gets the "_empty" asset, and the first
				// missionCount slots also get the filled icon on top at z -2. The collectables
				// list must have at least missionMax entries.
				for (int i = 0; i < missionMax; i++) {
					intervalX = -(xStart * (missionMax - 1) * .5f) + xStart * i;


					_tray.addElement<Element>(new Element(WMManifest.stringToAsset(missionOrderSplit[i] + "_empty"), string.Empty, intervalX, missionYStart, -1));

					if(i < missionCount)
						_tray.addElement<Element>(new Element(WMManifest.stringToAsset(missionOrderSplit[i]), string.Empty, intervalX, missionYStart, -2f));
				}

				break;
			case MISSION_TYPE.DISTANCE:
				missionAttribute = "gp_distance";

				// Progress fraction clamped to the range 0–1. The marker sits at -120 + 246 ×
				// fraction, so 50% puts it at x 3.
				float missionPercent = Mathf.Clamp(RalnoTec.instance.getFloat(CLOUD.FLOAT_MISSION_DISTANCE) / RalnoTec.instance.getFloat(CLOUD.FLOAT_MISSION_DISTANCE_MAX), 0 , 1);

				//background
				_tray.addElement<Element>(new Element(ASSET.mm_hud_distance, string.Empty, 0f, missionYStart, -1));

				//marker
				_tray.addElement<Element>(new Element(ASSET.mm_hud_distance_marker, string.Empty, -120f + 246 * missionPercent, missionYStart, -2f));
				break;
			case MISSION_TYPE.ENDLESS:
				missionAttribute = "gp_score";
				// Shows the stored score rounded down to a whole number.
				_tray.addElement<TextElement>
				(
					new TextElement
					(
						Mathf.Floor(RalnoTec.instance.getFloat(CLOUD.FLOAT_SCORE)).ToString(),
						FONT.MilesFontGreen,
						TextAnchor.MiddleCenter, 0,
						0f,
						0, 0f, missionYStart, -1,
						0f, 0f, 0f, 1f / 2
					)
				);
				break;
			default:
			break;
		}

		// The label key comes from the switch above and stays empty for an unknown mission type.
		_tray.addElement<TextLocalized>(new TextLocalized
		(
			missionAttribute,
			FONT.MilesFontGreen,
			TextAnchor.MiddleCenter, 0,
			0f,
			0, 0, -240f, -1,
			0f, 0f, 0f, .65f 
		));

		//play button
		ASSET asset = ASSET.NONE;
		WMEventDispatcher.EventDelegate handler = null;
		xStart = 150f;
		yStart = 60;
		float yOffset = 100f;
		// Lays out three buttons: play at (0, 160), quit at (150, 100) and options at (-150, 100).
		// Each one's handler is wired to its click event.
		for (int i = 0; i < 3; ++i)
		{
			intervalX = intervalY = 0f;

			switch (i)
			{
				case 0:
					intervalY = yStart;
					asset = ASSET.mm_pause_play;
					handler = _onButtonPlayClick;
					break;

				case 1:
					intervalX = xStart;
					asset = ASSET.mm_pause_quit;
					handler = _onButtonQuitClick;
					break;

				case 2:
					intervalX = -xStart;
					asset = ASSET.mm_pause_options;
					handler = _onButtonOptionsClick;
					break;
			}

			ButtonBase button = _tray.addElement<ButtonBase>
			(
				new ButtonBase
				(
					_tween,
					null,
					asset,
					string.Empty,
					intervalX, yOffset + intervalY, -1f
				)
			);
			button.dispatcher.addEventListener(EVENT.CLICK, handler);
		}
	}

	protected override void _onViewportResize()
	{
	}

	protected override void _openScreen()
	{
		// Hides the gameplay pause button and stops the voice-over before the tray bounces in. The
		// open finishes only when the tween completes.
		RalnoTec.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.EVENT_HIDE_PAUSE));
		RalnoTec.instance.sound.pauseMusic();
		RalnoTec.instance.sound.stopVO();
		RalnoTec.instance.sound.playClip("screen_open", 1, true);

		WMTweenUtils.
			easeBounceIn(_tray, _tween, true).onComplete(_onOpenComplete);
	}

	protected override void _onOpenComplete(params object[] pParams)
	{
		base._onOpenComplete(pParams);

		// Pauses music again once the open tween finishes, in addition to the call in _openScreen.
		RalnoTec.instance.sound.pauseMusic();
	}

	protected override void _closeScreen()
	{
		// Lets the gameplay screen show its pause button again and resumes music while the tray
		// bounces out.
		RalnoTec.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.EVENT_SHOW_PAUSE));
		RalnoTec.instance.sound.resumeMusic();
		
		RalnoTec.instance.sound.playClip("screen_close", 1, true);
		WMTweenUtils.
			easeBounceOut(_tray, _tween, false).onComplete(_onCloseComplete);
	}

	private void _onButtonPlayClick(WMEvent pEvent) {
		
		if (!_isOnTop || _state != SCREEN_STATE.OPEN)
			return;

		RalnoTec.instance.sound.playClip("button_click", 1, true);
		ConstantsApp.dispatchFlowEvent(FLOW.FLOW_CLOSE_GAMEPLAY_MENU);
	}

	private void _onButtonQuitClick(WMEvent pEvent) {
		
		if (!_isOnTop || _state != SCREEN_STATE.OPEN)
			return;

		RalnoTec.instance.sound.playClip("button_click", 1, true);
		ConstantsApp.dispatchFlowEvent(FLOW.FLOW_OPEN_QUIT_CONFIRM);
	}

	private void _onButtonOptionsClick(WMEvent pEvent) {
		
		if (!_isOnTop || _state != SCREEN_STATE.OPEN)
			return;

		RalnoTec.instance.sound.playClip("button_click", 1, true);
		ConstantsApp.dispatchFlowEvent(FLOW.FLOW_OPEN_OPTIONS);
	}

	private void _onButtonHelpClick(WMEvent pEvent) {
		
		if (!_isOnTop || _state != SCREEN_STATE.OPEN)
			return;

		RalnoTec.instance.sound.playClip("button_click", 1, true);
		ConstantsApp.dispatchFlowEvent(FLOW.FLOW_OPEN_HELP);
	}

	protected override void _onEventInput(INPUT_TYPE pInput, INPUT_PHASE pPhase, WMPointer pPointer)
	{
		if (!_isOnTop)
		{
			return;
		}

		switch (pPhase)
		{
			case INPUT_PHASE.DOWN:

				switch (pInput)
				{
					case INPUT_TYPE.INPUT_ESCAPE:
						// Escape closes the menu, but only once it is fully open.
						if(_state == SCREEN_STATE.OPEN)
							ConstantsApp.dispatchFlowEvent(FLOW.FLOW_CLOSE_GAMEPLAY_MENU);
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
