/*
 * Bootstraps the game once and then drives it every frame. Start keeps the root and UI objects
 * alive across scene loads, finds the UI camera and sizes the viewport. It also wires the store's
 * billing callbacks, then calls continueStart, which loads saves, sound and text, seeds shared
 * values, registers listeners, inputs and screens, preloads the gameplay scene and opens the
 * splash screen. Screen changes are driven by flow events: any code calls dispatchFlowEvent, and
 * _onFlowEvent maps each id to screen, world and pause changes. Update advances the shared
 * RalnoTec state, the UI and the current World with the TimeKeeper's delta, then turns win and
 * lose flags into end-game flow events.
 */
using UnityEngine;

public class Main : MonoBehaviour
{
	#region Members
	//--------------------------
	// PUBLIC MEMBERS
	//--------------------------
    public TimeKeeper timeKeeper;

	//--------------------------
	// PRIVATE MEMBERS
	//--------------------------
	private WMScreenManager	_ui;
	/// <summary>
	/// Null whenever no game is running; _startGame creates it, _stopGame disposes and clears it,
	/// and Update ticks it only while it is set.
	/// </summary>
	private World			_world;
	/// <summary>
	/// Stays null if no object named UI Camera with a Camera component exists; _checkViewportSize
	/// reads it on the first call and on every frame after.
	/// </summary>
	private Camera			_uiCamera;
	#endregion

	//---------------------------------------
	// PUBLIC FUNCTIONS
	//---------------------------------------
	#region Public Functions
	#endregion

	//---------------------------------------
	// PRIVATE FUNCTIONS
	//---------------------------------------
	#region Private Functions
	private void Start()
	{
		// Both lookups are by exact object name in the loaded scene; a missing object is skipped
		// below rather than treated as an error.
		GameObject rootObject	= GameObject.Find( "Root Content" );
		GameObject uiCanvasObj	= GameObject.Find( "UI Content" );

		if( rootObject != null )
		{
			// Marking the root keeps it and its children alive when another scene is loaded, such
			// as the gameplay scene preloaded later.
			DontDestroyOnLoad( rootObject );
		}

		if( uiCanvasObj != null )
		{
			DontDestroyOnLoad( uiCanvasObj );
		}

		GameObject uiCameraObj	= GameObject.Find( "UI Camera" );

		if( uiCameraObj != null )
		{
			_uiCamera = uiCameraObj.GetComponent<Camera>();
		}

		// Covers both a missing object and an object without a Camera component; startup carries
		// on and only logs.
		if( uiCameraObj == null || _uiCamera == null )
		{
			Debug.Log( "[Main](Start) Can't find UI Camera!" );
		}

		uiCameraObj = null;

		// The manager is created before continueStart, which registers screens on it; the
		// application focus and pause callbacks check it for null because they can run before this
		// point.
		_ui = new WMScreenManager( );

		// Runs once before any screen is built, so the stage size and scale constants come from
		// the camera first.
		_checkViewportSize();

		//--------------------------
		// SOOMLA INITIALIZATION
		//--------------------------
		RalnoTec.instance.setBool( CLOUD.BOOL_IAP_AVAILABLE, true );
		// Handlers are attached before Initialize so that a billing-support answer raised by or
		// after initialization reaches them. The availability flag set just above stays true
		// unless the not-supported handler clears it.
		Soomla.Store.StoreEvents.OnBillingNotSupported += _onIapNotSuppored;
		Soomla.Store.StoreEvents.OnBillingSupported += _onIapSuppored;
		Soomla.Store.SoomlaStore.Initialize(new IAPPurchases());

		// Debug switch: wipes all PlayerPrefs and takes one unit of each of the four unlock items
		// from the store inventory, so _setDefaults reads the reduced balances.
		if( ConstantsApp.OPTION_DELETE_SAVE )
		{
			Debug.Log( "[Main](continueStart) Deleting Save" );
			PlayerPrefs.DeleteAll();
			Soomla.Store.StoreInventory.TakeItem( "iap_cc_unlock", 1 );
			Soomla.Store.StoreInventory.TakeItem( "iap_calandra_unlock", 1 );
			Soomla.Store.StoreInventory.TakeItem( "iap_calpurnia_unlock", 1 );
			Soomla.Store.StoreInventory.TakeItem( "iap_unlock_buy3", 1 );
		}

		RalnoTec.instance.setBool( CLOUD.BOOL_OPEN_IAP_RESTORE, false );

		// Runs synchronously here; every step inside it assumes _ui already exists.
		continueStart();
	}

	/// <summary>
	/// Billing callback that marks in-app purchases unavailable; the result of
	/// IAPPurchases.checkIAPUnlocks is only logged here.
	/// </summary>
	protected void _onIapNotSuppored()
	{
		RalnoTec.instance.setBool( CLOUD.BOOL_IAP_AVAILABLE, false );
		Debug.Log( "[Main](_onIapNotSuppored) IAP NOT SUPPORTED! " );
		bool iapUnlocked = IAPPurchases.checkIAPUnlocks();
		Debug.Log( "[Main](_onIapNotSuppored)IAP UNLOCKED?: " + iapUnlocked );
	}

