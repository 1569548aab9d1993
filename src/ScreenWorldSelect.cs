/*
 * Runs the world-selection menu: a carousel of planet displays with a row of pips, one horizontal
 * strip of level buttons per planet with a scroller bar under it, and settings and mail buttons.
 * _buildScreen creates one world, pip and mission container per PLANET value, then places the
 * saved planet at the centre with its neighbours at either side. _onEventInput sorts each gesture
 * by where it starts: mission strip, scroller bar or world area. Spins go through
 * _tweenWorldRootIndex and _setSpinState, and _onHudTweenOut swaps the visible strip and stores
 * the new planet in CLOUD.INT_PLANET. A level click walks _screenState from PRE_DIALOGUE through
 * an optional VO_WAIT to DIALOGUE, LOADING and CLOSE, with update driving the timers, drag inertia
 * and purchase-flag polling.
 */
using UnityEngine;

public class ScreenWorldSelect : ScreenBase
{
	/// <summary>
	/// Seconds spent in PRE_DIALOGUE before update moves on to DIALOGUE.
	/// </summary>
	private const float _WAIT_TIME 				= 0.65f;
	/// <summary>
	/// Interval at which the centred world's alpha toggles during PRE_DIALOGUE.
	/// </summary>
	private const float _BLINK_TIME 			= 0.02f;
	/// <summary>
	/// Interval at which the mail button's alpha toggles until the mail has been checked.
	/// </summary>
	private const float _MAIL_BLINK_TIME 		= 0.5f;
	
	/// <summary>
	/// A MOVE is ignored until the pointer's line vector is at least this long, so small jitters on
	/// a tap never start a drag.
	/// </summary>
	private const float _DRAG_START_DEAD 		= 20;
	
	/// <summary>
	/// Scale of the two side worlds; the centred world uses _WORLD_FULL_SIZE, which also sizes the
	/// pips and the active marker.
	/// </summary>
	private const float _WORLD_SMALL_SIZE 		= 0.5f;
	private const float _WORLD_FULL_SIZE 		= 0.75f;
	
	private const float _WORLD_OFFSET 			= 0;
	
	/// <summary>
	/// Which region the current gesture controls; it is chosen on the first MOVE past the dead zone
	/// and held until release or the end of the inertia tween.
	/// </summary>
	private enum TOUCH_DRAG_STATE
	{
		NONE,
		MISSION,
		MISSION_BAR,
		MISSION_SPINDOWN,
		WORLD
	}
	
	/// <summary>
	/// SPINNING blocks further swipes and edge taps until the carousel tween calls _spinComplete.
	/// </summary>
	private enum WORLD_SPIN_STATE
	{
		IDLE,
		SPINNING
	}
	
	/// <summary>
	/// Animation state of the leaderboard panel shown beside the SPACE_SIM world.
	/// </summary>
	private enum CC_STATE
	{
		IDLE,
		OPENING,
		OPEN,
		CLOSING
	}
	
	private Element _loadingText;
	private Element _bg;
	private Element _tray;
	private Element _hud;
	private Element _leftBug;
	/// <summary>
	/// The strip currently shown; always one entry of _missionContainers, swapped in
	/// _onHudTweenOut.
	/// </summary>
	private MissionSelectButtonHolder _missionContainer;
	/// <summary>
	/// One button strip per planet, indexed the same way as _worlds and _worldPips.
	/// </summary>
	private MissionSelectButtonHolder[] _missionContainers;
	private Element _missionScroller;
	
	/// <summary>
	/// Indexed by planet position; the code casts indices to PLANET and back, so array order and
	/// enum values must match.
	/// </summary>
	private Element[] _worlds;
	/// <summary>
	/// Rest position of the centred world; side worlds sit STAGE_CENTER_X to either side of it.
	/// </summary>
	private WMPoint _worldOrigin;
	
	private Element _settingsContainer;
	
	private Element[] _worldPips;
	private Element _activePip;
	private TextLocalized _planetName;
	
	/// <summary>
	/// Holds the last per-move drag delta in PROPERTY.x; on release it is tweened to 0 and update
	/// subtracts it from the strip each frame as inertia.
	/// </summary>
	private WMData<PROPERTY> _spinDown;
	private ButtonBase _mailButton;
	
	/// <summary>
	/// Only meaningful while the SPACE_SIM world is centred; _checkCCOut and _checkCCIn drive it.
	/// </summary>
	private CC_STATE _ccState;
	private Element _ccLeaderboard;
	private Element _ccPlanet;
	private Element _ccLockIcon;
	private Element _ccPlayIcon;
	private TextLocalized _ccText;
	
	/// <summary>
	/// _setWorldState ignores a request for the current state, so each state's entry actions run
	/// once.
	/// </summary>
	private WORLD_SEL_STATE _screenState;
	/// <summary>
	/// Minimum time spent in LOADING before CLOSE may be entered, even if level generation finishes
	/// first.
	/// </summary>
	private float _endTimer;
	private bool _endAllowed;
	/// <summary>
	/// Phase of the bobbing motion; reset to 0 after each spin so the new world starts at its rest
	/// height.
	/// </summary>
	private float _sin;
	private float _blinkTimer;
	private bool _blinkOn;
	
	private float _waitTimer;
	/// <summary>
	/// Zero means no blinking; update only counts down while it is above zero.
	/// </summary>
	private float _mailBlinkTimer;
	
	private TextLocalized _calandraText;
	private Element _calandraNumberIcon;
	private Element _calandraLockIcon;
	
	private TextLocalized _calpurniaText;
	private Element _calpurniaNumberIcon;
	private Element _calpurniaLockIcon;
	
	private TOUCH_DRAG_STATE _touchState;
	private float _touchOriginX;
	private float _missionOriginX;
	/// <summary>
	/// Set on DOWN and cleared on UP; a MOVE only picks a drag region while it is true, so gestures
	/// that began while the screen was not on top are never treated as drags.
	/// </summary>
	private bool _checkDrag;
	
	/// <summary>
	/// Travel of the scroller bar; it moves between -350 and +350 around its centre.
	/// </summary>
	private float _missionSpread;
	/// <summary>
	/// Pointer x from the previous MOVE, used to turn positions into per-move deltas.
	/// </summary>
	private float _lastViewX;
	/// <summary>
	/// Index of the centred world in _worlds, wrapped into range by _wrapIndexProperly.
	/// </summary>
	private int _worldRootIndex;
	private WORLD_SPIN_STATE _worldSpin;

	/// <summary>
	/// Cached purchase flags; update compares them with RalnoTec each frame and refreshes the
	/// labels when a flag changes.
	/// </summary>
	private bool _ccBuyState;
	private bool _calandraBuyState;
	private bool _calpurniaBuyState;
	
	public ScreenWorldSelect(SCREEN pId) : base(pId)
	{
		_screenState 	= WORLD_SEL_STATE.SEL_WORLD;
		_touchState 	= TOUCH_DRAG_STATE.NONE;
		_worldSpin 		= WORLD_SPIN_STATE.IDLE;
		_endAllowed 	= false;
		_endTimer 		= 0.2f;
		// A mail button that has already been checked starts with the timer at 0, so it never
		// blinks.
		_mailBlinkTimer 	= SaveData.instance.hasCheckedMail ? 0 : _MAIL_BLINK_TIME;
		
		_checkDrag 		= false;
		
		_spinDown 		= new WMData<PROPERTY>();
		_spinDown.setFloat(PROPERTY.x, 0);
		
		_ccState		= CC_STATE.IDLE;
		_ccBuyState = RalnoTec.instance.getBool(CLOUD.BOOL_IAP_CHASE_UNLOCKED);
		_calandraBuyState = RalnoTec.instance.getBool(CLOUD.BOOL_IAP_CALANDRA_UNLOCKED);
		_calpurniaBuyState = RalnoTec.instance.getBool(CLOUD.BOOL_IAP_CALPURNIA_UNLOCKED);
		
	}
	
