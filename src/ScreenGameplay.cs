/*
 * Runs the in-game HUD: lives, score, power-up, status, a mission display picked by the stored
 * mission type, the tutorial layer, a pause button, a blinking meteor alert, a mission briefing
 * panel and the game-over text. All game state is read from and written to the shared RalnoTec
 * key-value store, and the screen talks to other screens through its global dispatcher. The
 * briefing runs in order: _openScreen puts a talking character in the panel, scales it in after a
 * timer and plays the briefing voice-over; _onVOComplete then plays the response line and
 * dispatches EVENT_HIDE_MISSION_INFO, which shrinks the character and removes the panel. Pausing
 * goes through openPauseMenu, and update drives the meteor alert.
 */
using System;

using UnityEngine;

public class ScreenGameplay : ScreenBase {

	private const float _MISSION_INFO_Y_OFFSET = 65f;
	private Element _meteorNotification;
	private ButtonBase _pauseButton;
	private TextElement _gameOverText;

	private Element _missionInfo;
	/// <summary>
	/// Time spent in the current half-second blink cycle of the meteor alert. update wraps it back
	/// by 0.5 each time it passes 0.5.
	/// </summary>
	private float blinkTimer = 0f;
	/// <summary>
	/// Seconds of meteor alert left. It is set to 2 on each meteor spawn, and update blinks only
	/// while it is above zero.
	/// </summary>
	private float blinkDuration = 0;

	/// <summary>
	/// Makes _onVOComplete act at most once, so the response voice-over and the hide event are sent
	/// a single time.
	/// </summary>
	private bool _introVOComplete = false;
	/// <summary>
	/// Created in _openScreen as a child of _missionInfo. It is null before that and after dispose,
	/// which is why the briefing code checks it.
	/// </summary>
	private AnimatedElement _loretta;

	public ScreenGameplay(SCREEN pId) : base(pId) {
		
	}

	public override void dispose()
	{
		_meteorNotification = null;
		_pauseButton = null;
		_missionInfo = null;
		_loretta = null;

		_introVOComplete = false;

		// The handlers below are registered on the shared RalnoTec dispatcher. That dispatcher
		// holds delegates to this instance, so they must be removed here or events would keep
		// reaching this disposed screen.
		base.dispose();

		RalnoTec.instance.dispatcher.removeEventListener(EVENT.EVENT_METEOR_SPAWN, _onMeteorSpawn);
		RalnoTec.instance.dispatcher.removeEventListener(EVENT.EVENT_HIDE_MISSION_INFO, _onHideMissionInfo);
		RalnoTec.instance.dispatcher.removeEventListener(EVENT.EVENT_CURRENT_VO_COMPLETE, _onVOComplete);
		RalnoTec.instance.dispatcher.removeEventListener(EVENT.EVENT_GAME_OVER, _onGameOver);
		RalnoTec.instance.dispatcher.removeEventListener(EVENT.EVENT_HIDE_PAUSE, _onHidePause);
		RalnoTec.instance.dispatcher.removeEventListener(EVENT.EVENT_SHOW_PAUSE, _onShowPause);
		RalnoTec.instance.dispatcher.removeEventListener(EVENT.EVENT_HEADPHONE_CONNECTION_CHANGE, _onHeadphoneConnectionChange);
	}