	/// <summary>
	/// Mirror of the not-supported handler: sets the availability flag back to true and logs the
	/// unlock check.
	/// </summary>
	protected void _onIapSuppored() 
	{
		RalnoTec.instance.setBool( CLOUD.BOOL_IAP_AVAILABLE, true );
		Debug.Log( "[Main](_onIapSuppored) IAP IS SUPPORTED! " );
		bool iapUnlocked = IAPPurchases.checkIAPUnlocks();
		Debug.Log( "[Main](_onIapSuppored)IAP UNLOCKED?: " + iapUnlocked );
	}

	/// <summary>
	/// Order matters here. Save data is loaded before the base sim score is read from it. Listeners
	/// are added before the scene preload, so a world-loaded event can be handled. Inputs are baked
	/// only after every key is registered. Screens are registered before the splash screen is
	/// opened.
	/// </summary>
	public void continueStart()
	{
		NativeBridge.init();
		//--------------------------
		// SAVE
		//--------------------------
		SaveData.instance.load();

		//--------------------------
		// SOUND INIT
		//--------------------------
		RalnoTec.instance.sound.setGameObject( this.gameObject );
		RalnoTec.instance.sound.loadSoundContainer( "MainGameSound" );
		// Menu music starts here; the quit flow and the end-game-to-menu flow start the same track
		// again.
		RalnoTec.instance.sound.playMusic( "music_menu", 1.0f );

		//--------------------------
		// TEXT
		//--------------------------
		RalnoTec.instance.localization.init();

		//--------------------------
		// DEFAULTS
		//--------------------------
		_setDefaults();

		//--------------------------
		// LISTENERS
		//--------------------------
		_addEventListeners();

		//--------------------------
		// VARIABLES
		//--------------------------
		_setStateVars();

		//--------------------------
		// CONTROLS
		//--------------------------
		_registerInputs();
		// Called after _registerInputs so every mapping, the virtual one included, is in place
		// when inputs are baked.
		RalnoTec.instance.input.bakeInputs();

		//--------------------------
		// SCREENS
		//--------------------------
		_buildScreens();

		//--------------------------
		// WORLD
		//--------------------------
		_loadScene( "gameplay" );

		//--------------------------
		RalnoTec.instance.setInt( CLOUD.INT_BASE_SIM_SCORE, SaveData.instance.getLevelScore( 0 , PLANET.SPACE_SIM ) );
		// The splash screen is the first one shown; FLOW_CLOSE_SPLASH leads from it to world
		// select.
		_ui.openScreen( SCREEN.SCREEN_SPLASH, true );
	}

	/// <summary>
	/// Losing focus while gameplay shows and the gameplay menu is closed opens that menu, which
	/// also pauses the game through _onFlowEvent.
	/// </summary>
	private void OnApplicationFocus( bool pFlagFocus )
	{
		Debug.Log( "OnApplicationFocus(): " + pFlagFocus );
		if( !pFlagFocus && _ui != null && _ui.isScreenOpen( SCREEN.SCREEN_GAMEPLAY ) && !_ui.isScreenOpen( SCREEN.SCREEN_GAMEPLAY_MENU ) )
		{
			dispatchFlowEvent( FLOW.FLOW_OPEN_GAMEPLAY_MENU );
		}
	}

	private void OnApplicationPause( bool pFlagPause )
	{
		Debug.Log( "OnApplicationPause(): " + pFlagPause );
		// Fires when pFlagPause is false, that is on resume, so the menu is up when play returns.
		// The same gameplay-open and menu-closed check keeps it from being opened twice.
		if( !pFlagPause && _ui != null && _ui.isScreenOpen( SCREEN.SCREEN_GAMEPLAY ) && !_ui.isScreenOpen( SCREEN.SCREEN_GAMEPLAY_MENU ) )
		{
			dispatchFlowEvent( FLOW.FLOW_OPEN_GAMEPLAY_MENU );
		}
	}

	private void OnApplicationQuit()
	{
	}
		
	private void OnLevelWasLoaded( int pIndex )
	{
		if( pIndex == 0) // pass if we're at preloader
		{
			return;
		}
	}
	
	private void Update()
	{
        // Frame time comes from the TimeKeeper, so one dt feeds the shared state, UI and world
        // below; timeKeeper must be assigned, as it is read every frame.
        float dt = timeKeeper.deltaTime;

		// Checked every frame so a resolution or orientation change re-derives the stage size and
		// raises a resize event.
		_checkViewportSize();


		//--------------------------
		// UPDATE CLOUD
		//--------------------------
		RalnoTec.instance.update( dt );

		//--------------------------
		// UPDATE UI
		//--------------------------
		if( _ui != null )
		{
			_ui.update( dt );
		}

		//--------------------------
		// UPDATE GAME WORLD
		//--------------------------
		if( _world != null )
		{
			_world.update( dt );
		}

		// Flags are read after the world update, so a win or loss set during this frame's update
		// becomes an end-game flow on the same frame.
		_checkFlags();
	}