	/// <summary>
	/// Builds all elements in this order: tray and backgrounds, then for each planet its world, pip
	/// and strip, then world placement, buttons, scroller and the initial scroll. The fields used
	/// by _calcCCText, _calcCalandraText and _calcCalpurniaText are assigned here, so those methods
	/// must not run before this.
	/// </summary>
	protected override void _buildScreen()
	{
		
		DMOHelper.pageView("main_menu");
		
		_loadingText = addElement<TextLocalized>(new TextLocalized("eg_loading", FONT.MilesFontYellow, TextAnchor.MiddleCenter, 0, 0, 0, 0, (ConstantsApp.STAGE_CENTER_Y - 50), 
			-10, 0.0f, 0.0f, 0.0f, 0.5f));
		_loadingText.renderable.visible = false;
		
		_tray = addElement<Element>(new Element(ASSET.NONE, "tray"));
		_bg = _tray.addElement<Element>(new Element(ASSET.mm_missions_bg_half, "", 0, 0, 0.0f, 0.0f, 0.0f, 0.0f, 1.01f));
		_tray.addElement<Element>(new Element(ASSET.watson_crick_screen, "", 0, + (-ConstantsApp.STAGE_HEIGHT), 5, 0.0f, 0.0f, 0.0f, 1.0f));
		_leftBug = _bg.addElement<Element>(new Element(ASSET.mm_missions_decal, "", 0, -100 + 150, -4, 0.0f, 0.0f, 0.0f, 1.0f));
		_planetName = _leftBug.addElement<TextLocalized>(new TextLocalized("name_thurio", FONT.MilesFontYellow, TextAnchor.MiddleLeft, 0, 0, 0, -60, -280, -3, 0.0f, 0.0f, 0.0f, 1.0f));
		_hud = _bg.addElement<Element>(new Element(ASSET.mm_missions_console, "", 0, ConstantsApp.STAGE_CENTER_Y, -6, 0.0f, 0.0f, 0.0f, 1.0f));
		
		// Every array below has one slot per enum value, and slot p belongs to planets[p].
		PLANET[] planets = WMUtils.getEnumList<PLANET>();
		_worlds = new Element[planets.Length];
		_worldPips = new Element[planets.Length];
		_missionContainers = new MissionSelectButtonHolder[planets.Length];
		
		float _pipSpacing = 25;
		// Centres the pip row on 0: with four planets and a spacing of 25, the start is -37.5 and
		// the pips sit at -37.5, -12.5, 12.5 and 37.5.
		float _pipStart = -((planets.Length - 1) * _pipSpacing) * 0.5f;
		
		ASSET _p = ASSET.NONE;
		
		// Horizontal distance between neighbouring level buttons.
		float _container = 180.0f;
		
		for(int p=0; p<planets.Length; p++)
		{
			PLANET _pl = planets[p];
			switch(_pl)
			{
			case PLANET.THURIO:
				_p = ASSET.mm_missions_thurio;
				break;
			case PLANET.SPACE_SIM:
				// SPACE_SIM gets a container holding a planet and a leaderboard instead of a
				// single sprite, and _p is set to NONE so _addPlanetDisplay is skipped for it.
				_buildCCDisplay(p, ASSET.space_chase_planet, 
					_pipStart + (p * _pipSpacing));
				_p = ASSET.NONE;
				break;
			case PLANET.CALPURNIA:				
				_p = ASSET.calpurnia_planet;
				break;
			case PLANET.CALANDRA:				
				_p = ASSET.calandra_planet;
				break;
			}
			
			if(_p != ASSET.NONE)
			{
				_addPlanetDisplay(p, _p, 
					_pipStart + (p * _pipSpacing));
			}
				
			
			// Strips start at y 101.5; only the selected one is moved to -98.5, here and in
			// _onHudTweenOut.
			_missionContainers[p] = _hud.addElement<MissionSelectButtonHolder>
				(new MissionSelectButtonHolder(ASSET.NONE, "MissionContainer", 0, 101.5f, -1, 0.0f, 0.0f, 0.0f, 1.0f));
			
			// Decides whether a button keeps room for the star column at x 65, in which case its
			// icon and score shift left to -15 or -16.
			bool _checkIfRightArrow = true;
			
			// A planet with no levels gets a "coming soon" strip with zero scroll bounds instead
			// of buttons.
			int _num = MissionData.getNumLevels(_pl);
			if(_num > 0)
			{			
				ASSET _icon = ASSET.NONE;
				
				// Spreads the buttons evenly around 0: with 5 levels _minX is 720 and the buttons
				// land at -360, -180, 0, 180 and 360.
				float _minX = ((_num-1) * _container);
				float _minX2 = _minX * 0.5f;
				
				for(int i=0; i<_num; i++)
				{
					_p = ASSET.mm_missions_button_locked;
					switch(_pl)
					{
					case PLANET.SPACE_SIM:
						_p = ASSET.mm_missions_button_chase;
						break;
					default:
						_p = ASSET.mm_missions_button_locked;
						
						string _asset = "mm_missions_button_";
						switch(_pl)
						{
						case PLANET.THURIO:
							_asset += "thurio";
							break;
						case PLANET.CALANDRA:
							_asset += "calandra";
							break;
						case PLANET.CALPURNIA:
							_asset += "calpurnia";
							break;
						}
						
						// Builds a manifest name from the planet and the one-based level number,
						// e.g. the THURIO button at i 2 becomes mm_missions_button_thurio_3.
						_asset += "_" + (i+1);
						
						_p = WMManifest.stringToAsset(_asset);

						// Locked levels get the lock icon; the last unlocked level gets the
						// infinite icon and no stars; every other level gets its numbered icon.
						if(SaveData.instance.levelLocked(i, _pl))
						{
							_icon = ASSET.mm_level_lock;
						}
						else if(i == (_num -1))
						{
							_checkIfRightArrow = false;
							_icon = ASSET.mm_missions_infinite;
						}
						else
						{
							_checkIfRightArrow = true;
							_icon = WMManifest.stringToAsset("mm_missions_" + (i+1));
						}
						break;
					}
					
					// The level index i is passed as the button's data, and _onLevelButtonClick
					// reads it back as "data".
					ButtonBase _b = _missionContainers[p].addElement<ButtonBase>(new ButtonBase(_tween, i, _p, "", -_minX2 + (_container * i), 0, -1, 0.0f, 0.0f, 0.0f, 1.0f));
					
					
					
					_b.dispatcher.addEventListener(EVENT.CLICK, _onLevelButtonClick);
					
					// Locked buttons are disabled and show only the lock icon on top.
					if(SaveData.instance.levelLocked(i, _pl))
					{
						_b.disable();
						_b.addElement<Element>(new Element(_icon, "", 0, 0, 
							-1, 0.0f, 0.0f, 0.0f, 1.0f, 1.0f, 1.0f, 0.0f));
					}
					else
					{
						switch(_pl)
						{
						case PLANET.SPACE_SIM:
							// The SPACE_SIM strip shows a single score, read for level 0.
							int _s = SaveData.instance.getLevelScore(0, _pl);
							
							// _ccText, _ccLockIcon and _ccPlayIcon are single fields, so they
							// refer to the last SPACE_SIM button built; _calcCCText toggles their
							// visibility and text.
							_ccText = _b.addElement<TextLocalized>(
								new TextLocalized("iap_go", FONT.MilesFontYellow,
									TextAnchor.MiddleCenter, 0, 0, 0, -15, 0, 
									-1, 0.0f, 0.0f, 0.0f, 0.8f, 0.0f, 0.0f, 0.0f));
							
							_ccLockIcon = _b.addElement<Element>(new Element(
								ASSET.mm_missions_lock, "", 0, 0, 
								-1, 0.0f, 0.0f, 0.0f, 0.4f));
							
							_ccLockIcon.pos.x = 60;
							
							_ccPlayIcon = _b.addElement<Element>(new Element(
								ASSET.mm_splash_play_icon, "", 0, 0, 
								-1, 0.0f, 0.0f, 0.0f, 0.5f));
							
							
							_ccPlayIcon.pos.x = 45;
			
							// With a stored score, the button moves right to x 100 to make room
							// for the "your score" label and value at x -150.
							if(_s > 0)
							{
								_b.pos.x = 100;
								
								_missionContainers[p].addElement<TextLocalized>(
									new TextLocalized("eg_your_score", FONT.MilesFontYellow,
										TextAnchor.MiddleCenter, 0, 0, 0, -150, -25, 
										-1, 0.0f, 0.0f, 0.0f, 0.5f, 0.0f, 0.0f, 0.0f));
									
								
								_missionContainers[p].addElement<TextElement>(
									new TextElement(_s.ToString(), FONT.MilesFontYellow,
										TextAnchor.MiddleCenter, 0, 0, 0, -150, 25, 
										-1, 0.0f, 0.0f, 0.0f, 0.6f, 0.0f, 0.0f, 0.0f));
							}
							
							_calcCCText();
							
							break;
						default:
							bool _check = true;
							
							
							// When a score is shown under the icon at y 38, the icon moves up by
							// 10.
							float _v = 0;
							float _num2 = SaveData.instance.getLevelScore(i, _pl);
							
							if(_num2 > 0)
							{
								_v = -10;
							}


							
							// Level 0 of CALANDRA and CALPURNIA is the purchase button: a buy
							// label and lock icon, or the number icon once bought, with visibility
							// set by the matching _calc method.
							if(_pl == PLANET.CALANDRA && i == 0)
							{
								
								_calandraText = _b.addElement<TextLocalized>(
									new TextLocalized("iap_buy", FONT.MilesFontYellow,
									TextAnchor.MiddleCenter, 0, 0, 0, -15, 0, 
									-1, 0.0f, 0.0f, 0.0f, 0.8f, 0.0f, 0.0f, 0.0f));
								
								_calandraLockIcon = _b.addElement<Element>(new Element(
								ASSET.mm_missions_lock, "", 0, 0, 
								-1, 0.0f, 0.0f, 0.0f, 0.4f));
								
								_calandraLockIcon.pos.x = 60;
								
								_calandraNumberIcon = _b.addElement<Element>(new Element(
								_icon, "", 0, 0, 
								-1, 0.0f, 0.0f, 0.0f, 1.0f));
								
								_calcCalandraText();
								
								
								if(_calandraBuyState)
								{
									_checkIfRightArrow = true;
									_check = true;
									_calandraNumberIcon.pos.x = -15;
									_calandraNumberIcon.pos.y = _v;
								}
								else
								{
									// While unpurchased, neither a score nor stars are drawn on
									// this button.
									_check = false;
									_checkIfRightArrow = false;
								}
							}
							else if(_pl == PLANET.CALPURNIA && i == 0)
							{
								UnityEngine.Debug.Log("Setting up calpurnia iap text");
								
								_calpurniaText = _b.addElement<TextLocalized>(
									new TextLocalized("iap_buy", FONT.MilesFontYellow,
									TextAnchor.MiddleCenter, 0, 0, 0, -15, 0, 
									-1, 0.0f, 0.0f, 0.0f, 0.8f, 0.0f, 0.0f, 0.0f));
								
								_calpurniaLockIcon = _b.addElement<Element>(new Element(
								ASSET.mm_missions_lock, "", 0, 0, 
								-1, 0.0f, 0.0f, 0.0f, 0.4f));
								
								_calpurniaLockIcon.pos.x = 60;
								
								_calpurniaNumberIcon = _b.addElement<Element>(new Element(
								_icon, "", 0, 0, 
								-1, 0.0f, 0.0f, 0.0f, 1.0f));
								
								_calcCalpurniaText();
								
								
								if(_calpurniaBuyState)
								{
									_checkIfRightArrow = true;
									_check = true;
									_calpurniaNumberIcon.pos.x = -15;
									_calpurniaNumberIcon.pos.y = _v;
								}
								else
								{
									_check = false;
									_checkIfRightArrow = false;
								}
							}
							else
							{
								
								// Plain levels: the icon is centred when there are no stars, else
								// shifted left.
								_b.addElement<Element>(new Element(_icon, "", _checkIfRightArrow ? -15 : 0, _v, 
									-1, 0.0f, 0.0f, 0.0f, 1.0f));
							}
							
							if(_check && _num2 > 0)
							{
								_b.addElement<TextElement>(
								new TextElement(_num2.ToString(), FONT.MilesFontYellow,
								TextAnchor.MiddleCenter, 0, 0, 0, _checkIfRightArrow ? -16 : 0, 38f
								, 
								-1, 0.0f, 0.0f, 0.0f, 0.25f, 0.0f, 0.0f, 0.0f));
							}
							
							// Three stars stacked at y 33.5, 0 and -33.5; the first _z are filled.
							// With 2 stars earned, the top two are filled and the bottom one is an
							// outline.
							if(_checkIfRightArrow)
							{
								int _z = SaveData.instance.getLevelStars(i, _pl);
							
								float _y = 33.5f;
								int _starCount = 3;
								
								
								for(int s=0; s<_starCount; s++)
								{
									_icon = ASSET.mm_missions_star_line;
									if(s < _z)
									{
										_icon = ASSET.mm_missions_star;
									}
									
									_b.addElement<Element>(new Element(_icon, "", 65, 
											_y - (_y * s), 
											-1, 0.0f, 0.0f, 0.0f, 1.0f));
								}
							}
							
							break;
						}
						
					}
				}
				
				
				
				// Scrolling is allowed only when the buttons are wider than the stage. For
				// instance, 8 levels on a 1024-wide stage give _minX 1260, so the left bound is
				// (1260 - 1024) / 2 + 90 + 10 = 218 and the right bound is -218.
				if(_minX > ConstantsApp.STAGE_WIDTH)
				{
					_missionContainers[p].missionScrollLeft 	= ((_minX - ConstantsApp.STAGE_WIDTH) * 0.5f) + 
						(_container * 0.5f) + 10;
					_missionContainers[p].missionScrollRight 	= -_missionContainers[p].missionScrollLeft;
				}
				else
				{
					// Zero bounds mean "no scrolling"; the drag, inertia and scroller code all
					// test for this.
					_missionContainers[p].missionScrollRight 	= 0;
					_missionContainers[p].missionScrollLeft 	= 0;
				}
			}
			else
			{
				_missionContainers[p].addElement<TextLocalized>(new TextLocalized("eg_coming_soon", 
					FONT.MilesFontYellow, TextAnchor.MiddleCenter, 0, 
					0, 0, 0, 0, 0, 0, 0, 0, 1.0f));
				_missionContainers[p].addElement<Element>(new Element(ASSET.mm_missions_lock, "", 250, 0, 
						-1, 0.0f, 0.0f, 0.0f, 0.5f));
				
				_missionContainers[p].missionScrollRight 	= 0;
				_missionContainers[p].missionScrollLeft 	= 0;
			}		
		}
		// The active marker is placed over the selected pip once the saved planet is known.
		_activePip = _hud.addElement<Element>(new Element(ASSET.mm_missions_marker, "", 
			_pipStart, -182, 
			-2, 0.0f, 0.0f, 0.0f, _WORLD_FULL_SIZE));
		
		// The saved planet goes to the centre at full size, the one before it goes STAGE_CENTER_X
		// to the left and the one after it STAGE_CENTER_X to the right, both small; all other
		// worlds stay hidden.
		int _worldBuildIndex = RalnoTec.instance.getInt(CLOUD.INT_PLANET);
		_worldOrigin 	= new WMPoint(0, -80, -1);
		_worlds[_worldBuildIndex].renderable.visible 	= true;
		_worlds[_worldBuildIndex].pos.toPoint(_worldOrigin);
		_worlds[_worldBuildIndex].renderable.scaleX 	= _worlds[_worldBuildIndex].renderable.scaleY = _WORLD_FULL_SIZE;
		
		_missionContainer = _missionContainers[_worldBuildIndex];
		
		_worldRootIndex = _worldBuildIndex;
		
		_worldBuildIndex--;
		_wrapIndexProperly(ref _worldBuildIndex);
		
		_worlds[_worldBuildIndex].pos.toPoint(_worldOrigin);
		_worlds[_worldBuildIndex].pos.x = _worlds[_worldBuildIndex].pos.x - ConstantsApp.STAGE_CENTER_X;	
		_worlds[_worldBuildIndex].renderable.visible 	= true;
		_worlds[_worldBuildIndex].renderable.scaleX 	= _worlds[_worldBuildIndex].renderable.scaleY = _WORLD_SMALL_SIZE;
		
		// After the decrement, adding 2 gives the index after the root, wrapped.
		_worldBuildIndex += 2;
		_wrapIndexProperly(ref _worldBuildIndex);		
		_worlds[_worldBuildIndex].pos.toPoint(_worldOrigin);
		_worlds[_worldBuildIndex].pos.x = _worlds[_worldBuildIndex].pos.x + ConstantsApp.STAGE_CENTER_X;	
		_worlds[_worldBuildIndex].renderable.visible 	= true;
		_worlds[_worldBuildIndex].renderable.scaleX 	= _worlds[_worldBuildIndex].renderable.scaleY = _WORLD_SMALL_SIZE;
		
		_settingsContainer = _bg.addElement<Element>(new Element(ASSET.NONE, "settings_container", 0,
			-ConstantsApp.STAGE_CENTER_Y + 100, -1));
		
		ButtonBase _settings = _settingsContainer.addElement<ButtonBase>(new ButtonBase(_tween, null, ASSET.mm_menu_options_button, "", 
			0, -20, -1, 0.0f, 0.0f, 0.0f, 1.0f));
		_settings.dispatcher.addEventListener(EVENT.CLICK, _onSettingsButtonClick);
		
		_mailButton = _settingsContainer.addElement<ButtonBase>(new ButtonBase(_tween, null, ASSET.mm_menu_mail_button, "", 
			-85, -40, -1, 0.0f, 0.0f, 0.0f, 1.0f));
		_mailButton.dispatcher.addEventListener(EVENT.CLICK, _onMilesMessageButtonClick);
		
		_settings = null;
		//scroller
		_missionSpread 		= 700;
		
		// The selected strip is brought to its visible height; the other strips stay at their
		// build height.
		_missionContainer.pos.y = -98.5f;
		_missionScroller = _hud.addElement<Element>(new Element(ASSET.mm_missions_scroller, "", 0, 
				-16, -1, 0.0f, 0.0f, 0.0f, 1.0f));
		
		
		
		PLANET _planet = (PLANET)RalnoTec.instance.getInt(CLOUD.INT_PLANET);
		
		_planetName.setText(_getPlanetName(_planet));
		
		_activePip.pos.toPoint(_worldPips[_worldRootIndex].pos);
		_activePip.pos.z--;
		
		
		
		int _l = RalnoTec.instance.getInt(CLOUD.INT_GAME_LEVEL);
		
		// Scrolls towards the last level played. _pc is 1 for level 0, giving the left bound, and
		// 0 for the last level, giving the right bound; with 5 levels and level 2, _pc is 0.5 and
		// the target is the midpoint.
		if(MissionData.getNumLevels(_planet) > 1)
		{
			float _pc = 1f - ((float)_l / (float)(MissionData.getNumLevels(_planet)-1));
			float _newX = _missionContainer.missionScrollRight + 
				((_missionContainer.missionScrollLeft - _missionContainer.missionScrollRight) * (_pc));
			// The target is assigned first only so _setMissionScrollPosition puts the scroller at
			// its final place; the strip is then snapped to the right bound and tweened to the
			// target over 1.35 s.
			_missionContainer.pos.x = _newX;
			_setMissionScrollPosition();
			_missionContainer.pos.x = _missionContainer.missionScrollRight;
			
			_tween.tween(_missionContainer.pos , 1.35f, WMTweener.dict(new object[]{PROPERTY.x, _newX}), true, "ease", 0.0f, 
				"def");
		}
		else
		{
			// With one level or none there is nothing to scroll to, so the strip rests at the
			// right bound (0 when unscrollable).
			_missionContainer.pos.x = _missionContainer.missionScrollRight;
		}		
		
		
		
		// Opens the leaderboard at once when the screen starts on SPACE_SIM and its level 0 has
		// been played.
		_checkCCIn();
		
		// The decal and the settings buttons are placed by the resize handler, which runs only
		// when the screen size changes; place them now for the size the screen starts at.
		_onViewportResize();
	}
	
