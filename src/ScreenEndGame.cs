/*
 * Drives the post-mission screen: the constructor reads the finished run from RalnoTec's cloud
 * values, saves progress, plays win or lose audio and picks the first end state. _buildScreen
 * creates one holder and contents element per state, and _setEndState moves between them with a
 * slide-out, swap and slide-in of the tray. Segment callbacks, clicks and space presses walk the
 * win chain GAME_WIN, HEIROGLYPH, SCORE_MISSION, then UPGRADE or the menu. Retry goes to LOADING,
 * and update waits for the level-generation flag before announcing that the world is loaded.
 */
using com.valdador.core.behaviours;
using System;
using System.Collections.Generic;
using UnityEngine;

public class ScreenEndGame : ScreenBase {
  /// <summary>
  /// Steps of the end sequence. NONE is the starting value, so the first _setEndState call always
  /// passes its same-state check. CLOSING and LOADING are exit states that block further progress.
  /// </summary>
  private enum END_STATE {
    NONE,

    GAME_LOSE,
    GAME_WIN,
    HEIROGLYPH,
    SCORE_MISSION,
    SCORE_RACE,
    PROGRESS,
    UPGRADE,

    CLOSING,
    LOADING
  }

  /// <summary>
  /// IDLE is the only tween state in which input and button clicks are acted on. OUT and IN cover
  /// the two halves of a tray swap.
  /// </summary>
  private enum TWEEN_STATE {
    IDLE,
    OUT,
    IN
  }

  /// <summary>
  /// Seconds for each half of a tray swap, so a non-instant state change takes 0.5 seconds in all.
  /// </summary>
  private const float _TWEEN_TIME = 0.25f;

  private Element _tray;
  private Element _trayCenter;
  private TextElement _title;
  private ButtonBase _skipButton;

  /// <summary>
  /// Maps each state to its visible tray backing. GAME_LOSE, GAME_WIN and HEIROGLYPH share one
  /// tray, so all holders are hidden before the current one is shown.
  /// </summary>
  private Dictionary<END_STATE, Element> _holder;
  /// <summary>
  /// Maps each state to its own contents element. Only the current state's contents are visible.
  /// </summary>
  private Dictionary<END_STATE, Element> _contents;
  /// <summary>
  /// Holds only the states that have an animated segment; _updateTray starts a segment only when
  /// its key is present.
  /// </summary>
  private Dictionary<END_STATE, EndGameSegment> _segments;

  private END_STATE _endState;
  private TWEEN_STATE _tweenState;
  private UNLOCK_ITEM _unlockItem;

  /// <summary>
  /// Ensures update dispatches EVENT_WORLD_LOADED once, even though CLOSING or LOADING persists
  /// across many frames.
  /// </summary>
  private bool _closing;
  /// <summary>
  /// Pool of sparkle particles for the final-level celebration.
  /// </summary>
  private ElementCache<SimplePooledParticle> _simpleParticleCache;