	protected override void _buildScreen()
	{
		// The HUD position arguments are offsets from the stage centre. For example,
		// -STAGE_CENTER_X + 20 places the lives display 20 units in from one horizontal edge.
		addElement<DisplayLives>(new DisplayLives
		(
			-ConstantsApp.STAGE_CENTER_X + 20f,
			-ConstantsApp.STAGE_CENTER_Y + 80f,
			_tween
		));

		// The mission type is stored as an int and cast back to the enum. It selects the progress
		// display in the switch below, and any other value adds no mission display.
		MISSION_TYPE missionType = (MISSION_TYPE)RalnoTec.instance.getInt(CLOUD.INT_MISSION_TYPE);

		addElement<DisplayScore>(new DisplayScore
		(
			_tween
		));
		addElement<DisplayPowerup>(new DisplayPowerup
		(
			0f, 0f,
			_tween
		));

		addElement<DisplayStatus>(new DisplayStatus
		(
			ConstantsApp.STAGE_CENTER_X - 50f,
			ConstantsApp.STAGE_CENTER_Y - 50f,
			_tween
		));

		switch(missionType) {

			case MISSION_TYPE.COLLECT_ITEMS:
				addElement<DisplayMission>(new DisplayMission
					(
						_tween,
						"mm_hud_collect_placeholder_fill",
						"mm_hud_collect_placeholder_empty",
						RalnoTec.instance.getInt(CLOUD.INT_MISSION_COLLECTABLES_MAX),
						100
					)
				);
				break;
			case MISSION_TYPE.DISTANCE:
				addElement<DisplayMissionDistance>(new DisplayMissionDistance
					(
						_tween,
						RalnoTec.instance.getFloat(CLOUD.FLOAT_MISSION_DISTANCE_MAX)
					)
				);
				break;
			case MISSION_TYPE.ENDLESS:
				addElement<DisplayMissionDistanceEndless>(new DisplayMissionDistanceEndless(_tween));
				break;
			default:
				break;
		}

		// The stored tutorial type is reset to NONE before the tutorial display is constructed.
		RalnoTec.instance.setInt(CLOUD.INT_TUTORIAL_TYPE, (int)TUTORIAL_TYPE.NONE);
		addElement<DisplayTutorial>(new DisplayTutorial
		(
			_tween
		));

		//menu button
		_pauseButton = addElement<ButtonBase>(new ButtonBase
		(
			_tween,
			null,
			ASSET.mm_hud_pause_button,
			string.Empty,
			ConstantsApp.STAGE_CENTER_X - 50f,
			-ConstantsApp.STAGE_CENTER_Y + 50f
		));
		// A click goes to openPauseMenu, which ignores it unless this screen is open and on top.
		_pauseButton.dispatcher.addEventListener(EVENT.CLICK, _onButtonPause);

		//alert notification
		_meteorNotification = addElement<Element>(new Element
		(
			ASSET.meteor_alert,
			string.Empty,
			ConstantsApp.STAGE_CENTER_X - 150f,
			-ConstantsApp.STAGE_CENTER_Y + 50f
		));
		// Starts hidden. Only update shows it, while blinkDuration is positive.
		_meteorNotification.renderable.visible = false;

		blinkTimer = 0;
		blinkDuration = 0;

		//end mission info prompt
		_missionInfo = addElement<Element>
		(
			new Element
			(
				ASSET.NONE,
				string.Empty,
				150, -100f, -5f
			)
		);

			// Stays hidden until _onGameOver fills in a localisation key and shows it.
			_gameOverText = addElement<TextLocalized>
			(
				new TextLocalized(
					string.Empty, 
					FONT.MilesFontYellow, 
					TextAnchor.MiddleCenter,
					0, 0f
				)
			);
			_gameOverText.renderable.visible = false;

		// Every listener added here is removed in dispose. _onVOComplete also removes its own
		// listener after its first run, and _openScreen adds it again once the briefing voice-over
		// starts.
		RalnoTec.instance.dispatcher.addEventListener(EVENT.EVENT_METEOR_SPAWN, _onMeteorSpawn);
		RalnoTec.instance.dispatcher.addEventListener(EVENT.EVENT_HIDE_MISSION_INFO, _onHideMissionInfo);

		RalnoTec.instance.sound.stopVO();
		RalnoTec.instance.dispatcher.addEventListener(EVENT.EVENT_CURRENT_VO_COMPLETE, _onVOComplete);

		RalnoTec.instance.dispatcher.addEventListener(EVENT.EVENT_GAME_OVER, _onGameOver);
		RalnoTec.instance.dispatcher.addEventListener(EVENT.EVENT_HIDE_PAUSE, _onHidePause);
		RalnoTec.instance.dispatcher.addEventListener(EVENT.EVENT_SHOW_PAUSE, _onShowPause);
		RalnoTec.instance.dispatcher.addEventListener(EVENT.EVENT_HEADPHONE_CONNECTION_CHANGE, _onHeadphoneConnectionChange);

	}

	/// <summary>
	/// Handles EVENT_HIDE_MISSION_INFO, which _onVOComplete dispatches. It shrinks the character to
	/// zero scale over 0.5 s with a bounce-out ease, then removes the panel with its children.
	/// Nulling the field afterwards makes later _onVOComplete calls do nothing.
	/// </summary>
	private void _onHideMissionInfo(WMEvent pEvent) {

		_tween.tween(_loretta.renderable, .5f, WMTweener.dict
		(
			PROPERTY.scaleX, 0f,
			PROPERTY.scaleY, 0f
		), true).ease("bounceOut").
		onComplete
		(
			delegate(object[] args)
			{
				removeElement(_missionInfo, true);
				_missionInfo = null;
			}
		);
	}