	/// <summary>
	/// Re-reads the CALANDRA purchase flag and shows either the buy label and lock or the number
	/// icon. Called once from _buildScreen and then from update whenever the cached flag differs
	/// from RalnoTec.
	/// </summary>
	private void _calcCalandraText()
	{
		_calandraBuyState = RalnoTec.instance.getBool(CLOUD.BOOL_IAP_CALANDRA_UNLOCKED);
		
		if(_calandraBuyState)
		{
			_calandraText.renderable.visible = false;
			_calandraLockIcon.renderable.visible = false;
			_calandraNumberIcon.renderable.visible = true;
		}
		else
		{
			_calandraText.renderable.visible = true;
			_calandraLockIcon.renderable.visible = true;
			_calandraNumberIcon.renderable.visible = false;
		}
	}

	/// <summary>
	/// Same as _calcCalandraText, for the CALPURNIA level 0 button.
	/// </summary>
	private void _calcCalpurniaText()
	{
		_calpurniaBuyState = RalnoTec.instance.getBool(CLOUD.BOOL_IAP_CALPURNIA_UNLOCKED);
		
		if(_calpurniaBuyState)
		{
			_calpurniaText.renderable.visible = false;
			_calpurniaLockIcon.renderable.visible = false;
			_calpurniaNumberIcon.renderable.visible = true;
		}
		else
		{
			_calpurniaText.renderable.visible = true;
			_calpurniaLockIcon.renderable.visible = true;
			_calpurniaNumberIcon.renderable.visible = false;
		}
	}
	