	private void _loadScene( string pScene )
	{
		RalnoTec.instance.assets.preloadScene( pScene );
	}

	#region Event Handlers
	/// <summary>
	/// Handles the world-loaded event: switches to gameplay, opens the end-game screen again if it
	/// is still open after the change, then starts the world. _world must have been created by
	/// _startGame before this event arrives, since start is called on it directly.
	/// </summary>
	private void _onWorldFinishedLoading( WMEvent pEvent )
	{
		_ui.changeScreenTo( SCREEN.SCREEN_GAMEPLAY, true );

		if( _ui.isScreenOpen( SCREEN.SCREEN_END_GAME ) ) 
		{
			_ui.openScreen( SCREEN.SCREEN_END_GAME, true );
		}

		_world.start();
	}
	#endregion

	/// <summary>
	/// Returns the larger or smaller of the two axis ratios of pixel size to stage size. For
	/// example, a 1920x1080 screen with a 960x640 stage gives 2.0 and 1.6875, so pMax yields 2.0
	/// and otherwise 1.6875.
	/// </summary>
	private float _getScaleRatio( bool pMax )
	{
		float screenScaleWidth	= Screen.width 		/ ConstantsApp.STAGE_WIDTH;
		float screenScaleHeight = Screen.height		/ ConstantsApp.STAGE_HEIGHT;

		if( pMax )
		{
			return screenScaleWidth > screenScaleHeight ? screenScaleWidth : screenScaleHeight;
		}
		else
		{
			return screenScaleWidth < screenScaleHeight ? screenScaleWidth : screenScaleHeight;
		}
	}

	#region Init
	/// <summary>
	/// Maps each SCREEN id to its screen class; every id that _onFlowEvent and continueStart open,
	/// close or change to is registered here, so a new flow that shows another screen needs its id
	/// added too.
	/// </summary>
	private void _buildScreens()
	{
		_ui.addScreen( SCREEN.SCREEN_SPLASH,					typeof( ScreenSplash ) );
		_ui.addScreen( SCREEN.SCREEN_GAMEPLAY,					typeof( ScreenGameplay ) );
		_ui.addScreen( SCREEN.SCREEN_GAMEPLAY_MENU,				typeof( ScreenGameplayMenu ) );
		_ui.addScreen( SCREEN.SCREEN_WORLD_SELECT,				typeof( ScreenWorldSelect ) );
		_ui.addScreen( SCREEN.SCREEN_END_GAME,					typeof( ScreenEndGame ) );
		_ui.addScreen( SCREEN.SCREEN_QUIT_CONFIRM,				typeof( ScreenQuitConfirm ) );
		_ui.addScreen( SCREEN.SCREEN_OPTIONS,					typeof( ScreenOptions ) );
		_ui.addScreen( SCREEN.SCREEN_HELP,						typeof( ScreenHelp ) );
		_ui.addScreen( SCREEN.SCREEN_ABOUT,						typeof( ScreenAbout ) );
		_ui.addScreen( SCREEN.SCREEN_IAP_CC_UNLOCK,				typeof( ScreenIAPCosmicChaseUnlock ) );
		_ui.addScreen( SCREEN.SCREEN_IAP_CALANDRA_UNLOCK,		typeof( ScreenIAPCalandraUnlock ) );
		_ui.addScreen( SCREEN.SCREEN_IAP_CALPURNIA_UNLOCK,		typeof( ScreenIAPCalpurniaUnlock ) );
		_ui.addScreen( SCREEN.SCREEN_AGE_GATE, 					typeof( ScreenAgeGate ) );
		_ui.addScreen( SCREEN.SCREEN_LEAVE_CONFIRM, 			typeof( ScreenLeaveApp ) );
		_ui.addScreen( SCREEN.SCREEN_QUIT_APP_CONFIRM, 			typeof( ScreenQuitApp ) );
		_ui.addScreen( SCREEN.SCREEN_IAP_INFO, 					typeof( ScreenIAPInfo ) );
		_ui.addScreen( SCREEN.SCREEN_IAP_UNAVAILABLE, 			typeof( ScreenIAPUnavailable ) );
		_ui.addScreen( SCREEN.SCREEN_MILES_MESSAGE, 			typeof( ScreenMilesMessage ) );
		_ui.addScreen( SCREEN.SCREEN_IAP_UNLOCKED, 				typeof( ScreenIAPUnlocked ) );
	}