	/// <summary>
	/// The body calls _setEndState and hides _skipButton, so it needs the screen elements and
	/// dictionaries to exist before it runs.
	/// </summary>
	public ScreenEndGame(SCREEN pId) : base(pId)
  {
    MISSION_TYPE missionType = (MISSION_TYPE)RalnoTec.instance.getInt(CLOUD.INT_MISSION_TYPE);
    _unlockItem = MissionData.getMissionUnlockItem(RalnoTec.instance.getInt(CLOUD.INT_GAME_LEVEL), (PLANET)RalnoTec.instance.getInt(CLOUD.INT_PLANET));

    int level = RalnoTec.instance.getInt(CLOUD.INT_GAME_LEVEL);
    int glyphs = RalnoTec.instance.getInt(CLOUD.INT_GLYPHS_COLLECTED);
    int score = Mathf.RoundToInt(RalnoTec.instance.getFloat(CLOUD.FLOAT_SCORE));
    PLANET planet = (PLANET)RalnoTec.instance.getInt(CLOUD.INT_PLANET);
    // Example: a timer of 12.3456 becomes 1234.56, rounds to 1235 and divides back to 12.35.
    float time = Mathf.Round(RalnoTec.instance.getFloat(CLOUD.FLOAT_SCREEN_TIMER) * 100.0f) / 100.0f; // round seconds to two decimal places

    // record completion time in DMO
    DMOHelper.timingAction(planet.ToString() + "_" + level.ToString(), time);

    // Endless missions always save and count as a win. Other mission types save and unlock only
    // when BOOL_WON_LAST_GAME is set, and otherwise show the lose tray.
    if(missionType == MISSION_TYPE.ENDLESS) {
      SaveData.instance.completeLevel(RalnoTec.instance.getInt(CLOUD.INT_GAME_LEVEL), glyphs, score, (PLANET)RalnoTec.instance.getInt(CLOUD.INT_PLANET));

      RalnoTec.instance.sound.playClip("level_complete");
      RalnoTec.instance.sound.playVO("vo_end_mission_win");
      RalnoTec.instance.sound.playMusic("music_endGame_win", 0.75f);

      if(RalnoTec.instance.getInt(CLOUD.INT_PLANET) == (int)PLANET.SPACE_SIM) {
        // race score
        _setEndState(END_STATE.SCORE_RACE, true);
      } else {
        // score
        _setEndState(END_STATE.SCORE_MISSION, true);
      }

      // This must follow _setEndState, because the instant _setStateDisplay inside that call makes
      // the skip button visible again.
      if(_unlockItem == UNLOCK_ITEM.NONE) {
        _skipButton.renderable.visible = false;
      }

      DMOHelper.gameAction("success", string.Empty, string.Empty);
    } else if(RalnoTec.instance.getBool(CLOUD.BOOL_WON_LAST_GAME)) {
      // gonad won the match against karl
      SaveData.instance.completeLevel(level, glyphs, score, (PLANET)RalnoTec.instance.getInt(CLOUD.INT_PLANET));

      _unlockItem = MissionData.getMissionUnlockItem(RalnoTec.instance.getInt(CLOUD.INT_GAME_LEVEL), (PLANET)RalnoTec.instance.getInt(CLOUD.INT_PLANET));
      SaveData.instance.unlockItem(_unlockItem);
      Debug.Log("UNLOCKING " + _unlockItem.ToString());

      RalnoTec.instance.sound.playClip("level_complete");
      RalnoTec.instance.sound.playVO("vo_end_mission_win");
      RalnoTec.instance.sound.playMusic("music_endGame_win", 0.75f);

      _setEndState(END_STATE.GAME_WIN, true);
      DMOHelper.gameAction("success", string.Empty, string.Empty);
    } else {
      RalnoTec.instance.sound.playClip("screen_open");
      RalnoTec.instance.sound.playVO("vo_end_mission_fail");
      RalnoTec.instance.sound.playMusic("music_endGame_lose", 0.75f);

      _setEndState(END_STATE.GAME_LOSE, true);
      DMOHelper.gameAction("game_end", "fail", string.Empty);
    }

    // Cleared here so update can later dispatch the world-loaded event once.
    _closing = false;
	}