	/// <summary>
	/// Does the same shrink-and-remove as the event handler, but checks for a missing character
	/// first. If the character was never created or has lost its renderable, the panel is removed
	/// at once without a tween. It runs on every pause show or hide.
	/// </summary>
	private void hideMissionInfo() {
		if (_loretta == null || _loretta.renderable == null) {
			if (_missionInfo != null) {
				removeElement(_missionInfo, true);
				_missionInfo = null;
			}
			return;
		}
			_tween.tween(_loretta.renderable, .5f, WMTweener.dict
			(
				PROPERTY.scaleX, 0f,
				PROPERTY.scaleY, 0f
			), true).ease("bounceOut").
			onComplete
			(
				delegate(object[] args)
				{
					removeElement(_missionInfo, true);
					_missionInfo = null;
				}
			);
	}

	/// <summary>
	/// EVENT_HIDE_PAUSE comes from the pause menu as it opens. The button is hidden while the menu
	/// covers the screen.
	/// </summary>
	private void _onHidePause(WMEvent pEvent) {

		_pauseButton.renderable.visible = false;
		hideMissionInfo();
	}

	/// <summary>
	/// EVENT_SHOW_PAUSE comes from the pause menu as it closes.
	/// </summary>
	private void _onShowPause(WMEvent pEvent) {

		_pauseButton.renderable.visible = true;
		hideMissionInfo();
	}

	/// <summary>
	/// Each spawn restarts a 2-second alert. Resetting the timer starts the blink cycle again in
	/// its visible phase.
	/// </summary>
	private void _onMeteorSpawn(WMEvent pEvent)
	{
		blinkTimer = 0;
		blinkDuration = 2;
	}

	protected override void _onViewportResize()
	{
	}