	/// <summary>
	/// Each logical input maps to one or more key codes, for example INPUT_RIGHT to the right arrow
	/// or D. The arrow and WASD pairs and left/right Shift and Control are the only multi-key
	/// entries.
	/// </summary>
	private void _registerInputs()
	{
		RalnoTec.instance.input.registerInput 	( INPUT_TYPE.INPUT_RIGHT, 		new KeyCode[]{ KeyCode.RightArrow, 		KeyCode.D	}	);
		RalnoTec.instance.input.registerInput 	( INPUT_TYPE.INPUT_LEFT, 		new KeyCode[]{ KeyCode.LeftArrow, 		KeyCode.A 	}	);
		RalnoTec.instance.input.registerInput 	( INPUT_TYPE.INPUT_UP, 	 		new KeyCode[]{ KeyCode.UpArrow,  		KeyCode.W	}	);
		RalnoTec.instance.input.registerInput 	( INPUT_TYPE.INPUT_DOWN, 		new KeyCode[]{ KeyCode.DownArrow,  		KeyCode.S	}	);
		RalnoTec.instance.input.registerInput 	( INPUT_TYPE.INPUT_TILDE, 		new KeyCode[]{ KeyCode.BackQuote 						}	);
		RalnoTec.instance.input.registerInput 	( INPUT_TYPE.INPUT_SPACE, 		new KeyCode[]{ KeyCode.Space 							}	);
		RalnoTec.instance.input.registerInput 	( INPUT_TYPE.INPUT_LBRACK, 		new KeyCode[]{ KeyCode.LeftBracket						}	);
		RalnoTec.instance.input.registerInput 	( INPUT_TYPE.INPUT_RBRACK, 		new KeyCode[]{ KeyCode.RightBracket						}	);
		RalnoTec.instance.input.registerInput	( INPUT_TYPE.INPUT_SHIFT, 		new KeyCode[]{ KeyCode.LeftShift, 		KeyCode.RightShift 		}	);
		RalnoTec.instance.input.registerInput 	( INPUT_TYPE.INPUT_E,			new KeyCode[]{ KeyCode.E												}	);
		RalnoTec.instance.input.registerInput 	( INPUT_TYPE.INPUT_F,			new KeyCode[]{ KeyCode.F												}	);
		RalnoTec.instance.input.registerInput 	( INPUT_TYPE.INPUT_G,			new KeyCode[]{ KeyCode.G												}	);
		RalnoTec.instance.input.registerInput 	( INPUT_TYPE.INPUT_H,			new KeyCode[]{ KeyCode.H												}	);
		RalnoTec.instance.input.registerInput 	( INPUT_TYPE.INPUT_J,			new KeyCode[]{ KeyCode.J												}	);
		RalnoTec.instance.input.registerInput 	( INPUT_TYPE.INPUT_O,			new KeyCode[]{ KeyCode.O												}	);
		RalnoTec.instance.input.registerInput 	( INPUT_TYPE.INPUT_P,			new KeyCode[]{ KeyCode.P												}	);
		RalnoTec.instance.input.registerInput 	( INPUT_TYPE.INPUT_Q,			new KeyCode[]{ KeyCode.Q												}	);
		RalnoTec.instance.input.registerInput 	( INPUT_TYPE.INPUT_R,			new KeyCode[]{ KeyCode.R												}	);
		RalnoTec.instance.input.registerInput 	( INPUT_TYPE.INPUT_T,			new KeyCode[]{ KeyCode.T												}	);
		RalnoTec.instance.input.registerInput 	( INPUT_TYPE.INPUT_U,			new KeyCode[]{ KeyCode.U												}	);
		RalnoTec.instance.input.registerInput 	( INPUT_TYPE.INPUT_Y,			new KeyCode[]{ KeyCode.Y												}	);
		RalnoTec.instance.input.registerInput 	( INPUT_TYPE.INPUT_Z,			new KeyCode[]{ KeyCode.Z												}	);
		RalnoTec.instance.input.registerInput 	( INPUT_TYPE.INPUT_1,			new KeyCode[]{ KeyCode.Alpha1											}	);
		RalnoTec.instance.input.registerInput 	( INPUT_TYPE.INPUT_2,			new KeyCode[]{ KeyCode.Alpha2											}	);
		RalnoTec.instance.input.registerInput 	( INPUT_TYPE.INPUT_3,			new KeyCode[]{ KeyCode.Alpha3											}	);
		RalnoTec.instance.input.registerInput 	( INPUT_TYPE.INPUT_4,			new KeyCode[]{ KeyCode.Alpha4											}	);
		RalnoTec.instance.input.registerInput 	( INPUT_TYPE.INPUT_5,			new KeyCode[]{ KeyCode.Alpha5											}	);
		RalnoTec.instance.input.registerInput 	( INPUT_TYPE.INPUT_6,			new KeyCode[]{ KeyCode.Alpha6											}	);
		RalnoTec.instance.input.registerInput 	( INPUT_TYPE.INPUT_7,			new KeyCode[]{ KeyCode.Alpha7											}	);
		RalnoTec.instance.input.registerInput 	( INPUT_TYPE.INPUT_8,			new KeyCode[]{ KeyCode.Alpha8											}	);
		RalnoTec.instance.input.registerInput 	( INPUT_TYPE.INPUT_9,			new KeyCode[]{ KeyCode.Alpha9											}	);
		RalnoTec.instance.input.registerInput 	( INPUT_TYPE.INPUT_0,			new KeyCode[]{ KeyCode.Alpha0											}	);
		RalnoTec.instance.input.registerInput 	( INPUT_TYPE.INPUT_COMMA,		new KeyCode[]{ KeyCode.Comma											}	);
		RalnoTec.instance.input.registerInput 	( INPUT_TYPE.INPUT_PERIOD,		new KeyCode[]{ KeyCode.Period											}	);
		RalnoTec.instance.input.registerInput 	( INPUT_TYPE.INPUT_SEMICOLON,	new KeyCode[]{ KeyCode.Semicolon										}	);
		RalnoTec.instance.input.registerInput 	( INPUT_TYPE.INPUT_ESCAPE,		new KeyCode[]{ KeyCode.Escape											}	);
		RalnoTec.instance.input.registerInput 	( INPUT_TYPE.INPUT_CTRL,			new KeyCode[]{ KeyCode.LeftControl, KeyCode.RightControl				}	);

		// map to virtual buttons
		RalnoTec.instance.input.registerInputVirtual( INPUT_TYPE.INPUT_UP, new INPUT_TYPE[]{ INPUT_TYPE.VIRT_UP } );
	}