  protected override void _buildScreen()
  {
    addElement<Element>(new Element(ASSET.questcom_bg_half, string.Empty, 0.0f, 0.0f, 5.0f, 0.0f, 0.0f, 0.0f, 1.01f));

    // _buildStateButtons reads _unlockItem to choose the upgrade icon, so it is refreshed before
    // that call.
    _unlockItem = MissionData.getMissionUnlockItem(RalnoTec.instance.getInt(CLOUD.INT_GAME_LEVEL), (PLANET)RalnoTec.instance.getInt(CLOUD.INT_PLANET));
    _tray = addElement<Element>(new Element(ASSET.mm_end_full_backing, string.Empty, 0.0f, 27.0f, 0.0f));
    // Offset of -27 cancels the tray's +27 y position, so the state content is laid out around the
    // screen origin.
    _trayCenter = _tray.addElement<Element>(new Element(ASSET.NONE, "traycenter", 0.0f, -27.0f, -1.0f));

    _holder = new Dictionary<END_STATE, Element>();
    _contents = new Dictionary<END_STATE, Element>();
    _segments = new Dictionary<END_STATE, EndGameSegment>();

    // Also filled with 10 elements up front, so the first celebration bursts have particles ready.
    _simpleParticleCache = new ElementCache<SimplePooledParticle>("SimpleParticleCache", 30, 20, 20);
    _simpleParticleCache.fillCache(10);

    _buildStateButtons();

    _title = _trayCenter.addElement<TextLocalized>(new TextLocalized(string.Empty, FONT.MilesFontGreen, TextAnchor.MiddleCenter, 0, 0.0f, 0, 0.0f, -145.0f, -1.0f, 0.0f, 0.0f, 0.0f, 0.65f, 0.0f, 0.0f, 0.0f));

    // The skip button is shared by every state; _setStateDisplay decides its visibility for each
    // state.
    _skipButton = _trayCenter.addElement<ButtonBase>(new ButtonBase(_tween, null, ASSET.mm_end_skip, string.Empty, 0.0f, 195.0f));
    _skipButton.addElement<TextLocalized>(new TextLocalized("eg_skip", FONT.MilesFontGreen, TextAnchor.MiddleCenter, 0, 0.0f, 0, 0.0f, 0.0f, -1.0f, 0.0f, 0.0f, 0.0f, 0.5f, 0.0f, 0.0f, 0.0f));
    _skipButton.dispatcher.addEventListener(EVENT.CLICK, _onButtonSkipClick);
  }

  /// <summary>
  /// Drops references to the element tree and disposes only the particle cache before the base
  /// screen cleans up.
  /// </summary>
  public override void dispose()
  {
    _tray = null;
    _trayCenter = null;
    _holder = null;
    _contents = null;
    _title = null;
    _skipButton = null;
    _segments = null;

    if(_simpleParticleCache != null) {
      _simpleParticleCache.dispose();
    }
    _simpleParticleCache = null;
    
    base.dispose();
  }