	/// <summary>
	/// Re-reads the chase purchase flag and switches the button between "iap_go" with a play icon
	/// and "iap_buy" with a lock icon, moving the text slightly so each layout stays centred beside
	/// its icon.
	/// </summary>
	private void _calcCCText()
	{
		_ccBuyState = RalnoTec.instance.getBool(CLOUD.BOOL_IAP_CHASE_UNLOCKED);
		
		_ccText.setText(_ccBuyState ? "iap_go" : "iap_buy");
		
		if(_ccBuyState)
		{
			_ccText.pos.x = -15;
			_ccPlayIcon.renderable.visible = true;
			_ccLockIcon.renderable.visible = false;
		}
		else
		{
			_ccText.pos.x = -20;
			_ccPlayIcon.renderable.visible = false;
			_ccLockIcon.renderable.visible = true;
		}
	}
	
	/// <summary>
	/// Adds a hidden world sprite and an "off" pip; _buildScreen later reveals and places the
	/// worlds that are shown.
	/// </summary>
	private void _addPlanetDisplay(int pIndex, ASSET pAsset, float pPipX)
	{
		
		_worlds[pIndex] = _bg.addElement<Element>
			(new Element(pAsset, "", 0, 0, -1, 0.0f, 0.0f, 0.0f, 1.0f));
			
		_worlds[pIndex].renderable.visible = false;
		_worldPips[pIndex] = _hud.addElement<Element>
			(new Element(ASSET.mm_missions_marker_off, "", 
				pPipX, -182, -1, 0.0f, 0.0f, 0.0f, _WORLD_FULL_SIZE));
			
				
	}
	
	/// <summary>
	/// Builds the SPACE_SIM slot as an empty container holding the planet sprite and a hidden
	/// leaderboard; _setCCState later slides these apart and back together.
	/// </summary>
	private void _buildCCDisplay(int pIndex, ASSET pAsset, float pPipX)
	{
		_worlds[pIndex] = _bg.addElement<Element>
			(new Element(ASSET.NONE, "cc_container", 0, 0, -1));
		_worlds[pIndex].renderable.visible = false;
		
		_ccPlanet = _worlds[pIndex].addElement<Element>
			(new Element(pAsset, "", 0, 0, -2));
		
		_ccLeaderboard = _worlds[pIndex].addElement<MissionSelectLeadearboard>
			(new MissionSelectLeadearboard(0, 55));
		
		
		_ccLeaderboard.renderable.visible = false;
		_worldPips[pIndex] = _hud.addElement<Element>
			(new Element(ASSET.mm_missions_marker_off, "", 
				pPipX, -182, -1, 0.0f, 0.0f, 0.0f, _WORLD_FULL_SIZE));
	}
	
	/// <summary>
	/// _spinDown is not an added element, so it is disposed here separately after the base
	/// disposal.
	/// </summary>
	public override void dispose()
	{
		_missionContainers = null;
		_missionContainer = null;
		_bg = null;
		_tray = null;
		_hud = null;
		_leftBug = null;
		_worlds = null;
		_settingsContainer = null;
		base.dispose();
		_spinDown.dispose();
		_spinDown = null;
		_loadingText = null;
	}
	
	/// <summary>
	/// Maps the strip position onto the scroller bar. With bounds L and -L, _pc = (x + L) / 2L, so
	/// x = L gives 1 and the bar goes to -349, while x = -L gives 0 and the bar goes to 351. An
	/// unscrollable strip parks the bar at -350.
	/// </summary>
	private void _setMissionScrollPosition()
	{
		if(_missionContainer.missionScrollLeft == 0 || _missionContainer.missionScrollRight == 0)
		{
			_missionScroller.pos.x = -(_missionSpread * 0.5f);
		}
		else
		{
			float _pc = (_missionContainer.pos.x + _missionContainer.missionScrollLeft) / (_missionContainer.missionScrollLeft * 2.0f);
			
			_missionScroller.pos.x = 1-(((_missionSpread * _pc)) - (_missionSpread * 0.5f));
		}
	}
	
	/// <summary>
	/// Runs entry actions for the screen flow. PRE_DIALOGUE may jump straight on to VO_WAIT,
	/// DIALOGUE starts the pan-out whose completion calls _panUpComplete, which enters LOADING, and
	/// update moves LOADING to CLOSE.
	/// </summary>
	private void _setWorldState(WORLD_SEL_STATE pState)
	{
		if(pState == _screenState)
			return;
		
		_screenState = pState;
		
		switch(_screenState)
		{
		case WORLD_SEL_STATE.SEL_WORLD:
			break;
		case WORLD_SEL_STATE.PRE_DIALOGUE:
			
			// The wait and blink timers are only counted down by update while the state is still
			// PRE_DIALOGUE.
			_waitTimer 	= _WAIT_TIME;
			_blinkOn 	= true;
			_blinkTimer = _BLINK_TIME;
			
			PLANET _planet = (PLANET)RalnoTec.instance.getInt(CLOUD.INT_PLANET);
			
			bool _level1 = SaveData.instance.levelPlayed(0, _planet);
			
			// On the first play of THURIO or SPACE_SIM with sound on, the state changes to VO_WAIT
			// before this case ends. The PRE_DIALOGUE timer then stops, and DIALOGUE starts only
			// when the voice-over completion event arrives.
			if(!_level1 && !RalnoTec.instance.getBool(CLOUD.BOOL_SOUND_OFF))
			{
				if(_planet != PLANET.CALANDRA && _planet != PLANET.CALPURNIA)
				{
					
					_setWorldState(WORLD_SEL_STATE.VO_WAIT);
					switch(_planet)
					{
					case PLANET.THURIO:
						RalnoTec.instance.sound.playVO("vo_mission_select_thurio_play", 1f, true);
						break;
					
					case PLANET.SPACE_SIM:
						RalnoTec.instance.sound.playVO("vo_mission_select_cosmic_chase_play", 1f, true);
						break;
					}
					
					RalnoTec.instance.dispatcher.addEventListener(EVENT.EVENT_CURRENT_VO_COMPLETE, _onEventCurrentVOComplete);
				}
			}
			
			break;
		case WORLD_SEL_STATE.VO_WAIT:
			break;
		case WORLD_SEL_STATE.DIALOGUE:
			_worlds[_worldRootIndex].renderable.alpha = 1;
			
			
			// Only this tween carries the completion callback; the others use the same 1 s
			// duration so they all finish together.
			_tween.tween(_leftBug.pos, 
				1.0f, WMTweener.dict(new object[]{PROPERTY.x, -ConstantsApp.STAGE_WIDTH}), 
				true, "ease", 0.0f, 
				"def").onComplete(_panUpComplete);
				
				
			_tween.tween(_settingsContainer.pos, 
				1.0f, WMTweener.dict(new object[]{PROPERTY.x, ConstantsApp.STAGE_WIDTH}),
				true, "ease", 
				0.0f, "def");
			
			
			// Moves the tray by one stage height, so the element placed at -STAGE_HEIGHT in
			// _buildScreen ends where the tray's origin was.
			_tween.tween(_tray.pos, 
				1.0f, WMTweener.dict(new object[]{PROPERTY.y, ConstantsApp.STAGE_HEIGHT}), 
				true, "ease", 
				0.0f, 
				"def");
			
			
			_tween.tween(_worlds[_worldRootIndex].renderable, 
				1.0f, WMTweener.dict(new object[]{PROPERTY.alpha, 0}), 
				true, "ease", 0.0f, 
				"def");
			
			break;
		case WORLD_SEL_STATE.LOADING:
			
			// LOADING shows the loading text and raises the transition flag; update waits here
			// until level generation reports completion.
			ConstantsApp.dispatchFlowEvent(FLOW.FLOW_WORLD_SEL_TO_GAME);
			_loadingText.renderable.visible = true;
			
			RalnoTec.instance.setBool(CLOUD.BOOL_TRANSITION_OPEN, true);
			
			break;
		case WORLD_SEL_STATE.CLOSE:
			RalnoTec.instance.dispatcher.dispatchEvent(
				WMEvent.EventWithKeysAndObjects(EVENT.EVENT_WORLD_LOADED));
			break;
		}
	}
	
	/// <summary>
	/// Reacts only in VO_WAIT and unsubscribes at once, so one completion event advances the flow a
	/// single time.
	/// </summary>
	private void _onEventCurrentVOComplete(WMEvent pEvent)
	{
		switch(_screenState)
		{
		case WORLD_SEL_STATE.VO_WAIT:
			RalnoTec.instance.dispatcher.removeEventListener(EVENT.EVENT_CURRENT_VO_COMPLETE, _onEventCurrentVOComplete);
			_setWorldState(WORLD_SEL_STATE.DIALOGUE);
			break;
		}
	}

	
	
	private void _hideWorlds(params object[] pParams)
	{
		
		_worlds[0].renderable.visible = false;
		_worlds[2].renderable.visible = false;
	}
	