	/// <summary>
	/// Resets per-session values: score to zero, no transition in progress, level index 0.
	/// </summary>
	private void _setStateVars()
	{
		RalnoTec.instance.setFloat( CLOUD.FLOAT_SCORE, 				0.0f );
		RalnoTec.instance.setBool(  CLOUD.BOOL_TRANSITION_OPEN, 		false );
		RalnoTec.instance.setInt  ( CLOUD.INT_GAME_LEVEL, 			0 );
	}
	#endregion

	/// <summary>
	/// Each flag is consumed by clearing it before dispatch, so the end-game flow fires once per
	/// win or loss, and WON_LAST_GAME records which outcome it was. If both are set on one frame,
	/// two end-game flows are sent and WON_LAST_GAME ends false.
	/// </summary>
	private void _checkFlags()
	{
		if( RalnoTec.instance.getBool( CLOUD.BOOL_GAME_WIN ) )
		{
			RalnoTec.instance.setBool( CLOUD.BOOL_GAME_WIN, false );
			RalnoTec.instance.setBool( CLOUD.BOOL_WON_LAST_GAME, true );
			ConstantsApp.dispatchFlowEvent( FLOW.FLOW_OPEN_END_GAME );
		}

		if( RalnoTec.instance.getBool( CLOUD.BOOL_GAME_LOSE ) )
		{
			RalnoTec.instance.setBool( CLOUD.BOOL_GAME_LOSE, false );
			RalnoTec.instance.setBool( CLOUD.BOOL_WON_LAST_GAME, false );
			ConstantsApp.dispatchFlowEvent( FLOW.FLOW_OPEN_END_GAME );
		}
	}

	/// <summary>
	/// ViewportToWorldPoint of (1,1,1) gives the world position of the top-right corner, and
	/// doubling it gives the full width and height when the camera is centred on the origin. For
	/// example, a corner at (480, 320) gives 960x640. Any difference from the stored stage size
	/// triggers a recalculation and EVENT_VIEWPORT_RESIZE.
	/// </summary>
	private void _checkViewportSize()
	{
		Vector2 screenSize = _uiCamera.ViewportToWorldPoint(Vector3.one) * 2.0f;
		if( screenSize.x != ConstantsApp.STAGE_WIDTH || screenSize.y != ConstantsApp.STAGE_HEIGHT )
		{
			Debug.Log( "EVENT RESIZE SCREEN!" );
			_calcViewportSize( screenSize );
			RalnoTec.instance.dispatcher.dispatchEvent( WMEvent.EventWithKeysAndObjects( EVENT.EVENT_VIEWPORT_RESIZE ) );	
		}
	}

	private void _calcViewportSize( Vector2 tScreenWidth )
	{
		// Both ratios are taken against the previous stage size, because STAGE_WIDTH and
		// STAGE_HEIGHT are overwritten only after these two calls.
		ConstantsApp.SCALE_MAX = _getScaleRatio( true );
		ConstantsApp.SCALE_MIN = _getScaleRatio( false );

		ConstantsApp.STAGE_WIDTH = tScreenWidth.x;
		ConstantsApp.STAGE_HEIGHT = tScreenWidth.y;
	}
	#endregion