  /// <summary>
  /// Builds three backings: the objective tray, the upgrade tray and an empty holder. It then
  /// attaches each state's contents to the right one and records both in the dictionaries.
  /// </summary>
  private void _buildStateButtons()
  {
    Element holder = _trayCenter.addElement<Element>(new Element(ASSET.NONE, "TrayHolder", 0.0f, 30.0f));
    Element tray = holder.addElement<Element>(new Element(ASSET.mm_end_objective_tray, string.Empty));
    Element largeInterior = tray.addElement<Element>(new Element(ASSET.NONE, "LargeInterior", 0.0f, 0.0f, 0.0f));

    Element upgradeTray = holder.addElement<Element>(new Element(ASSET.mm_end_upgrade_tray, string.Empty));
    Element upgradeInter = upgradeTray.addElement<Element>(new Element(ASSET.NONE, "UpgradeInsert"));
    // Has no art, so score, progress and loading states show their contents without a backing.
    Element emptyTray = holder.addElement<Element>(new Element(ASSET.NONE, "EmptyTray"));

    // NONE and CLOSING get no dictionary entries. _setStateDisplay never calls _updateTray for
    // them, which would otherwise fail the lookup.
    foreach(END_STATE state in WMUtils.getEnumList<END_STATE>()) {
      switch(state) {
      // The lose state has no segment, so it never advances by itself and leaves the player to
      // retry or go to the menu.
      case END_STATE.GAME_LOSE:
        _holder[state] = tray;
        _contents[state] = largeInterior.addElement<Element>(new Element(ASSET.NONE, "GameLoseContents"));

        ButtonBase retry = _contents[state].addElement<ButtonBase>(new ButtonBase(_tween, null, ASSET.mm_end_skip, string.Empty, 0.0f, -40.0f));
        retry.addElement<TextLocalized>(new TextLocalized("eg_retry", FONT.MilesFontGreen, TextAnchor.MiddleCenter, 0, 0.0f, 0, 0.0f, 0.0f, -1.0f, 0.0f, 0.0f, 0.0f, 0.5f, 0.0f, 0.0f, 0.0f));
        retry.dispatcher.addEventListener(EVENT.CLICK, _onButtonRetryClick);

        ButtonBase menu = _contents[state].addElement<ButtonBase>(new ButtonBase(_tween, null, ASSET.mm_end_skip, string.Empty, 0.0f, 40.0f));
        menu.addElement<TextLocalized>(new TextLocalized("eg_menu", FONT.MilesFontGreen, TextAnchor.MiddleCenter, 0, 0.0f, 0, 0.0f, 0.0f, -1.0f, 0.0f, 0.0f, 0.0f, 0.5f, 0.0f, 0.0f, 0.0f));
        // The menu button reuses the skip handler, so it returns to world select under the same
        // guards.
        menu.dispatcher.addEventListener(EVENT.CLICK, _onButtonSkipClick);
        break;
      case END_STATE.GAME_WIN:
        _holder[state] = tray;
        _contents[state] = largeInterior.addElement<Element>(new Element(ASSET.NONE, "GameWinContents"));
        _segments[state] = _contents[state].addElement<EndGameSegmentObjectiveComplete>(new EndGameSegmentObjectiveComplete((int)state, _tween, _onSegmentComplete));
        break;
      case END_STATE.HEIROGLYPH:
        _holder[state] = tray;
        _contents[state] = largeInterior.addElement<Element>(new Element(ASSET.NONE, "GameWinContents"));
        _segments[state] = _contents[state].addElement<EndGameSegmentHeiroglyph>(new EndGameSegmentHeiroglyph((int)state, _tween, _onSegmentComplete));
        break;
      case END_STATE.SCORE_MISSION:
          // The score states share emptyTray but each has its own contents, so only the current
          // one shows.
          _holder[state] = emptyTray;
          _contents[state] = emptyTray.addElement<Element>(new Element(ASSET.NONE, "ScoreMissionContents"));
          _segments[state] = _contents[state].addElement<EndGameSegmentMissionScore>(new EndGameSegmentMissionScore((int)state, _tween, _onSegmentComplete));
          break;
      case END_STATE.SCORE_RACE:
        _holder[state] = emptyTray;
        _contents[state] = emptyTray.addElement<Element>(new Element(ASSET.NONE, "ScoreRaceContents"));
        _segments[state] = _contents[state].addElement<EndGameSegmentCCScore>(new EndGameSegmentCCScore((int)state, _tween, _onSegmentComplete));
        break;
      case END_STATE.PROGRESS:
          _holder[state] = emptyTray;
          _contents[state] = emptyTray.addElement<Element>(new Element(ASSET.NONE, "ProgressContents"));
          _contents[state].addElement<TextElement>(new TextElement("fpo you gained x progress", FONT.MilesFontGreen, TextAnchor.MiddleCenter, 0, 0.0f, 0, 0.0f, 0.0f, -1.0f, 0.0f, 0.0f, 0.0f, 0.5f, 0.0f, 0.0f, 0.0f));
          break;
      case END_STATE.UPGRADE:
        _holder[state] = upgradeTray;
        _contents[state] = upgradeInter.addElement<Element>(new Element(ASSET.NONE, "UpgradeContents"));

        // The icon is chosen once at build time from _unlockItem. Items outside the listed cases
        // leave ASSET.NONE and add no image.
        ASSET assetA = ASSET.NONE;
        switch(_unlockItem) {
        case UNLOCK_ITEM.BLAST_BOARD: assetA = ASSET.mm_end_blastboard;
          break;
        case UNLOCK_ITEM.BOOST: assetA = ASSET.mm_end_speed;
          break;
        case UNLOCK_ITEM.HEAT_RAY: assetA = ASSET.mm_end_heatray;
          break;
        case UNLOCK_ITEM.LASER_RANG: assetA = ASSET.mm_end_laserang;
          break;
        case UNLOCK_ITEM.SHIELD: assetA = ASSET.mm_end_shield;
          break;
        case UNLOCK_ITEM.GLOW: assetA = ASSET.mm_end_glow;
          break;
        }

        if(assetA != ASSET.NONE) {
          _contents[state].addElement<Element>(new Element(assetA, string.Empty));
        }
        break;
      // Shows the return-to-world text while the retry flow loads.
      case END_STATE.LOADING:
        _holder[state] = emptyTray;
        _contents[state] = emptyTray.addElement<Element>(new Element(ASSET.NONE, "LoadingContents"));
        _contents[state].addElement<TextLocalized>(new TextLocalized("eg_return_to_world", FONT.MilesFontGreen, TextAnchor.MiddleCenter, 0, 0.0f, 0, 0.0f, 0.0f, -1.0f, 0.0f, 0.0f, 0.0f, 0.5f, 0.0f, 0.0f, 0.0f));
        break;
      case END_STATE.CLOSING:
        break;
      }
    }
  }