	/// <summary>
	/// Called with a null event from the mute timer, the open timer and openPauseMenu, as well as
	/// from the dispatcher. It does nothing once the panel is gone or the intro has already been
	/// handled.
	/// </summary>
	private void _onVOComplete(WMEvent pEvent) {

		if (_missionInfo != null && !_introVOComplete) {

			Debug.Log("BRIEFING VO IS OVER!");
			_loretta.animate("questcom_idle");
			_introVOComplete = true;

			RalnoTec.instance.dispatcher.removeEventListener(EVENT.EVENT_CURRENT_VO_COMPLETE, _onVOComplete);
			RalnoTec.instance.sound.playVO(RalnoTec.instance.getString(CLOUD.STRING_MISSION_BRIEFING_RESPONSE_VO), 1, false);
			RalnoTec.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.EVENT_HIDE_MISSION_INFO));
		}
	}

	private void _onGameOver(WMEvent pEvent) {

		// The dispatcher of EVENT_GAME_OVER must put a "win" bool in the event data. It picks
		// between the complete and fail text keys.
		bool isWin = pEvent.data.getBool("win");

		_gameOverText.setText(isWin ? "gp_mission_complete" : "gp_mission_fail");
		_gameOverText.renderable.visible = true;
	}

	protected override void _openScreen()
	{
		// The open transition finishes at once with no tween. The briefing character must be added
		// after the panel exists, so this relies on _buildScreen having created _missionInfo.
		RalnoTec.instance.sound.stopAllSounds();

		Debug.Log("UI OPEN SCREEN!");
		_onOpenComplete();


		_loretta = _missionInfo.addElement<AnimatedElement>(new AnimatedElement(ASSET.questcom_loretta, string.Empty, -445, -90f));
		_loretta.animate("questcom_talk");
		// The character starts invisible with alpha 0. The timer below reveals it.
		_loretta.renderable.alpha = 0;

		// With sound effects muted, the briefing voice-over is skipped and the flow jumps to
		// _onVOComplete after 3 s. Otherwise the character appears after 1.5 s.
		if(RalnoTec.instance.sound.mutedSfx)
			_tween.timer(3f).onComplete(delegate(object[] args) { _onVOComplete(null); });
		else
			_tween.timer(1.5f).
			onComplete(delegate(object[] args) {

				// The panel may already be gone by the time the timer fires, for example when a
				// pause ran hideMissionInfo. In that case the scale-in is skipped and the flow
				// goes straight to completion.
				if (_loretta == null || _loretta.renderable == null) {
					_onVOComplete(null);
					return;
				}


				_loretta.renderable.alpha = 1f;
				_loretta.renderable.scaleX = _loretta.renderable.scaleY = 0;

					// Scales from 0 to 0.5 over 0.5 s. Only then does the briefing voice-over
					// play, and its completion event drives _onVOComplete.
					_tween.tween(_loretta.renderable, .5f, WMTweener.dict
					(
						PROPERTY.scaleX, .5f,
						PROPERTY.scaleY, .5f
					), true).ease("bounceIn").
					onComplete
					(
						delegate(object[] args2)
						{
							RalnoTec.instance.sound.playVO(RalnoTec.instance.getString(CLOUD.STRING_MISSION_BRIEFING_VO), 1, true);
							RalnoTec.instance.dispatcher.addEventListener(EVENT.EVENT_CURRENT_VO_COMPLETE, _onVOComplete);
						}
					);
			});

		// The briefing text key depends on the planet and then on the level. On the space station
		// one text is used for every level. For any level without a case below, the panel gets no
		// text.
		if (RalnoTec.instance.getInt(CLOUD.INT_PLANET) == (int)PLANET_TYPE.SPACE_STATION)  //captain calandra
		{
			_missionInfo.addElement<TextLocalized>(new TextLocalized
			(
				"gp_cc_briefing",
				FONT.MilesFontYellow,
				TextAnchor.MiddleCenter, 0, 0f,
				0, -150, 277f, -2f,
				0f, 0f, 0f, 1f / 2, 0f, 0f, 0f
			));
		}
		else
		{
			//text
			if (RalnoTec.instance.getInt(CLOUD.INT_PLANET) == (int)PLANET_TYPE.ROCK_PLANET)  //calandra
			{
				switch ((LEVEL_TYPE)RalnoTec.instance.getInt(CLOUD.INT_GAME_LEVEL)) {
					case LEVEL_TYPE.EASY:
					case LEVEL_TYPE.HARD:

					_missionInfo.addElement<TextLocalized>(new TextLocalized
						(
							"gp_calandra_briefing_1",
							FONT.MilesFontYellow,
							TextAnchor.MiddleCenter, 0, 0f,
							0, -150, 277f, -2f,
							0f, 0f, 0f, 3f / 4, 0f, 0f, 0f
						));
						break;
					case LEVEL_TYPE.MEDIUM:
					case LEVEL_TYPE.BOSS:

						_missionInfo.addElement<TextLocalized>(new TextLocalized
						(
							"gp_calandra_briefing_2",
							FONT.MilesFontYellow,
							TextAnchor.MiddleCenter, 0, 0f,
							0, -150, 277f, -2f,
							0f, 0f, 0f, 3f / 4, 0f, 0f, 0f
						));
						break;

						case LEVEL_TYPE.REALLY_HARD:
						
						_missionInfo.addElement<TextLocalized>(new TextLocalized
						(
							"gp_calandra_briefing_3",
							FONT.MilesFontYellow,
							TextAnchor.MiddleCenter, 0, 0f,
							0, -150, 277f, -2f,
							0f, 0f, 0f, 3f / 4, 0f, 0f, 0f
						));
						break;
					case LEVEL_TYPE.EASY_MID:

						// Collect briefings move the text to x -370 so the collectable icons fit
						// to its right.
						_missionInfo.addElement<TextLocalized>(new TextLocalized
						(
							"gp_collect",
							FONT.MilesFontYellow,
							TextAnchor.MiddleCenter, 0, 0f,
							0, -370, 277f, -2f,
							0f, 0f, 0f, 3f / 4, 0f, 0f, 0f
						));

						// The collectables setting is a semicolon-separated list of asset names.
						// Each icon is placed 90 units after the previous one from x -190, so
						// three names land at -190, -100 and -10.
						string[] str = RalnoTec.instance.getString(CLOUD.STRING_MISSION_COLLECTABLES).Split(';');
						for (int i = 0; i < str.Length; i++) {

							_missionInfo.addElement<Element>(new Element(WMManifest.stringToAsset(str[i]), string.Empty, -190f + 90f * i, 277f, -2f));

						}
							break;
					case LEVEL_TYPE.ENDLESS:
						_missionInfo.addElement<TextLocalized>(new TextLocalized
						(
							"gp_calandra_briefing_endless",
							FONT.MilesFontYellow,
							TextAnchor.MiddleCenter, 0, 0f,
							0, -150, 277f, -2f,
							0f, 0f, 0f, 3f / 4, 0f, 0f, 0f
						));
						break;
				}
			}
			else if(RalnoTec.instance.getInt(CLOUD.INT_PLANET) == (int)PLANET_TYPE.SPACE_OBJECT)  //calpurnia
			{
				switch ((LEVEL_TYPE)RalnoTec.instance.getInt(CLOUD.INT_GAME_LEVEL)) {
					case LEVEL_TYPE.EASY:
						_missionInfo.addElement<TextLocalized>(new TextLocalized
						(
							"gp_calpurnia_briefing_1",
							FONT.MilesFontYellow,
							TextAnchor.MiddleCenter, 0, 0f,
							0, -150, 277f, -2f,
							0f, 0f, 0f, 3f / 4, 0f, 0f, 0f
						));
						break;
					case LEVEL_TYPE.EASY_MID:
						_missionInfo.addElement<TextLocalized>(new TextLocalized
						(
							"gp_calpurnia_briefing_2",
							FONT.MilesFontYellow,
							TextAnchor.MiddleCenter, 0, 0f,
							0, -150, 277f, -2f,
							0f, 0f, 0f, 3f / 4, 0f, 0f, 0f
						));
						break;
					case LEVEL_TYPE.MEDIUM:
						_missionInfo.addElement<TextLocalized>(new TextLocalized
						(
							"gp_collect",
							FONT.MilesFontYellow,
							TextAnchor.MiddleCenter, 0, 0f,
							0, -370, 277f, -2f,
							0f, 0f, 0f, 3f / 4, 0f, 0f, 0f
						));

						string[] str = RalnoTec.instance.getString(CLOUD.STRING_MISSION_COLLECTABLES).Split(';');
						for (int i = 0; i < str.Length; i++) {

							_missionInfo.addElement<Element>(new Element(WMManifest.stringToAsset(str[i]), string.Empty, -190f + 90f * i, 277f, -2f));
						}

						break;
					case LEVEL_TYPE.HARD:
						_missionInfo.addElement<TextLocalized>(new TextLocalized
						(
							"gp_calpurnia_briefing_3",
							FONT.MilesFontYellow,
							TextAnchor.MiddleCenter, 0, 0f,
							0, -150, 277f, -2f,
							0f, 0f, 0f, 3f / 4, 0f, 0f, 0f
						));
						break;
					case LEVEL_TYPE.REALLY_HARD:
						_missionInfo.addElement<TextLocalized>(new TextLocalized
						(
							"gp_thurio_briefing_distance",
							FONT.MilesFontYellow,
							TextAnchor.MiddleCenter, 0, 0f,
							0, -150, 277f, -2f,
							0f, 0f, 0f, 3f / 4, 0f, 0f, 0f
						));
						break;
					case LEVEL_TYPE.BOSS:
						_missionInfo.addElement<TextLocalized>(new TextLocalized
						(
							"gp_calpurnia_briefing_4",
							FONT.MilesFontYellow,
							TextAnchor.MiddleCenter, 0, 0f,
							0, -150, 277f, -2f,
							0f, 0f, 0f, 3f / 4, 0f, 0f, 0f
						));
						break;
					case LEVEL_TYPE.ENDLESS:
						_missionInfo.addElement<TextLocalized>(new TextLocalized
						(
							"gp_calpurnia_briefing_endless",
							FONT.MilesFontYellow,
							TextAnchor.MiddleCenter, 0, 0f,
							0, -150, 277f, -2f,
							0f, 0f, 0f, 3f / 4, 0f, 0f, 0f
						));
						break;
				}

			}
			else {
				// This branch covers any planet other than the three checked above.
				switch ((LEVEL_TYPE)RalnoTec.instance.getInt(CLOUD.INT_GAME_LEVEL)) {
					case LEVEL_TYPE.EASY:
						_missionInfo.addElement<TextLocalized>(new TextLocalized
						(
							"gp_thurio_briefing_rover",
							FONT.MilesFontYellow,
							TextAnchor.MiddleCenter, 0, 0f,
							0, -150, 277f, -2f,
							0f, 0f, 0f, 3f / 4, 0f, 0f, 0f
						));
						break;
					case LEVEL_TYPE.REALLY_HARD:
					case LEVEL_TYPE.BOSS:
					case LEVEL_TYPE.ENDLESS:

						_missionInfo.addElement<TextLocalized>(new TextLocalized
						(
							"gp_thurio_briefing_distance",
							FONT.MilesFontYellow,
							TextAnchor.MiddleCenter, 0, 0f,
							0, -150, 277f, -2f,
							0f, 0f, 0f, 3f / 4, 0f, 0f, 0f
						));
						break;
					case LEVEL_TYPE.EASY_MID:
					case LEVEL_TYPE.MEDIUM:
					case LEVEL_TYPE.HARD:
						_missionInfo.addElement<TextLocalized>(new TextLocalized
						(
							"gp_collect",
							FONT.MilesFontYellow,
							TextAnchor.MiddleCenter, 0, 0f,
							0, -370, 277f, -2f,
							0f, 0f, 0f, 3f / 4, 0f, 0f, 0f
						));

						string[] str2 = RalnoTec.instance.getString(CLOUD.STRING_MISSION_COLLECTABLES).Split(';');
						for (int i = 0; i < str2.Length; i++) {

							_missionInfo.addElement<Element>(new Element(WMManifest.stringToAsset(str2[i]), string.Empty, -190f + 90f * i, 277f, -2f));

						}

						break;
					case LEVEL_TYPE.BONUS:
						_missionInfo.addElement<TextLocalized>(new TextLocalized
						(
							"gp_thurio_briefing_loretta",
							FONT.MilesFontYellow,
							TextAnchor.MiddleCenter, 0, 0f,
							0, -150, 277f, -2f,
							0f, 0f, 0f, 3f / 4, 0f, 0f, 0f
						));
						break;
					case LEVEL_TYPE.BONUS_ENDLESS:
						_missionInfo.addElement<TextLocalized>(new TextLocalized
						(
							"gp_thurio_briefing_endless",
							FONT.MilesFontYellow,
							TextAnchor.MiddleCenter, 0, 0f,
							0, -150, 277f, -2f,
							0f, 0f, 0f, 3f / 4, 0f, 0f, 0f
						));
						break;
				}
			}
		}
	}

	/// <summary>
	/// A headphone connection change opens the pause menu through the same guard as the button.
	/// </summary>
	private void _onHeadphoneConnectionChange(WMEvent pEvent) {

		openPauseMenu();
	}


	private void _onButtonPause(WMEvent pEvent) {

		openPauseMenu();
	}

	private void openPauseMenu() {

		// Only acts when this screen is fully open and on top. This ignores requests during
		// transitions or while the menu already covers it.
		if (!_isOnTop || _state != SCREEN_STATE.OPEN)
			return;

		// Ends the briefing before pausing. _onVOComplete runs only if the intro has not finished
		// yet, and hideMissionInfo removes the panel.
		_onVOComplete(null);
		hideMissionInfo();

		RalnoTec.instance.sound.playClip("button_click", 1, true);
		ConstantsApp.dispatchFlowEvent(FLOW.FLOW_OPEN_GAMEPLAY_MENU);
	}

	/// <summary>
	/// Only an Escape key-down on the top screen is handled, and it goes through the same guard as
	/// the pause button.
	/// </summary>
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

						openPauseMenu();

						break;
				}
				break;
		}

	}

	public override void update(float dt)
	{
		// Passing 0 while paused freezes the base update. The meteor blink below uses the real dt,
		// so it keeps running while paused.
		base.update(ConstantsApp.isPaused ? 0f : dt);

		if (blinkDuration > 0)
		{
			blinkTimer += dt;

			// Within each 0.5 s cycle the alert shows for the first 0.25 s and hides for the rest.
			// With blinkDuration at 2, the warning clip plays each time the timer passes 0.5,
			// roughly every half second until the duration runs out.
			if (blinkTimer > .25)
				_meteorNotification.renderable.visible = false;
			else
				_meteorNotification.renderable.visible = true;

			if (blinkTimer > .5f)
			{
				RalnoTec.instance.sound.playClip("meteor_warning", 1, true);
				blinkTimer -= .5f;
			}

			blinkDuration -= dt;
			
			// Forces the alert hidden at the end, since the last frame may have fallen in the
			// visible phase.
			if(blinkDuration <= 0)
			{
				_meteorNotification.renderable.visible = false;
			}
		}
	}
}