	#region Events
	/// <summary>
	/// Seeds the per-action score values and flags, then derives the three unlock flags from store
	/// balances, where an item counts as owned when its balance is above zero. Owning
	/// iap_unlock_buy3 sets all three true regardless of the single items. It runs after the store
	/// is initialized in Start.
	/// </summary>
	private void _setDefaults()
	{
		RalnoTec.instance.setFloat( CLOUD.FLOAT_SCORE_TRICKRAMP, 	250.0f );
		RalnoTec.instance.setFloat( CLOUD.FLOAT_SCORE_BEAKTWEAK, 	250.0f );
		RalnoTec.instance.setFloat( CLOUD.FLOAT_SCORE_BOOSTRING, 	100.0f );
		RalnoTec.instance.setFloat( CLOUD.FLOAT_SCORE_ZIPLINE, 		250.0f );
		RalnoTec.instance.setFloat( CLOUD.FLOAT_SCORE_LOOP, 			250.0f );
		RalnoTec.instance.setFloat( CLOUD.FLOAT_SCORE_OBSTACLE,		100.0f );

		// An empty URL turns the leave-confirm flow off: FLOW_OPEN_LEAVE_CONFIRM opens its screen
		// only when this string is non-empty.
		RalnoTec.instance.setString( CLOUD.STRING_LEAVE_APP_URL, string.Empty );

		RalnoTec.instance.setBool( CLOUD.BOOL_GLYPH_VO_PLAYED, false );
		RalnoTec.instance.setBool( CLOUD.BOOL_DISABLE_EMAIL_CAPTURE, false );

		RalnoTec.instance.setBool( CLOUD.BOOL_IAP_CHASE_UNLOCKED, ( Soomla.Store.StoreInventory.GetItemBalance( "iap_cc_unlock" ) > 0 ) );
		RalnoTec.instance.setBool( CLOUD.BOOL_IAP_CALANDRA_UNLOCKED, ( Soomla.Store.StoreInventory.GetItemBalance( "iap_calandra_unlock" ) > 0 ) );
		RalnoTec.instance.setBool( CLOUD.BOOL_IAP_CALPURNIA_UNLOCKED, ( Soomla.Store.StoreInventory.GetItemBalance( "iap_calpurnia_unlock" ) > 0 ) );

		if( Soomla.Store.StoreInventory.GetItemBalance( "iap_unlock_buy3" ) > 0 )
		{
			RalnoTec.instance.setBool( CLOUD.BOOL_IAP_CHASE_UNLOCKED, true );
			RalnoTec.instance.setBool( CLOUD.BOOL_IAP_CALANDRA_UNLOCKED, true );
			RalnoTec.instance.setBool( CLOUD.BOOL_IAP_CALPURNIA_UNLOCKED, true );
		}
	}
	/// <summary>
	/// Routes flow, save and world-loaded events raised anywhere in the game through the shared
	/// dispatcher to this object.
	/// </summary>
	private void _addEventListeners()
	{
		RalnoTec.instance.dispatcher.addEventListener( EVENT.EVENT_FLOW, 			_onFlowEvent );
		RalnoTec.instance.dispatcher.addEventListener( EVENT.EVENT_SAVE, 			_onEventSave );
		RalnoTec.instance.dispatcher.addEventListener( EVENT.EVENT_WORLD_LOADED, 	_onWorldFinishedLoading );
	}