  /// <summary>
  /// When pInstant is true, the display swaps immediately with no tray slide. The constructor uses
  /// this for the first state.
  /// </summary>
  private void _setEndState(END_STATE pState, bool pInstant = false)
  {
    // Guards against repeated requests for the same state restarting the tray tween.
    if(pState == _endState) {
      return;
    }

    // The state is stored before the tween starts, so _setStateDisplay reads the new state when
    // the tray is offscreen.
    _endState = pState;
    switch(_endState) {
    case END_STATE.GAME_LOSE:
    case END_STATE.GAME_WIN:
    case END_STATE.HEIROGLYPH:
    case END_STATE.SCORE_MISSION:
    case END_STATE.SCORE_RACE:
    case END_STATE.PROGRESS:
    case END_STATE.UPGRADE:
    case END_STATE.LOADING:
      _tweenOutTray(pInstant);
      break;
    case END_STATE.CLOSING:
      break;
    }
  }

  /// <summary>
  /// Resets every holder and contents element to hidden, then shows only the current state's pair
  /// and sets its title.
  /// </summary>
  private void _setStateDisplay()
  {
    foreach(Element holder in _holder.Values) {
      holder.renderable.visible = false;
    }

    foreach(Element contents in _contents.Values) {
      contents.renderable.visible = false;
    }

    // Reset here so that only GAME_LOSE and LOADING hide it; each state change resets it.
    _skipButton.renderable.visible = true;

    switch(_endState) {
    case END_STATE.GAME_LOSE:
      _title.setText("eg_try_again");
      _updateTray();

      _skipButton.renderable.visible = false;
      break;
    case END_STATE.GAME_WIN:
      // On the final-level win, a special title is shown and the celebration runs.
      if(RalnoTec.instance.getInt(CLOUD.INT_GAME_LEVEL) == 7) {
        _title.setText("eg_all_complete");

        // Example burst: i = 10 fires after 1 second at x between ±275 and ±425 and y between ±125
        // and ±250. The 75 bursts span 0 to 7.4 seconds.
        for(int i = 0; i < 75; i++) {
          _celebrateParticles(i * .1f,
            RalnoTec.instance.random.getRandomFloat(275, 425) * (RalnoTec.instance.random.getRandomInt(0, 1) == 1 ? 1 : -1),
            RalnoTec.instance.random.getRandomFloat(125, 250) * (RalnoTec.instance.random.getRandomInt(0, 1) == 1 ? 1 : -1)
          );
        }
      } else {
        _title.setText("eg_complete");
      }
      _updateTray();
      break;
    case END_STATE.HEIROGLYPH:
      _title.setText("eg_found");
      _updateTray();
      break;
    case END_STATE.SCORE_MISSION:
    case END_STATE.SCORE_RACE:
      _title.setText("eg_score_title");
      _updateTray();
      break;
    case END_STATE.PROGRESS:
      _title.setText("eg_progress_title");
      _updateTray();
      break;
    case END_STATE.UPGRADE:
      string key = string.Empty;
      switch(_unlockItem) {
      case UNLOCK_ITEM.BLAST_BOARD: key = "eg_upgrade_blastboard";
        break;
      case UNLOCK_ITEM.BOOST: key = "eg_upgrade_boost";
        break;
      case UNLOCK_ITEM.HEAT_RAY: key = "eg_upgrade_heatray";
        break;
      case UNLOCK_ITEM.GLOW: key = "eg_upgrade_glow";
        break;
      case UNLOCK_ITEM.LASER_RANG: key = "eg_upgrade_laserang";
        break;
      case UNLOCK_ITEM.SHIELD: key = "eg_upgrade_shield";
        break;
      }

      _title.setText(key);
      _updateTray();
      break;
    case END_STATE.LOADING:
      _title.setText("eg_wait");
      _updateTray();
      _skipButton.renderable.visible = false;
      break;
    }
  }