	/// <summary>
	/// Pins the decal 75 units in from the left edge and the settings container 60 in from the
	/// right, whatever the stage size.
	/// </summary>
	protected override void _onViewportResize()
	{
		_leftBug.pos.x = -ConstantsApp.STAGE_CENTER_X + 75;
		_settingsContainer.pos.x = ConstantsApp.STAGE_CENTER_X - 60;
	}
	
	/// <summary>
	/// Runs when the pan-out finishes and picks an optional movie before entering LOADING. The
	/// first visit plays the first-play movie. Later visits play return1 until level 1 is played,
	/// then return2 until level 2 is played, then a weighted draw of 1 : 1 : 4 with an empty entry,
	/// so each movie plays with chance 1/6 and none plays 4/6 of the time.
	/// </summary>
	protected void _panUpComplete(params object[] pParams)
	{
		
		PLANET _planet = (PLANET)RalnoTec.instance.getInt(CLOUD.INT_PLANET);
		
		switch(_planet)
		{
		case PLANET.THURIO:
			
			bool _level1 = SaveData.instance.levelPlayed(0, _planet);
			
			if(!_level1)
			{
				Handheld.PlayFullScreenMovie("thurio_firstplay.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.AspectFill);
			}
			else
			{
				string _streamMovie = string.Empty;
				
				
				bool _l2 = SaveData.instance.levelPlayed(1, _planet);
				bool _l3 = SaveData.instance.levelPlayed(2, _planet);
				
				if(!_l2)
				{
					_streamMovie = "thurio_return1.mp4";
				}
				else if(!_l3)
				{
					_streamMovie = "thurio_return2.mp4";
				}
				else
				{
					RalnoTec.instance.random.startWeight("thuriovideo");
					RalnoTec.instance.random.addWeight("thurio_return1.mp4", 1.0f, "thuriovideo");
					RalnoTec.instance.random.addWeight("thurio_return2.mp4", 1.0f, "thuriovideo");
					RalnoTec.instance.random.addWeight(string.Empty, 4f, "thuriovideo");
					_streamMovie = RalnoTec.instance.random.getWeight<string>("thuriovideo");
				}
				
				// The empty string stands for "no movie" in the weighted draw.
				if(_streamMovie != string.Empty)
				{
					Handheld.PlayFullScreenMovie(_streamMovie, 
						Color.black, 
						FullScreenMovieControlMode.CancelOnInput, 
						FullScreenMovieScalingMode.AspectFill);
				}
			}
			
			break;
		
		case PLANET.CALANDRA:
		
				bool _level1_1 = SaveData.instance.levelPlayed(0, _planet);
			
			if(!_level1_1)
			{
				Handheld.PlayFullScreenMovie("calandra_firstplay.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.AspectFill);
			}
			else
			{
				string _streamMovie = string.Empty;
				
				
				bool _l2 = SaveData.instance.levelPlayed(1, _planet);
				bool _l3 = SaveData.instance.levelPlayed(2, _planet);
				
				if(!_l2)
				{
					_streamMovie = "calandra_return1.mp4";
				}
				else if(!_l3)
				{
					_streamMovie = "calandra_return2.mp4";
				}
				else
				{
					RalnoTec.instance.random.startWeight("calandravideo");
					RalnoTec.instance.random.addWeight("calandra_return1.mp4", 1.0f, "calandravideo");
					RalnoTec.instance.random.addWeight("calandra_return2.mp4", 1.0f, "calandravideo");
					RalnoTec.instance.random.addWeight(string.Empty, 4f, "calandravideo");
					_streamMovie = RalnoTec.instance.random.getWeight<string>("calandravideo");
				}
				
				if(_streamMovie != string.Empty)
				{
					Handheld.PlayFullScreenMovie(_streamMovie, 
						Color.black, 
						FullScreenMovieControlMode.CancelOnInput, 
						FullScreenMovieScalingMode.AspectFill);
				}
			}	
			
			break;
			
		case PLANET.CALPURNIA:
		
				bool _level1_2 = SaveData.instance.levelPlayed(0, _planet);
			
			if(!_level1_2)
			{
				Handheld.PlayFullScreenMovie("calpurnia_firstplay.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.AspectFill);
			}
			else
			{
				string _streamMovie = string.Empty;
				
				
				bool _l2 = SaveData.instance.levelPlayed(1, _planet);
				bool _l3 = SaveData.instance.levelPlayed(2, _planet);
				
				if(!_l2)
				{
					_streamMovie = "calpurnia_return1.mp4";
				}
				else if(!_l3)
				{
					_streamMovie = "calpurnia_return2.mp4";
				}
				else
				{
					RalnoTec.instance.random.startWeight("calpurniavideo");
					RalnoTec.instance.random.addWeight("calpurnia_return1.mp4", 1.0f, "calpurniavideo");
					RalnoTec.instance.random.addWeight("calpurnia_return2.mp4", 1.0f, "calpurniavideo");
					RalnoTec.instance.random.addWeight(string.Empty, 4f, "calpurniavideo");
					_streamMovie = RalnoTec.instance.random.getWeight<string>("calpurniavideo");
				}
				
				if(_streamMovie != string.Empty)
				{
					Handheld.PlayFullScreenMovie(_streamMovie, 
						Color.black, 
						FullScreenMovieControlMode.CancelOnInput, 
						FullScreenMovieScalingMode.AspectFill);
				}
			}	
			
			break;
		}
		
		// Reached for every planet, including SPACE_SIM, which plays no movie.
		_setWorldState(WORLD_SEL_STATE.LOADING);
	}
	
	
	
	
	
	/// <summary>
	/// Bounces the tray in; the selected planet's voice-over plays once the opening completes.
	/// </summary>
	protected override void _openScreen()
	{
		RalnoTec.instance.sound.playClip("screen_open");
		
		WMTweenUtils.easeBounceIn(
			_tray,
			_tween, true, 0).onComplete(_onOpenComplete);
	}
	
	protected override void _onOpenComplete(params object[] pParams)
	{
		base._onOpenComplete();
		
		_playSelectedPlanetVO();
	}
	
	/// <summary>
	/// Closes without animation: it clears the transition flag and completes immediately.
	/// </summary>
	protected override void _closeScreen()
	{
		RalnoTec.instance.sound.playClip("screen_close");
		
		RalnoTec.instance.setBool(CLOUD.BOOL_TRANSITION_OPEN, false);
			
		_onCloseComplete();
	}
	
	/// <summary>
	/// Starts a level from a button in the selected strip. It is ignored while a drag is active, so
	/// releasing a drag over a button does not select it. Purchase-gated planets send the player to
	/// the age gate, with the IAP flow stored as its destination, or to the unavailable screen, and
	/// return.
	/// </summary>
	private void _onLevelButtonClick(WMEvent pEvent)
	{
		if(!_isOnTop || _state != SCREEN_STATE.OPEN)
			return;
		
		if(_touchState != TOUCH_DRAG_STATE.NONE)
			return;
		
		if(_screenState != WORLD_SEL_STATE.SEL_WORLD)
			return;
		
		RalnoTec.instance.sound.playClip("button_click");
		
		// The level index set as button data in _buildScreen.
		int _pressed = pEvent.data.getInt("data");
		
		Debug.Log("BUTTON " + _pressed + " PRESSED");
		
		// The planet comes from CLOUD.INT_PLANET, which _onHudTweenOut keeps in step with the
		// visible strip.
		PLANET _planet =  (PLANET)RalnoTec.instance.getInt(CLOUD.INT_PLANET);
		
		if(_planet == PLANET.SPACE_SIM && 
			!RalnoTec.instance.getBool(CLOUD.BOOL_IAP_CHASE_UNLOCKED))
		{
			if(RalnoTec.instance.getBool(CLOUD.BOOL_IAP_AVAILABLE))
			{
				RalnoTec.instance.setInt(CLOUD.INT_AGE_GATE_FLOW, (int)FLOW.FLOW_OPEN_IAP_CC_UNLOCK);
				ConstantsApp.dispatchFlowEvent(FLOW.FLOW_OPEN_AGE_GATE);
			}
			else
			{
				ConstantsApp.dispatchFlowEvent(FLOW.FLOW_OPEN_IAP_UNAVAILABLE);
			}
			
			return;
		}
		else if(_planet == PLANET.CALANDRA 
			&& !RalnoTec.instance.getBool(CLOUD.BOOL_IAP_CALANDRA_UNLOCKED))
		{
			if(RalnoTec.instance.getBool(CLOUD.BOOL_IAP_AVAILABLE))
			{
				RalnoTec.instance.setInt(CLOUD.INT_AGE_GATE_FLOW, (int)FLOW.FLOW_OPEN_IAP_CALANDRA_UNLOCK);
				ConstantsApp.dispatchFlowEvent(FLOW.FLOW_OPEN_AGE_GATE);
			}
			else
			{
				ConstantsApp.dispatchFlowEvent(FLOW.FLOW_OPEN_IAP_UNAVAILABLE);
			}
			
			return;
		}
		else if(_planet == PLANET.CALPURNIA
			&& !RalnoTec.instance.getBool(CLOUD.BOOL_IAP_CALPURNIA_UNLOCKED))
		{
			if(RalnoTec.instance.getBool(CLOUD.BOOL_IAP_AVAILABLE))
			{
				RalnoTec.instance.setInt(CLOUD.INT_AGE_GATE_FLOW, (int)FLOW.FLOW_OPEN_IAP_CALPURNIA_UNLOCK);
				ConstantsApp.dispatchFlowEvent(FLOW.FLOW_OPEN_AGE_GATE);
			}
			else
			{
				ConstantsApp.dispatchFlowEvent(FLOW.FLOW_OPEN_IAP_UNAVAILABLE);
			}
			
			return;
		}
		
		// The chosen level is stored before the flow starts, and the world state moves to
		// PRE_DIALOGUE.
		int _level = _pressed;
		RalnoTec.instance.setInt(CLOUD.INT_GAME_LEVEL, _pressed);
		
		DMOHelper.gameAction("game_start", "", "");
		
		DMOHelper.navigationAction("button_" + _planet.ToString() + 
			"_" + _level, 
			"main_menu",
			"gameplay",
			"");
		
		Debug.Log("WORLD_SEL_STATE.PRE_DIALOGUE");
		_setWorldState(WORLD_SEL_STATE.PRE_DIALOGUE);
	}
	
	private void _onMilesMessageButtonClick(WMEvent pEvent)
	{
		if(!_isOnTop || _state != SCREEN_STATE.OPEN)
			return;
		
		// Marking mail as checked stops the blink for good, because the constructor starts the
		// timer at 0 from then on.
		SaveData.instance.hasCheckedMail = true;
		_mailBlinkTimer = 0;
		_mailButton.renderable.alpha = 1;
		
		DMOHelper.navigationAction("messages_from_miles", "main_menu", "", "");
		ConstantsApp.dispatchFlowEvent(FLOW.FLOW_OPEN_MILES_MESSAGE);
	}
	
	private void _onParentsButtonClick(WMEvent pEvent)
	{
		if(!_isOnTop || _state != SCREEN_STATE.OPEN)
			return;
		
		// Routes through the age gate with the about screen as its destination.
		RalnoTec.instance.setInt(CLOUD.INT_AGE_GATE_FLOW, (int)FLOW.FLOW_OPEN_ABOUT);
		ConstantsApp.dispatchFlowEvent(FLOW.FLOW_OPEN_AGE_GATE);
	}
	
	private void _onSettingsButtonClick(WMEvent pEvent)
	{
		if(!_isOnTop || _state != SCREEN_STATE.OPEN)
			return;
		
		if(_screenState != WORLD_SEL_STATE.SEL_WORLD)
			return;
		
		DMOHelper.navigationAction("options", "main_menu", "", "");
		ConstantsApp.dispatchFlowEvent(FLOW.FLOW_OPEN_OPTIONS);
	}
	
	/// <summary>
	/// Handles input only while the screen is on top, open and in SEL_WORLD. A gesture's first MOVE
	/// past the dead zone picks its region from y: above STAGE_CENTER_Y - 30 is the scroller bar,
	/// below that down to the HUD height is the strip, and lower still is the world area. A release
	/// without a drag is treated as a tap.
	/// </summary>
	protected override void _onEventInput(INPUT_TYPE pInput, INPUT_PHASE pPhase, WMPointer pPointer)
	{
		if(!_isOnTop || _state != SCREEN_STATE.OPEN)
		{
			_checkDrag = false;
			return;
		}
		
		WMPoint _view = null;
		float _x;
		switch(_screenState)
		{
		case WORLD_SEL_STATE.SEL_WORLD:
			switch(pInput)
			{
			case INPUT_TYPE.INPUT_MOUSE:
				switch(pPhase)
				{
				case INPUT_PHASE.DOWN:
					_checkDrag = true;
					break;
				case INPUT_PHASE.MOVE:
					if(pPointer.line.vector.length < _DRAG_START_DEAD)
						return;
					
					_view = pPointer.viewportAtZ(0);
					// Last minus current, so dragging right gives a negative _x and the strip and
					// bar, which subtract _x, follow the finger.
					_x = (_lastViewX - _view.x);
					
					switch(_touchState)
					{
					case TOUCH_DRAG_STATE.NONE:
					// A new drag during inertia stops the spin-down tween and takes over the
					// strip.
					case TOUCH_DRAG_STATE.MISSION_SPINDOWN:
						if(_checkDrag)
						{
							if(_view.y > ConstantsApp.STAGE_CENTER_Y - 30)
							{
								_tween.stop(_spinDown, "def");
								
								_setTouchState(TOUCH_DRAG_STATE.MISSION_BAR);
							}
							else if(_view.y > ConstantsApp.STAGE_CENTER_Y - _hud.sprite.bounds.size.y)
							{
								_tween.stop(_spinDown, "def");
								
								_setTouchState(TOUCH_DRAG_STATE.MISSION);
							}
							else
							{
								_setTouchState(TOUCH_DRAG_STATE.WORLD);
							}
						}
						break;
					case TOUCH_DRAG_STATE.MISSION:
						if(_missionContainer.missionScrollRight != 0 && 
							_missionContainer.missionScrollLeft != 0)
						{
							_missionContainer.pos.x = Mathf.Clamp(_missionContainer.pos.x - _x, 
								_missionContainer.missionScrollRight, 
								_missionContainer.missionScrollLeft);
							
							// The last delta becomes the inertia speed used after release.
							_spinDown.setFloat(PROPERTY.x, _x);
							
							_setMissionScrollPosition();
						}
						break;
					case TOUCH_DRAG_STATE.MISSION_BAR:
						if( _missionContainer.missionScrollLeft != 0 && 
							_missionContainer.missionScrollRight != 0)
						{
							// The bar follows the finger within its travel, and the strip is
							// tweened to the matching place.
							_missionScroller.pos.x = Mathf.Clamp(_missionScroller.pos.x - _x, 
								-(_missionSpread * 0.5f),
								_missionSpread * 0.5f);
							
							_spinDown.setFloat(PROPERTY.x, _x);
							
							_setMissionContainerPosition();
						}
						break;
					case TOUCH_DRAG_STATE.WORLD:
						
						switch(_worldSpin)
						{
						case WORLD_SPIN_STATE.IDLE:							
							// consumed marks the pointer so one gesture spins the carousel at most
							// once.
							if(!(pPointer.consumed))
							{
								switch(pPointer.swipe)
								{
								case POINTER_SWIPE.RIGHT:
									_tweenWorldRootIndex(-1);
									pPointer.consumed = true;
									_setSpinState(WORLD_SPIN_STATE.SPINNING);
									break;
								case POINTER_SWIPE.LEFT:
									_tweenWorldRootIndex(1);
									pPointer.consumed = true;
									_setSpinState(WORLD_SPIN_STATE.SPINNING);
									break;
								}
							}
							break;
						}
						
						break;
					}
					
					_lastViewX = _view.x;
					break;
				case INPUT_PHASE.UP:
					_checkDrag = false;
					switch(_touchState)
					{
					case TOUCH_DRAG_STATE.MISSION:
						// Inertia lasts |delta| / 70 s, so a last delta of 35 decays to 0 over 0.5
						// s while update applies it in MISSION_SPINDOWN.
						_tween.tween(_spinDown, 
							Mathf.Abs(_spinDown.getFloat(PROPERTY.x)/70f), WMTweener.dict(new object[]{PROPERTY.x, 0}), 
							true, "easeOut", 0.0f, "def").onComplete(_spinDownComplete);
						
						
						_setTouchState(TOUCH_DRAG_STATE.MISSION_SPINDOWN);
						break;
					case TOUCH_DRAG_STATE.MISSION_BAR:
						// The bar has no inertia movement; the tween only delays the return to
						// NONE, and the state stays MISSION_BAR until _spinDownComplete runs.
						_tween.tween(_spinDown, 
							Mathf.Abs(_spinDown.getFloat(PROPERTY.x)/70f), WMTweener.dict(new object[]{PROPERTY.x, 0}), 
							true, "easeOut", 0.0f, "def").onComplete(_spinDownComplete);
						break;
						
					
					case TOUCH_DRAG_STATE.NONE:
						
						// A tap on the bar jumps it to the tap's x, clamped to its travel.
						_view 		= pPointer.viewportAtZ(0);
						if(_view.y > ConstantsApp.STAGE_CENTER_Y - 30)
						{
							_missionScroller.pos.x = Mathf.Clamp(_view.x,
								-(_missionSpread * 0.5f),
								_missionSpread * 0.5f);
							
							_setMissionContainerPosition();
						}
						else if(_view.y > -135 && _view.y < 70)
						{
							if(!pPointer.consumed)
							{
								switch(_worldSpin)
								{
								case WORLD_SPIN_STATE.IDLE:
									if(_view.x > ConstantsApp.STAGE_CENTER_X - 100)
									{
										pPointer.consumed = true;
										_tweenWorldRootIndex(1);
										_setSpinState(WORLD_SPIN_STATE.SPINNING);
									}
									else if(_view.x < -ConstantsApp.STAGE_CENTER_X + 100)
									{
										pPointer.consumed = true;
										_tweenWorldRootIndex(-1);
										_setSpinState(WORLD_SPIN_STATE.SPINNING);
									}
									break;
								}
							}
							
						}
						
						break;
					// A release in WORLD or MISSION_SPINDOWN ends the gesture; from
					// MISSION_SPINDOWN this also stops update applying the inertia.
					default:
						_setTouchState(TOUCH_DRAG_STATE.NONE);
						
						break;
					}
					break;
				}
				break;
			case INPUT_TYPE.INPUT_SPACE:
				break;
			case INPUT_TYPE.INPUT_ESCAPE:
				//quit
				ConstantsApp.dispatchFlowEvent(FLOW.FLOW_WORLD_SEL_TO_SPLASH);
				break;
			}
			break;
		}
	}
	
	private void _spinDownComplete(params object[] pParams)
	{
		_setTouchState(TOUCH_DRAG_STATE.NONE);
	}
	
	/// <summary>
	/// Called when the incoming world's tween finishes; it re-enables spinning, announces the new
	/// planet and resets the bob phase.
	/// </summary>
	private void _spinComplete(params object[] pParams)
	{
		_setSpinState(WORLD_SPIN_STATE.IDLE);
		
		_playSelectedPlanetVO();
		
		_sin = 0;
	}
	
	private void _playSelectedPlanetVO()
	{
		PLANET _planet = (PLANET)RalnoTec.instance.getInt(CLOUD.INT_PLANET);
			
		switch(_planet)
		{
		case PLANET.THURIO:
			
			RalnoTec.instance.sound.playVO("vo_mission_select_thurio", 1f, false);
			
			break;
			
		case PLANET.SPACE_SIM:
			
			RalnoTec.instance.sound.playVO("vo_mission_select_cosmic_chase", 1f, false);
			
			break;
			
		case PLANET.CALANDRA:
			
			RalnoTec.instance.sound.playVO("vo_mission_select_calandra", 1f, false);
			
			break;
		case PLANET.CALPURNIA:
			RalnoTec.instance.sound.playVO("vo_mission_select_calpurnia", 1f, false);
			
			break;
		}
	}
	
	/// <summary>
	/// SPINNING slides the HUD down by its own height and the decal off to the left after a 0.1 s
	/// delay, and _onHudTweenOut swaps the strip while they are hidden. IDLE slides both back.
	/// </summary>
	private void _setSpinState(WORLD_SPIN_STATE pState)
	{
		if(pState == _worldSpin)
			return;
		
		float _swapTime = 0.12f;
		
		float _repositionTime = 0.15f;
		
		_worldSpin = pState;
		
		switch(_worldSpin)
		{
		case WORLD_SPIN_STATE.SPINNING:
			// This finishes at 0.22 s, before the 0.35 s world tween, so the strip changes before
			// the spin ends.
			_tween.tween(_hud.pos, 
				_swapTime, WMTweener.dict(new object[]{PROPERTY.y, ConstantsApp.STAGE_CENTER_Y + _hud.sprite.bounds.size.y}), true, "easeIn", 0.1f, "def").onComplete(_onHudTweenOut);
			
			
			
			
			
			_tween.tween(_leftBug.pos, 
				_swapTime, WMTweener.dict(new object[]{PROPERTY.x, -ConstantsApp.STAGE_CENTER_X*2f}), true, "easeIn", 0.1f, "def");
			
			break;
		case WORLD_SPIN_STATE.IDLE:
			_tween.tween(_hud.pos, 
				_repositionTime, WMTweener.dict(new object[]{PROPERTY.y, ConstantsApp.STAGE_CENTER_Y}), 
				true, "easeIn", 
				0f, "def");
			
			_tween.tween(_leftBug.pos, 
				_repositionTime, WMTweener.dict(new object[]{PROPERTY.x, -ConstantsApp.STAGE_CENTER_X + 75}), true, "easeIn", 0.0f, "def");
			
			
			
			
			
			PLANET _planet = (PLANET)RalnoTec.instance.getInt(CLOUD.INT_PLANET);
			
			if(_planet == PLANET.CALANDRA || _planet == PLANET.CALPURNIA || _planet == PLANET.THURIO)
			{
				
			
				// This reduces to missionScrollLeft, so after a spin the strip always slides in
				// from the right bound to the left bound, the level 0 end, over 1.35 s.
				float _from = _missionContainer.missionScrollRight + 
					((_missionContainer.missionScrollLeft - _missionContainer.missionScrollRight));
				_missionContainer.pos.x = _from;
				
				_setMissionScrollPosition();
				_missionContainer.pos.x = _missionContainer.missionScrollRight;
				
				_tween.tween(_missionContainer.pos , 1.35f, WMTweener.dict(new object[]{PROPERTY.x, _from}), true, "ease", 0.0f, 
					"def");
			}
			break;
		}
		
		
		
	}
	
	/// <summary>
	/// Runs while the HUD is off screen. It moves the marker to the new pip, saves _worldRootIndex
	/// as the selected planet, relabels the planet and shows only that planet's strip. It relies on
	/// _tweenWorldRootIndex having updated _worldRootIndex already.
	/// </summary>
	private void _onHudTweenOut(params object[] pParams)
	{
		_activePip.pos.toPoint(_worldPips[_worldRootIndex].pos);
		_activePip.pos.z--;
		string _planetname = _getPlanetName((PLANET)_worldRootIndex);
		
		
		RalnoTec.instance.setInt(CLOUD.INT_PLANET, _worldRootIndex);
		
		_planetName.setText(_planetname);
		
		for(int i=0; i<_missionContainers.Length; i++)
		{
			_missionContainers[i].pos.y = 200;
		}
		_missionContainer = _missionContainers[RalnoTec.instance.getInt(CLOUD.INT_PLANET)];
		_missionContainer.pos.y = -98.5f;
		
		if(_missionContainer.missionScrollLeft == 0 || _missionContainer.missionScrollRight == 0)
		{
			// An unscrollable strip centres the bar at 0 here, whereas _setMissionScrollPosition
			// would put it at -350.
			_missionScroller.pos.x = 0;
		}
		else
		{
			_setMissionScrollPosition();
		}
	}
	
	/// <summary>
	/// Returns the localisation key for a planet's name, or an empty string for any other value.
	/// </summary>
	private string _getPlanetName(PLANET pPlanet)
	{
		switch(pPlanet)
		{
		case PLANET.THURIO:
			return "name_thurio";
		case PLANET.SPACE_SIM:
			return "name_cosmic_chase";
		case PLANET.CALPURNIA:
			return "name_calpurnia";
		case PLANET.CALANDRA:
			return "name_calandra";
		}
		
		return string.Empty;
	}
	
	/// <summary>
	/// Inverse of _setMissionScrollPosition: _pc = -(barX - 350) / 700, so a bar at -350 gives 1
	/// and the left bound, +350 gives 0 and the right bound, and 0 gives the midpoint. The strip is
	/// tweened there over 0.15 s.
	/// </summary>
	private void _setMissionContainerPosition()
	{
		float _pc = -((_missionScroller.pos.x - (_missionSpread * 0.5f)) / _missionSpread);
			
		_tween.tween(_missionContainer.pos , 0.15f, WMTweener.dict(new object[]{PROPERTY.x, _missionContainer.missionScrollRight + 
							((_missionContainer.missionScrollLeft - _missionContainer.missionScrollRight) * _pc)}), 
									true, "linear", 0.0f, 
									"def");
	}
	
	/// <summary>
	/// Only records the state; the switch performs no actions.
	/// </summary>
	private void _setTouchState(TOUCH_DRAG_STATE pState)
	{
		_touchState = pState;
		
		switch(_touchState)
		{
		case TOUCH_DRAG_STATE.NONE:
			
			break;
		case TOUCH_DRAG_STATE.MISSION:
			
			break;
		case TOUCH_DRAG_STATE.WORLD:
			
			break;
		}
	}
	
	/// <summary>
	/// Spins the carousel one step, -1 for the previous planet and +1 for the next. All worlds are
	/// hidden, then four are shown and tweened over 0.35 s. For example, with 4 worlds, root 0 and
	/// +1: world 3 slides off to -STAGE_WIDTH, world 0 shrinks to -STAGE_CENTER_X, world 1 grows to
	/// the centre, and world 2 enters from +STAGE_WIDTH to +STAGE_CENTER_X.
	/// </summary>
	private void _tweenWorldRootIndex(int pMod)
	{
		pMod = Mathf.Clamp(pMod, -1, 1);
		if(pMod == 0)
			return;
		
		foreach(Element _w in _worlds)
			_w.renderable.visible = false;
		
		
		int _outlet 		= _worldRootIndex - (1 * pMod);
		int _rootOut 		= _worldRootIndex;
		
		int _rootIn 		= _worldRootIndex + (1 * pMod);
		int _inlet 			= _worldRootIndex + (2 * pMod);
		
		_wrapIndexProperly(ref _outlet);
		_wrapIndexProperly(ref _rootOut);
		_wrapIndexProperly(ref _rootIn);
		_wrapIndexProperly(ref _inlet);
		
		
		
		
		float _tweenRate = 0.35f;
		_tweenWorldFrom(_worlds[_outlet], _tweenRate, 
			_worlds[_outlet].pos.x, _worlds[_outlet].pos.y, _worlds[_outlet].pos.z,	
			_worldOrigin.x - (ConstantsApp.STAGE_WIDTH * 1.0f * pMod), _worldOrigin.y, _worldOrigin.z, _WORLD_SMALL_SIZE);
		_tweenWorldFrom(_worlds[_rootOut], _tweenRate, 
			_worlds[_rootOut].pos.x, _worlds[_rootOut].pos.y, _worlds[_rootOut].pos.z,
			_worldOrigin.x - (ConstantsApp.STAGE_CENTER_X * pMod), _worldOrigin.y, _worldOrigin.z, _WORLD_SMALL_SIZE);
		_tweenWorldFrom(_worlds[_rootIn], _tweenRate, 
			_worlds[_rootIn].pos.x, _worlds[_rootIn].pos.y, _worlds[_rootIn].pos.z,
			_worldOrigin.x, _worldOrigin.y, _worldOrigin.z, _WORLD_FULL_SIZE);
		// Only the incoming world's tween reports completion, and that drives _spinComplete.
		_tweenWorldFrom(_worlds[_inlet], _tweenRate, 
			_worldOrigin.x + (ConstantsApp.STAGE_WIDTH * 1.0f * pMod), _worldOrigin.y, _worldOrigin.z,	
			_worldOrigin.x + (ConstantsApp.STAGE_CENTER_X * pMod), _worldOrigin.y, _worldOrigin.z, _WORLD_SMALL_SIZE).onComplete(_spinComplete);
		
		// Closing checks the old index and opening checks the new one, so these must stay either
		// side of the index update.
		_checkCCOut();
		
		_worldRootIndex += pMod;		
		_wrapIndexProperly(ref _worldRootIndex);
		
		_checkCCIn();
	}
	
	/// <summary>
	/// Closes the leaderboard when the carousel leaves SPACE_SIM while the panel is not idle.
	/// </summary>
	private void _checkCCOut()
	{
		
		if(_worldRootIndex == (int)PLANET.SPACE_SIM)
		{
			
			switch(_ccState)
			{
			case CC_STATE.IDLE:
				break;
			default:
				_setCCState(CC_STATE.CLOSING);
				break;
			}
		}
	}
	
	/// <summary>
	/// Opens the leaderboard on arriving at SPACE_SIM, but only once its level 0 has been played
	/// and unless it is already open.
	/// </summary>
	private void _checkCCIn()
	{
		
		if(_worldRootIndex == (int)PLANET.SPACE_SIM && SaveData.instance.levelPlayed(0, (PLANET)_worldRootIndex))
		{
			switch(_ccState)
			{
			case CC_STATE.OPEN:
				break;
			default:
				_setCCState(CC_STATE.OPENING);
				break;
			}
		}
	}
	
	/// <summary>
	/// OPENING shows the board and slides the planet right to 150 and the board left, reaching OPEN
	/// when the board tween ends. CLOSING slides both back to 0, shrinks the board and ends in
	/// IDLE, which hides it and clears the bob offset.
	/// </summary>
	private void _setCCState(CC_STATE pState)
	{
		
		_ccState = pState;
		
		switch(_ccState)
		{
		case CC_STATE.IDLE:
			_ccPlanet.pos.y = 0;
			_ccLeaderboard.renderable.visible = false;
			break;
		case CC_STATE.OPENING:
			
			_ccLeaderboard.renderable.visible = true;
			
			_tween.tween(_ccPlanet.pos, 
				0.45f, 
				WMTweener.dict(new object[]{PROPERTY.x, 150}), 
				true, "ease", 0.0f, 
				"def");
			
			_tween.tween(_ccLeaderboard.pos, 
				0.45f, 
				WMTweener.dict(new object[]{PROPERTY.x, (-ConstantsApp.STAGE_CENTER_X + 145)/_WORLD_FULL_SIZE}), 
				true, "ease", 0.0f, 
				"def").
				onComplete(_ccStateOpen);
			
			_tween.tween(_ccLeaderboard.renderable, 
				0.25f, 
				WMTweener.dict(new object[]{
					PROPERTY.scaleX, 1, 
					PROPERTY.scaleY, 1}), 
				true, "ease", 0.0f, 
				"def");
			
			break;
			
		case CC_STATE.OPEN:
			break;
			
		case CC_STATE.CLOSING:
			
			_tween.tween(_ccPlanet.pos, 
				0.25f, 
				WMTweener.dict(new object[]{PROPERTY.x, 0}), 
				true, "ease", 0.0f, 
				"def");
			
			_tween.tween(_ccLeaderboard.pos, 
				0.25f, 
				WMTweener.dict(new object[]{PROPERTY.x, 0}), 
				true, "ease", 0.0f, 
				"def").
				onComplete(_ccStateClose);
			
			_tween.tween(_ccLeaderboard.renderable, 
				0.25f, 
				WMTweener.dict(new object[]{
					PROPERTY.scaleX, 0.1f, 
					PROPERTY.scaleY, 0.1f}), 
				true, "ease", 0.0f, 
				"def");
			
			break;
		}
	}
	
	private void _ccStateOpen(params object[] pParams)
	{
		_setCCState(CC_STATE.OPEN);
	}
	
	private void _ccStateClose(params object[] pParams)
	{
		_setCCState(CC_STATE.IDLE);
	}
	
	/// <summary>
	/// Snaps the world to the start point, makes it visible, then tweens its scale and position
	/// together. It returns the position tween so the caller can attach a completion callback.
	/// </summary>
	private WMTweenDef _tweenWorldFrom(Element pWorld, float pRate, float fromX, float fromY, float fromZ, float toX, float toY, float toZ, float pScale)
	{
		pWorld.renderable.visible = true;
		pWorld.pos.to(fromX, fromY, fromZ);
			
		_tween.tween(pWorld.renderable, pRate,
			WMTweener.dict(new object[]{PROPERTY.scaleX, pScale, PROPERTY.scaleY, pScale}),
			true, "ease", 0.0f, "def");
		
		return _tween.tween(pWorld.pos, 
			pRate, 
			WMTweener.dict(new object[]{PROPERTY.x, toX, PROPERTY.y, toY, PROPERTY.z, toZ}), 
			true, "ease", 0.0f, "def");
	}
	
	/// <summary>
	/// Corrects by one array length only, so it handles indices from -Length to 2*Length - 1; the
	/// ±2 offsets in _tweenWorldRootIndex stay in range when there are at least two worlds.
	/// </summary>
	private void _wrapIndexProperly(ref int pIndex)
	{
		if(pIndex < 0)
		    pIndex += _worlds.Length;
		 
		if(pIndex >= _worlds.Length)
		    pIndex -= _worlds.Length;

	}
	
	public override void update(float dt)
	{
		base.update(dt);
		
		if(!_isOnTop)
		{
			
			// Losing the top spot cancels any drag so it cannot resume when the screen returns.
			switch(_touchState)
			{
			case TOUCH_DRAG_STATE.NONE:
				break;
			default:
				_setTouchState(TOUCH_DRAG_STATE.NONE);
				break;
			}
		}
		

		
		// Polling catches purchases completed on other screens; each label refreshes only when its
		// flag actually changes.
		if(_ccBuyState != RalnoTec.instance.getBool(CLOUD.BOOL_IAP_CHASE_UNLOCKED))
		{
			_calcCCText();
		}
		
		if(_calandraBuyState != RalnoTec.instance.getBool(CLOUD.BOOL_IAP_CALANDRA_UNLOCKED))
		{
			_calcCalandraText();
		}
		
		if(_calpurniaBuyState != RalnoTec.instance.getBool(CLOUD.BOOL_IAP_CALPURNIA_UNLOCKED))
		{
			_calcCalpurniaText();
		}
		
		switch(_touchState)
		{
		case TOUCH_DRAG_STATE.MISSION_SPINDOWN:
			
			if(_missionContainer.missionScrollLeft != 0 && 
				_missionContainer.missionScrollRight != 0)
			{
				
				// Inertia is applied once per frame, not scaled by dt, and stops early when the
				// strip hits either bound.
				_missionContainer.pos.x = Mathf.Clamp(_missionContainer.pos.x - _spinDown.getFloat(PROPERTY.x), 
					_missionContainer.missionScrollRight, 
					_missionContainer.missionScrollLeft);
					
				_setMissionScrollPosition();
				
				if(_missionContainer.pos.x == _missionContainer.missionScrollRight || 
					_missionContainer.pos.x == _missionContainer.missionScrollLeft)
				{
					_tween.stop(_spinDown, "def");
					_setTouchState(TOUCH_DRAG_STATE.NONE);
				}
			}
			else
			{
				_setTouchState(TOUCH_DRAG_STATE.NONE);
			}
			break;
		}
		
		switch(_screenState)
		{
		case WORLD_SEL_STATE.SEL_WORLD:
			
			switch((PLANET)_worldRootIndex)
			{
			case PLANET.SPACE_SIM:
				switch(_ccState)
				{
				case CC_STATE.OPEN:
					// The phase advances at 0.5 rad/s, so one bob of ±10 units takes 4π, about
					// 12.6, seconds; SPACE_SIM only bobs its planet while the leaderboard is open.
					_sin = (_sin + (dt*0.5f)) % (Mathf.PI * 2);
					_ccPlanet.pos.y = Mathf.Sin(_sin) * 10;
					break;
				}
				
				break;
			default:
				_sin = (_sin + (dt*0.5f)) % (Mathf.PI * 2);
				_worlds[_worldRootIndex].pos.y = _worldOrigin.y + Mathf.Sin(_sin) * 10;
				break;
			}
			
			
			if(_mailBlinkTimer > 0)
			{
				_mailBlinkTimer -= dt;
				
				// Toggles the mail button between alpha 1 and 0.5 every 0.5 s.
				if(_mailBlinkTimer < 0)
				{
					_mailButton.renderable.alpha = _mailButton.renderable.alpha == 1 ? 0.5f : 1f;
					_mailBlinkTimer = _MAIL_BLINK_TIME;
				}
			}
			break;
		
		
		case WORLD_SEL_STATE.PRE_DIALOGUE:
			
			_waitTimer -= dt;
			// After 0.65 s the pan-out starts; until then the centred world flickers between alpha
			// 1 and 0.75 every 0.02 s.
			if(_waitTimer < 0)
			{
				Debug.Log("WORLD_SEL_STATE.DIALOGUE");
				_setWorldState(WORLD_SEL_STATE.DIALOGUE);
			}
			
			_blinkTimer -= dt;
			if(_blinkTimer < 0)
			{
				_blinkTimer = _BLINK_TIME;
				_blinkOn = !_blinkOn;
				
				if(_blinkOn)
				{
					_worlds[_worldRootIndex].renderable.alpha = 1;
				}
				else
				{
					_worlds[_worldRootIndex].renderable.alpha = _WORLD_FULL_SIZE;
				}
			}
			break;
		
		case WORLD_SEL_STATE.LOADING:
			
			_endTimer -= dt;
			
			// _endAllowed stays true once set, so CLOSE follows as soon as level generation also
			// completes.
			if(_endTimer < 0)
			{
				_endAllowed = true;
			}
			
			if(_endAllowed &&
				RalnoTec.instance.getBool(CLOUD.BOOL_LEVEL_GEN_COMPLETE))
			{
	
				_setWorldState(WORLD_SEL_STATE.CLOSE);
			}
			
			break;
		}
	}
}