	private void _onFlowEvent( WMEvent pEvent )
	{
		// The id travels as an object in the event data under the key id, as packed by
		// dispatchFlowEvent; Convert.ToInt32 turns the boxed enum back into its number before the
		// cast.
		FLOW flowEventId = (FLOW)( System.Convert.ToInt32( pEvent.data[ "id" ] ) );

		switch( flowEventId )
		{
			case FLOW.FLOW_OPEN_GAMEPLAY_MENU:
			{
				// Opening the in-game menu also pauses; FLOW_CLOSE_GAMEPLAY_MENU undoes both and
				// unducks the audio.
				_ui.openScreen(SCREEN.SCREEN_GAMEPLAY_MENU, true);
				ConstantsApp.pause();
			}
			break;

			case FLOW.FLOW_CLOSE_GAMEPLAY_MENU:
			{
				RalnoTec.instance.sound.unDuckAudio();
				_ui.closeScreen(SCREEN.SCREEN_GAMEPLAY_MENU, true);
				ConstantsApp.unpause( );
			}
			break;

			case FLOW.FLOW_CLOSE_SPLASH:
			{
				_ui.changeScreenTo(SCREEN.SCREEN_WORLD_SELECT, true);
			}
			break;

			case FLOW.FLOW_WORLD_SEL_TO_SPLASH:
			{
				_ui.changeScreenTo(SCREEN.SCREEN_SPLASH, true);
			}
			break;

			case FLOW.FLOW_WORLD_SEL_TO_GAME:
			{
				_startGame();
			}
			break;

			case FLOW.FLOW_QUIT_GAME:
			{
				// Switches to world select, disposes the world, clears any pause left by the
				// gameplay menu and restarts the menu music.
				_ui.changeScreenTo(SCREEN.SCREEN_WORLD_SELECT, false);
				_stopGame();
				ConstantsApp.unpause();
				RalnoTec.instance.sound.playMusic( "music_menu", 1.0f );
			}
			break;

			case FLOW.FLOW_OPEN_END_GAME:
			{
				// The world is disposed after the switch, so a later FLOW_CLOSE_END_GAME_TO_GAME
				// creates a fresh World through _startGame.
				_ui.changeScreenTo( SCREEN.SCREEN_END_GAME, false );
				_stopGame();
			}
			break;

			case FLOW.FLOW_CLOSE_END_GAME_TO_MENU:
			{
				// The end-game screen is opened again after the switch to world select; the world
				// was already disposed when the end-game flow ran.
				_ui.changeScreenTo(SCREEN.SCREEN_WORLD_SELECT, true);
				_ui.openScreen( SCREEN.SCREEN_END_GAME, true );

				RalnoTec.instance.sound.playMusic( "music_menu", 1.0f );
			}
			break;

			case FLOW.FLOW_CLOSE_END_GAME_TO_GAME:
			{
				// The transition flag is set only on this replay path; _setStateVars starts it
				// false.
				RalnoTec.instance.setBool(CLOUD.BOOL_TRANSITION_OPEN, true);
				_startGame();
			}
			break;

			case FLOW.FLOW_OPEN_QUIT_CONFIRM:
			{
				_ui.openScreen(SCREEN.SCREEN_QUIT_CONFIRM, true);
			}
			break;

			case FLOW.FLOW_CLOSE_QUIT_CONFIRM:
			{
				_ui.closeScreen(SCREEN.SCREEN_QUIT_CONFIRM, true);
			}
			break;

			case FLOW.FLOW_OPEN_IAP_INFO:
			{
				_ui.openScreen(SCREEN.SCREEN_IAP_INFO, true);
			}
			break;

			case FLOW.FLOW_CLOSE_IAP_INFO:
			{
                // Closing the info screen switches to world select rather than closing just that
                // screen as the other close flows do.
                _ui.changeScreenTo(SCREEN.SCREEN_WORLD_SELECT, true);
			}
			break;

			case FLOW.FLOW_OPEN_IAP_UNAVAILABLE:
			{
				_ui.openScreen(SCREEN.SCREEN_IAP_UNAVAILABLE, true);
			}
			break;

			case FLOW.FLOW_CLOSE_IAP_UNAVAILABLE:
			{
				_ui.closeScreen(SCREEN.SCREEN_IAP_UNAVAILABLE, true);
			}
			break;

			case FLOW.FLOW_OPEN_QUIT_APP_CONFIRM:
			{
				_ui.openScreen(SCREEN.SCREEN_QUIT_APP_CONFIRM, true);
			}
			break;

			case FLOW.FLOW_CLOSE_QUIT_APP_CONFIRM:
			{
				_ui.closeScreen(SCREEN.SCREEN_QUIT_APP_CONFIRM, true);
			}
			break;

			case FLOW.FLOW_OPEN_OPTIONS:
			{
				_ui.openScreen(SCREEN.SCREEN_OPTIONS, true);
			}
			break;

			case FLOW.FLOW_CLOSE_OPTIONS:
			{
				_ui.closeScreen(SCREEN.SCREEN_OPTIONS, true);
			}
			break;

			case FLOW.FLOW_OPEN_HELP:
			{
				_ui.openScreen( SCREEN.SCREEN_HELP, true );
			}
			break;

			case FLOW.FLOW_CLOSE_HELP:
			{
				_ui.closeScreen(SCREEN.SCREEN_HELP, true);
			}
			break;

			case FLOW.FLOW_OPEN_ABOUT:
			{
				_ui.openScreen( SCREEN.SCREEN_ABOUT, true );
			}
			break;

			case FLOW.FLOW_CLOSE_ABOUT:
			{
				_ui.closeScreen( SCREEN.SCREEN_ABOUT, true );
			}
			break;

			case FLOW.FLOW_OPEN_IAP_CC_UNLOCK:
			{
				_ui.openScreen( SCREEN.SCREEN_IAP_CC_UNLOCK, true );
			}
			break;

			case FLOW.FLOW_CLOSE_IAP_CC_UNLOCK:
			{
				_ui.closeScreen( SCREEN.SCREEN_IAP_CC_UNLOCK, true );
			}
			break;

			case FLOW.FLOW_OPEN_IAP_CALANDRA_UNLOCK:
			{
				_ui.openScreen( SCREEN.SCREEN_IAP_CALANDRA_UNLOCK, true );
			}
			break;

			case FLOW.FLOW_CLOSE_IAP_CALANDRA_UNLOCK:
			{
				_ui.closeScreen( SCREEN.SCREEN_IAP_CALANDRA_UNLOCK, true );
			}
			break;

			case FLOW.FLOW_OPEN_IAP_CALPURNIA_UNLOCK:
			{
				_ui.openScreen( SCREEN.SCREEN_IAP_CALPURNIA_UNLOCK, true );
			}
			break;

			case FLOW.FLOW_CLOSE_IAP_CALPURNIA_UNLOCK:
			{
				_ui.closeScreen( SCREEN.SCREEN_IAP_CALPURNIA_UNLOCK, true );
			}
			break;

			case FLOW.FLOW_OPEN_IAP_UNLOCKED:
			{
				_ui.openScreen( SCREEN.SCREEN_IAP_UNLOCKED, true );
			}
			break;

			case FLOW.FLOW_CLOSE_IAP_UNLOCKED:
			{
				_ui.closeScreen( SCREEN.SCREEN_IAP_UNLOCKED, true );
			}
			break;

			case FLOW.FLOW_OPEN_AGE_GATE:
			{
				_ui.openScreen( SCREEN.SCREEN_AGE_GATE, true );
			}
			break;

			case FLOW.FLOW_CLOSE_AGE_GATE:
			{
				_ui.closeScreen( SCREEN.SCREEN_AGE_GATE, true );
			}
			break;

			case FLOW.FLOW_OPEN_LEAVE_CONFIRM:
			{
				if( RalnoTec.instance.getString( CLOUD.STRING_LEAVE_APP_URL ) != string.Empty )
				{
					_ui.openScreen( SCREEN.SCREEN_LEAVE_CONFIRM, true );
				}
			}
			break;

			case FLOW.FLOW_CLOSE_LEAVE_CONFIRM:
			{
				_ui.closeScreen( SCREEN.SCREEN_LEAVE_CONFIRM, true );
			}
			break;

			case FLOW.FLOW_OPEN_MILES_MESSAGE:
			{
				_ui.openScreen( SCREEN.SCREEN_MILES_MESSAGE, true );
			}
			break;

			case FLOW.FLOW_CLOSE_MILES_MESSAGE:
			{
				_ui.closeScreen( SCREEN.SCREEN_MILES_MESSAGE, true );
			}
			break;

			// Ids without a case are logged and otherwise ignored.
			default:
			{
				Debug.Log( "Unhandled flow event " + flowEventId );
			}
			break;
		}
	}