  /// <summary>
  /// Advances one step in the flow; GAME_LOSE, LOADING and CLOSING ignore it.
  /// </summary>
  private void _progressEndGameScreen()
  {
    switch(_endState) {
    case END_STATE.GAME_LOSE:
      break;
    case END_STATE.GAME_WIN:
      // heiroglyph
      _setEndState(END_STATE.HEIROGLYPH);
      break;
    case END_STATE.HEIROGLYPH:
      // score
      _setEndState(END_STATE.SCORE_MISSION);
      break;
    // From the mission score, the flow shows the upgrade only when the level has an unlock item.
    case END_STATE.SCORE_MISSION:
      if(_unlockItem != UNLOCK_ITEM.NONE) {
        _setEndState(END_STATE.UPGRADE);
      } else {
        _returnToWorldSelect();
      }
      break;
    case END_STATE.SCORE_RACE:
      _returnToWorldSelect();
      break;
    case END_STATE.PROGRESS:
      _returnToWorldSelect();
      break;
    case END_STATE.UPGRADE:
      _returnToWorldSelect();
      break;
    case END_STATE.LOADING:
    case END_STATE.CLOSING:
      break;
    }
  }

  /// <summary>
  /// Receives the integer state that each segment was built with.
  /// </summary>
  private void _onSegmentComplete(int pState)
  {
    // Ignores a segment that finishes after the player has already moved to another state, so the
    // flow does not skip a step.
    if(pState != (int)_endState) {
      return;
    }

    switch((END_STATE)pState) {
    case END_STATE.HEIROGLYPH:
      // The hieroglyph result stays up for 1.5 seconds and other segments for 0.75 seconds before
      // the screen advances automatically.
      _tween.timer(1.5f, 0.0f).onComplete(_segmentTimerOver);
      break;
    default:
      _tween.timer(0.75f, 0.0f).onComplete(_segmentTimerOver);
      break;
    }
  }

  private void _segmentTimerOver(params object[] pParams)
  {
    _progressEndGameScreen();
  }

  /// <summary>
  /// Runs after the new tray has slid fully in. Here LOADING hands control back to the game, and
  /// HEIROGLYPH and UPGRADE play their voice-over.
  /// </summary>
  private void _onTweenInComplete()
  {
    switch(_endState) {
    case END_STATE.LOADING:
      ConstantsApp.dispatchFlowEvent(FLOW.FLOW_CLOSE_END_GAME_TO_GAME);
      break;
    case END_STATE.HEIROGLYPH:
      int glyphs = RalnoTec.instance.getInt(CLOUD.INT_GLYPHS_COLLECTED);
      // Example: 5 glyphs falls to default and plays the glyphs_3 line. Counts 0, 1 and 2 each
      // have their own line.
      switch(glyphs) {
      case 0: RalnoTec.instance.sound.playVO("vo_end_mission_glyphs_0");
        break;
      case 1: RalnoTec.instance.sound.playVO("vo_end_mission_glyphs_1");
        break;
      case 2: RalnoTec.instance.sound.playVO("vo_end_mission_glyphs_2");
        break;
      default: RalnoTec.instance.sound.playVO("vo_end_mission_glyphs_3");
        break;
      }
      break;
    case END_STATE.UPGRADE:
      RalnoTec.instance.sound.playVO("vo_end_mission_upgrade");
      break;
    default:
      break;
    }
  }

  /// <summary>
  /// Shows the current state's holder and contents and starts its segment, if it has one, so
  /// segment timing begins while the tray slides in.
  /// </summary>
  private void _updateTray()
  {
    _holder[_endState].renderable.visible = true;
    _contents[_endState].renderable.visible = true;

    if(_segments.ContainsKey(_endState)) {
      _segments[_endState].start();
    }
  }
  
  /// <summary>
  /// A non-instant change moves _tweenState off IDLE, which blocks input until _tweenInComplete.
  /// </summary>
  private void _tweenOutTray(bool pInstant)
  {
    if(pInstant) {
      _setStateDisplay();
      return;
    }

    _tweenState = TWEEN_STATE.OUT;
    // Slides the tray left by one stage width to take it off screen.
    _tween.tween(_tray.pos, _TWEEN_TIME, WMTweener.dict(PROPERTY.x, -ConstantsApp.STAGE_WIDTH), true, "easeIn").onComplete(_tweenOutComplete);
  }

  private void _tweenOutComplete(params object[] pParams)
  {
    _tweenState = TWEEN_STATE.IN;
    // Jumps the tray to the right side, so the new content enters from the opposite side it left
    // from.
    _tray.pos.x = ConstantsApp.STAGE_WIDTH;
    _tween.tween(_tray.pos, _TWEEN_TIME, WMTweener.dict(PROPERTY.x, 0), true, "easeOut").onComplete(_tweenInComplete);

    // The content swaps while the tray is off screen, so the switch is not seen.
    _setStateDisplay();
  }

  private void _tweenInComplete(params object[] pParams)
  {
    _tweenState = TWEEN_STATE.IDLE;
    _onTweenInComplete();
  }

  protected override void _onViewportResize() { }

  protected override void _openScreen()
  {
    WMTweenUtils.easeBounceIn(_tray, _tween).onComplete(_onOpenComplete);
  }

  /// <summary>
  /// Sets OUT so _onEventInput and the button guards ignore input during the close animation.
  /// </summary>
  protected override void _closeScreen()
  {
    _tweenState = TWEEN_STATE.OUT;
    RalnoTec.instance.sound.playClip("screen_close");
    WMTweenUtils.easeBounceOut(_tray, _tween).onComplete(_onCloseComplete);
  }

  /// <summary>
  /// Returning to IDLE here first enables input after the open animation.
  /// </summary>
  protected override void _onOpenComplete(params object[] pParams)
  {
    _tweenState = TWEEN_STATE.IDLE;
    base._onOpenComplete();
  }

  protected override void _onCloseComplete(params object[] pParams)
  {
    base._onCloseComplete();
  }

  /// <summary>
  /// Acts only on release (UP) events, and only when the screen is on top, fully open and no tray
  /// tween is running.
  /// </summary>
  protected override void _onEventInput(INPUT_TYPE pInput, INPUT_PHASE pPhase, WMPointer pPointer)
  {
    if(_isOnTop == false) { return; }

    switch(_tweenState) {
    case TWEEN_STATE.IDLE:
      switch(_state) {
      case SCREEN_STATE.OPEN:
        switch(pPhase) {
        case INPUT_PHASE.UP:
          switch(pInput) {
          case INPUT_TYPE.INPUT_ESCAPE:
            // Escape jumps straight to the menu from any state except the two exit states.
            if(_endState != END_STATE.CLOSING && _endState != END_STATE.LOADING) {
              _returnToWorldSelect();
            }
            break;
          case INPUT_TYPE.INPUT_MOUSE:
            // A mouse release on the skip button is left to that button's click handler. A release
            // anywhere else advances the flow.
            if(_skipButton.containsInput == false) {
              _progressEndGameScreen();
            }
            break;
          case INPUT_TYPE.INPUT_SPACE:
            _progressEndGameScreen();
            break;
          }

          break;
        }
        break;
      }
      break;
    }
  }