	private void _startGame()
	{
		// Does nothing while a world exists, so repeated start flows never create a second World.
		// The world's start call happens in _onWorldFinishedLoading, not here.
		if( _world == null ) 
		{
			_world = new World();
		}		
	}

	private void _stopGame()
	{
		// With no world this does nothing; otherwise the world is disposed and the reference
		// cleared so Update stops ticking it.
		if( _world != null ) 
		{
			_world.dispose();
			_world = null;
		}
	}

	#region Event Handlers
	private void _onOpenScreenOnPauseEvent( WMEvent pEvent )
	{
		// Same check as the focus and pause callbacks: the gameplay menu is opened only over
		// gameplay and only when it is not already open.
		if( _ui.isScreenOpen( SCREEN.SCREEN_GAMEPLAY ) && !_ui.isScreenOpen( SCREEN.SCREEN_GAMEPLAY_MENU ) )
		{
			dispatchFlowEvent( FLOW.FLOW_OPEN_GAMEPLAY_MENU );
		}
	}

	public static void dispatchFlowEvent( FLOW pId )
	{
		// Being static, this can be called without a Main reference; the id is packed under the
		// key id, which _onFlowEvent reads back.
		RalnoTec.instance.dispatcher.dispatchEvent( WMEvent.EventWithKeysAndObjects( EVENT.EVENT_FLOW, "id", pId ) );	
	}

	private void _onEventSave( WMEvent pEvent )
	{
	}

	/// <summary>
	/// Writes pSaveData into the attribute pAttName of the child named pNodeName under
	/// pXmlNodeRoot, creating that element with the attribute when SelectSingleNode finds none.
	/// When the element already exists, the attribute must exist too, since the result of
	/// GetNamedItem is written to directly.
	/// </summary>
	private void _saveInXml( System.Xml.XmlDocument pXmlDoc, System.Xml.XmlNode pXmlNodeRoot, string pNodeName, string pSaveData, string pAttName ) 
	{
		System.Xml.XmlNode node			= pXmlNodeRoot.SelectSingleNode( pNodeName );

		if( node == null )
		{
			System.Xml.XmlElement element = pXmlDoc.CreateElement( pNodeName );
			element.SetAttribute( pAttName, pSaveData );
			pXmlNodeRoot.AppendChild( element );
		}
		else
		{
			node.Attributes.GetNamedItem( pAttName ).InnerText = pSaveData;
		} 
	}
	#endregion
	#endregion
}