  /// <summary>
  /// The CLOSING check stops a second FLOW_CLOSE_END_GAME_TO_MENU dispatch after the menu was
  /// already chosen.
  /// </summary>
  protected void _onButtonSkipClick(WMEvent pEvent)
  {
    if(_isOnTop == false || _state != SCREEN_STATE.OPEN || _tweenState != TWEEN_STATE.IDLE || _endState == END_STATE.CLOSING) { return; }
    _returnToWorldSelect();
  }

  protected void _returnToWorldSelect()
  {
    ConstantsApp.dispatchFlowEvent(FLOW.FLOW_CLOSE_END_GAME_TO_MENU);
    // CLOSING changes no display. It stops _progressEndGameScreen and lets update watch for level
    // generation.
    _setEndState(END_STATE.CLOSING);
  }

  protected void _onButtonRetryClick(WMEvent pEvent)
  {
    // The LOADING check stops retry from firing twice. The CLOSING check stops the state from
    // changing to LOADING after the menu was chosen.
    if(_isOnTop == false || _state != SCREEN_STATE.OPEN || _tweenState != TWEEN_STATE.IDLE || _endState == END_STATE.LOADING || _endState == END_STATE.CLOSING) { return; }
    _setEndState(END_STATE.LOADING);
  }

  /// <summary>
  /// While exiting through CLOSING or LOADING, the frame loop polls BOOL_LEVEL_GEN_COMPLETE and
  /// dispatches EVENT_WORLD_LOADED once it is set.
  /// </summary>
  public override void update(float dt)
  {
    base.update(dt);

    switch(_endState) {
    case END_STATE.CLOSING:
    case END_STATE.LOADING:
      if(_closing == false && RalnoTec.instance.getBool(CLOUD.BOOL_LEVEL_GEN_COMPLETE) == true) {
        _closing = true;
        RalnoTec.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.EVENT_WORLD_LOADED));
      }
      break;
    }
  }

  /// <summary>
  /// Schedules one colored burst after a delay. All particles in the burst share one random tint,
  /// with each channel between 0.5 and 1.
  /// </summary>
  private void _celebrateParticles(float delay, float x, float y)
  {
    _tween.timer(delay, 0.0f).onComplete(delegate(object[] args) {
      float r = UnityEngine.Random.Range(0.5f, 1.0f);
      float g = UnityEngine.Random.Range(0.5f, 1.0f);
      float b = UnityEngine.Random.Range(0.5f, 1.0f);
      // Each burst requests 25 particles at the same point and parents them to this screen.
      for(int i = 0; i < 25; i++) {
        _requestPooledParticle(x, y, 5.0f, 0.0f, 2.0f, 2.0f, r, g, b, SIMPLE_PARTICLE_TYPE.SPARKLE, this);
      }
    });
  }

  /// <summary>
  /// Takes a particle from the pool, initializes and renders it, then attaches it to pParent, or to
  /// the screen when pParent is null.
  /// </summary>
  private SimplePooledParticle _requestPooledParticle(float pX, float pY, float pZ, float rotation, float scaleX, float scaleY, float r, float g, float b, SIMPLE_PARTICLE_TYPE pType, Element pParent)
  {
    SimplePooledParticle particle = _simpleParticleCache.requestElement();
    particle.init(pX, pY, pZ, rotation, scaleX, scaleY, r, g, b, pType, new WMPoint(0, 0, 0));
    particle.render();

    if(pParent == null) {
      addElement<SimplePooledParticle>(particle);
    } else {
      pParent.addElement<SimplePooledParticle>(particle);
    }

    return particle;
  }
}
