/*
 * Runs one level. The constructor resets shared counters, hooks events and starts a staged build
 * that advances one stage per update call, ending with BOOL_LEVEL_GEN_COMPLETE. After start(),
 * each update refreshes the player's floor and ceiling, moves the camera, checks the boomerang
 * catch, updates the environment, reads input or detects loss, and updates all elements. Two
 * player objects exist, and switch events swap which one is active.
 */
using UnityEngine;

public class World {
	#region Private VARIABLES
	private const int _BULLET_FILL_MIN  = 50;
	private const int _DROP_FILL_MIN    = 30;	
	private const int _PARTICLE_FILL_MIN = 40;

	/// <summary>
	/// Shared by every World through the static tweener property. Both dispose and _destroyWorld
	/// stop all of its tweens.
	/// </summary>
	private static WMTweener __tweener;

	private ElementManager	_elementManager;

	private GameObject 		_worldContainer;
	private Transform		_worldTransform;

	private WMCamera    	_camera;
	
	private WMPoint     	_cameraShake;
	private WMPoint			_cameraPos;
	private WMPoint 		_cameraOffset;
	private float			_cameraSin;
	private float			_cameraShakeTime;
	private float			_cameraShakeTimeMax;

	private WMPoint 		_workPoint;
	
	private Player			_player;
	private Player			_playerMilesMerc;
	private Player			_playerMilesBB;
	private AnimatedElement	_merc;

	private Boomerang		_boomerang;

	private Envrionment		_envrionment;

	private INIT_STATE 		_initState;

	private bool            _rangUnlocked;

	protected float			_playerFloor;
	protected float         _playerCeiling;
    protected float         _levelTime;
	
	#endregion

	//##################################
	//### WORLD CONSTRUCTOR DESTRUCTOR
	//##################################
	
	private WORLD_STATE	_state;
	
	public World()
	{
		// Mission counters and score are zeroed before the build starts, and the player starts
		// with 4 HP.
		RalnoTec.instance.setInt(CLOUD.INT_MISSION_COLLECTABLES, 0);
		RalnoTec.instance.setFloat(CLOUD.FLOAT_MISSION_DISTANCE, 0f);
		RalnoTec.instance.setFloat(CLOUD.FLOAT_SCORE, 0f);
		RalnoTec.instance.setInt(CLOUD.INT_GLYPHS_COLLECTED, 0);
		
		_addEventListeners();
		_setState( WORLD_STATE._STATE_INITIALIZING );
		
		_camera = new WMCamera(0, 0);
		
		_camera.pos.z = -10;
		
		_playerFloor = 0f;
		// A far-up placeholder ceiling is used until the first gameplay frame queries the
		// environment.
		_playerCeiling = -10000f;
		
		// Set-up camera effects
		_cameraShake = new WMPoint(0, 0, 0);
		_cameraPos = new WMPoint(0, 0, 0);
		_cameraOffset = new WMPoint(0f, 0f, 0f);
		_cameraSin = 0f;
		_cameraShakeTime = 0f;
		_cameraShakeTimeMax = 0f;
		
		_levelTime = 0f;
		RalnoTec.instance.setFloat(CLOUD.FLOAT_SCREEN_TIMER, _levelTime);
		
        _rangUnlocked = false;
        
		_workPoint = new WMPoint(0f, 0f, 0f);
		
		RalnoTec.instance.setBool(CLOUD.BOOL_RECALC_POTIONS, true);
		RalnoTec.instance.setInt(CLOUD.INT_PLAYER_HP, 4);
		
		RalnoTec.instance.setInt(CLOUD.INT_NEXT_SCREEN, 1);
		
		// No container exists yet at this point, so _destroyWorld only stops tweens, and the build
		// waits for the transition flag.
		_rebuildWorld();
	}
	
	//##################################
	//### WORLD WORLD GENERATION
	//##################################
	
	public static WMTweener tweener {
		get {
			if (__tweener == null)
				__tweener = new WMTweener();
			return __tweener;
		}
	}
	
	public virtual void dispose() {
		RalnoTec.instance.sound.stopAllSounds();
		tweener.stopAllTweens();
		
		_cameraShake.dispose();
		_cameraShake = null;
		_cameraPos.dispose();
		_cameraPos = null;
		_envrionment.dispose();
		_envrionment = null;
		_elementManager.dispose();
		_elementManager = null;
		_cameraOffset.dispose();
		_cameraOffset = null;
		_workPoint.dispose();
		_workPoint = null;
		_player = null;
		_playerMilesBB = null;
		_playerMilesMerc = null;
		_boomerang = null;
		
		GameObject.Destroy(_worldContainer);

		_removeEventListeners();

	}
	
	/// <summary>
	/// The gameplay branch of update uses the player, boomerang and environment created during the
	/// build, so this should only be called once the build has produced them.
	/// </summary>
	public void start() {
		_setState(WORLD_STATE._STATE_GAMEPLAY);
		RalnoTec.instance.setBool(CLOUD.BOOL_LEVEL_GEN_COMPLETE, false);
	}
	
	private void _setState(WORLD_STATE pState) {
		_state = pState;
		
		switch(pState) {
			case WORLD_STATE._STATE_INITIALIZING:
				break;
			
			case WORLD_STATE._STATE_GAMEPLAY:
				break;
		}
	}
	
	//************************
	//**** UPDATE
	//************************
	public virtual void update(float dt) {
		// The pause returns before tweener.update, so the camera tween freezes too.
		if (ConstantsApp.isPaused){
			return;
		}
		
		tweener.update(dt);
		
		switch ( _state ) {
		
		case WORLD_STATE._STATE_INITIALIZING:
			_continueInit(dt);
			break;
			
		case WORLD_STATE._STATE_GAMEPLAY:
			_levelTime += dt;
			RalnoTec.instance.setFloat(CLOUD.FLOAT_SCREEN_TIMER, _levelTime);
			
			_playerFloor = _envrionment.getFloor(_player.pos.x, _player.pos.y);
            _playerCeiling = _envrionment.getCeiling(_player.pos.x, _player.pos.y);
			// The ceiling bound is reduced by the player's groundOffsetY before it is handed over.
			_player.setBounds(_playerFloor, _playerCeiling - _player.groundOffsetY);
			
			_updateCamera(dt);
			
			// Each frame during the return leg, the boomerang is retargeted at the player's
			// current position. Within 100 units it is parked at the environment's left edge and
			// caught.
			if(_boomerang.throwing && _boomerang.returning) {
				_boomerang.returnTo(_player.pos.x,_player.pos.y);
				_workPoint.toPoint( _boomerang.pos );
				_workPoint.subtractPoint(_player.pos);
				if(_workPoint.length < 100) {
					_boomerang.pos.x = _envrionment.leftEdge;
					_boomerang.caught();
                    RalnoTec.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.EVENT_CATCH_BOOMERANG));
				}
			}
			
			_envrionment.update(dt);

			int hp = RalnoTec.instance.getInt(CLOUD.INT_PLAYER_HP);
			
			if(hp <= 0) {
				// After HP reaches 0, input is ignored. Once the death animation finishes, the
				// loss flag is set and this frame returns before the element manager updates.
				if(_player.deathAnimationComplete) {
					RalnoTec.instance.setBool(CLOUD.BOOL_GAME_LOSE, true);
					return;
				}
			} else {
				_handleInput();
			}
			
			_elementManager.update(dt);
			break;	
		}
	}

    private void _handleInput() {
		bool jumpHeld = false;
		bool throwHeld = false;
		
		bool rangEnabled = false;

        // The boomerang is usable only in these two modes and only when unlocked.
        switch(_player.mode) {
            case PLAYER_MODE.MILES_ON_MERC_NORMAL:
            case PLAYER_MODE.MILES_BLASTBOARD:
                if(_rangUnlocked) {
                    rangEnabled = true;
                }
                break;
        }
		
		WMPoint point = null;
		// A DOWN touch on the left half of the view, or any touch when the boomerang is disabled,
		// claims jump. Otherwise the first DOWN touch claims the throw and its point. A second
		// left-side DOWN touch, with jump already taken, falls through to the throw check. MOVE
		// only sustains jump.
		foreach(WMPointer pointer in RalnoTec.instance.input.multiTouch.Values) {
			WMPoint vPoint = pointer.viewportAtZ(0);
			switch (pointer.phase) {
			case INPUT_PHASE.DOWN:
				if(vPoint.x < 0 || !rangEnabled) {
					if(!jumpHeld) {
						jumpHeld = true;	
						break;
					}
				}
				if(rangEnabled && !throwHeld) {
					throwHeld = true;	
					point = vPoint;
					break;
				}
				break;	
			case INPUT_PHASE.MOVE:
				if(vPoint.x < 0 || !rangEnabled) {
					if(!jumpHeld) {
						jumpHeld = true;	
					}
				}
				
				break;	
			}
		}
		switch(_player.mode) {
		case PLAYER_MODE.MILES_ON_MERC_FLYING:
			if(jumpHeld || RalnoTec.instance.input.getInput(INPUT_TYPE.INPUT_SPACE)) {
				_player.setJumping(true);
			} else {
				_player.setJumping(false);
			}
			break;	
		default:
			if(jumpHeld || RalnoTec.instance.input.getInput(INPUT_TYPE.INPUT_SPACE)) {
				_player.setJumping(true);
			} else {
				_player.setJumping(false);
			}
			// point is non-null here, since throwHeld is only set together with it. The boomerang
			// is moved to the player first because throwTo records its current position as the
			// start. The target is the camera position plus 0.75 of the touch offset.
			if(throwHeld && !_boomerang.throwing && _player.mode != PLAYER_MODE.MILES_ON_MERC_BOOST) {
				_boomerang.pos.toPoint(_player.pos);
				_boomerang.throwTo(_camera.pos.x + point.x * 0.75f, _camera.pos.y + point.y * 0.75f);
				
				_player.throwBoomerang();
				
				RalnoTec.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.EVENT_THROW_BOOMERANG));
			}	
			break;	
		}

    }
	
	private void _updateCamera(float dt) {
		float time = 0.3f;
		
		// The camera leads the player by a quarter of vertical velocity; for example, a velocity
		// of 400 puts it 100 units ahead.
		float camY = _player.pos.y + _player.velocity.y * 0.25f;
		
		float minCeiling = _playerCeiling;
		
		// Takes the lower of the two values, keeping the camera's top limit no further up than 100
		// below the environment ceiling.
		if(minCeiling > _envrionment.ceiling + 100) {
			minCeiling = _envrionment.ceiling + 100;
		}
		
		// X depends only on orthographicSize: 300 gives 290 and 240 gives 300 - 100 - 10 = 190. In
		// the listed modes, the camera tracks the player's x instead.
		float camX = 300.0f - (300.0f - _camera.orthographicSize) / 300.0f * 500.0f - 10.0f;
		
		if(_player.mode == PLAYER_MODE.MILES_BLASTBOARD_LOOP
		  || _player.mode == PLAYER_MODE.TRICK_RAMP
		  || _player.mode == PLAYER_MODE.DIE
		  || _player.mode == PLAYER_MODE.END_LEVEL
		  || _player.mode == PLAYER_MODE.END_LEVEL_LORETTA) {
			camX = _player.pos.x;
		}

		if(_player.mode == PLAYER_MODE.MILES_ON_MERC_FLYING) {
			camY = minCeiling + _envrionment.flyingHeight * 0.6f;
		}
		if(_player.mode == PLAYER_MODE.MILES_ON_MERC_NORMAL
		   || _player.mode == PLAYER_MODE.MILES_ON_MERC_BOOST
		   || _player.mode == PLAYER_MODE.MILES_BLASTBOARD
			|| _player.mode == PLAYER_MODE.DIE
		    || _player.mode == PLAYER_MODE.RESPAWN_MERC
		   || _player.mode == PLAYER_MODE.RESPAWN_BLASTBOARD) {
			// The lower bound is applied first, so if the two limits conflict, ground - 500 wins.
			if(camY < minCeiling + 380) {
				camY = minCeiling + 380;
			}
			if(camY > _envrionment.ground - 500) {
				camY = _envrionment.ground - 500;
			}
		} else if(_player.mode == PLAYER_MODE.END_LEVEL || _player.mode == PLAYER_MODE.END_LEVEL_LORETTA) {
			if(camY < minCeiling) {
				camY = minCeiling;
			}
			if(camY > _envrionment.ground - 500) {
				camY = _envrionment.ground - 500;
			}
		} else if(_player.mode == PLAYER_MODE.MILES_ON_MERC_FLYING_TO_NORMAL) {
			time = 0.1f;
			if(camY > _envrionment.ground - 500) {
				camY = _envrionment.ground - 500;
			}
		}

		// The camera target is re-tweened every frame, over 0.3s, or 0.1s when switching from
		// flying back to normal.
		tweener.tween(_cameraPos, time, WMTweener.dict (PROPERTY.x, camX, PROPERTY.y, camY), true, "linear", 0f, "def");
		
		if(_cameraShakeTime > 0) {
			_cameraShakeTime -= dt;
			_cameraSin += dt * 100;
			
			if(_cameraSin > Mathf.PI * 2) {
				_cameraSin -= Mathf.PI * 2;
			}
			
			// The phase advances at 100 rad/s, and the 5-unit amplitude fades linearly; halfway
			// through the shake it is 2.5.
			_cameraShake.y = Mathf.Sin(_cameraSin) * 5 * (_cameraShakeTime / _cameraShakeTimeMax);
		} else {
			_cameraShake.x = _cameraShake.y = 0;
		}

		// _cameraOffset is the same object passed to the Envrionment, so the environment can shift
		// the camera. X also carries a fixed -40.
		_camera.pos.x = _cameraPos.x + _cameraShake.x +  _cameraOffset.x - 40;
		_camera.pos.y = _cameraPos.y + _cameraShake.y + _cameraOffset.y;
		
		_camera.update(dt);
	}
	
	//################################
	//### _WORLD INPUT HANDLER
	//################################
	protected virtual void _addEventListeners() {
		RalnoTec.instance.input.inputEvent += _onEventInput;
        RalnoTec.instance.dispatcher.addEventListener(EVENT.EVENT_PLAYER_SWITCH_TO_MERC, _onSwitchToMerc);
        RalnoTec.instance.dispatcher.addEventListener(EVENT.EVENT_PLAYER_SWITCH_TO_BLASTBOARD, _onSwitchToBlastboard);
        RalnoTec.instance.dispatcher.addEventListener(EVENT.EVENT_SCREEN_SHAKE, _onScreenShake);
	}
	
	/// <summary>
	/// Removes exactly what _addEventListeners adds, so the dispatcher keeps no handlers after
	/// dispose.
	/// </summary>
	protected virtual void _removeEventListeners() {
        RalnoTec.instance.input.inputEvent -= _onEventInput;
        RalnoTec.instance.dispatcher.removeEventListener(EVENT.EVENT_PLAYER_SWITCH_TO_MERC, _onSwitchToMerc);
        RalnoTec.instance.dispatcher.removeEventListener(EVENT.EVENT_PLAYER_SWITCH_TO_BLASTBOARD, _onSwitchToBlastboard);
        RalnoTec.instance.dispatcher.removeEventListener(EVENT.EVENT_SCREEN_SHAKE, _onScreenShake);
	}
	
	private void _onSwitchToMerc(WMEvent pEvent) {
		// Switching to the player that is already active is a no-op. Otherwise both objects get
		// the mode call, so they stay in the same mode.
		if(_player == _playerMilesMerc) {
			return;
		}
		 
		switchPlayerTo(_playerMilesMerc);
		_playerMilesMerc.toMerc();
		_playerMilesBB.toMerc();
		_playerMilesMerc.renderable.visible = false;
		_playerMilesBB.renderable.visible = true;
	}
	
	private void _onSwitchToBlastboard(WMEvent pEvent) {
		if(_player == _playerMilesBB) {
			return;
		}
		
		switchPlayerTo(_playerMilesBB);
		_playerMilesMerc.toBlastboard();
		_playerMilesBB.toBlastboard();
		_playerMilesMerc.renderable.visible = false;
		_playerMilesBB.renderable.visible = true;
	}
	
	private void _onScreenShake(WMEvent pEvent) {
		// Current and maximum time are set together so the fade ratio starts at 1. A time of 0
		// produces no shake.
		_cameraShakeTime = _cameraShakeTimeMax = pEvent.data.getFloat("time");
	}
	
	private void switchPlayerTo(Player player) {
		// The new player takes over the old one's position with zero velocity, and the environment
		// is told which object is now active.
		player.pos.x = _player.pos.x;
		player.pos.y = _player.pos.y;
		player.velocity.x = player.velocity.y = 0f;
		_player = player;
		_envrionment.setPlayer(_player);
	}
	
	
	//************************
	//**** DESTROY WORLD
	//************************
	private void _destroyWorld() {
		tweener.stopAllTweens();
		// These null checks let this run safely before any allocation has happened.
		if(_worldContainer != null) {
			GameObject.Destroy(_worldContainer);
			_worldContainer = null;
			_worldTransform = null;
		}
		
		if(_elementManager != null) {
			_elementManager.dispose();
			_elementManager = null;
		}
	}
	
	//############################################
	//### _WORLD GENERATION
	//############################################
	
	private void _rebuildWorld() {
		_destroyWorld();
		
		_initState = INIT_STATE.WAIT_TRANSITION;
	}
	
	private void _continueInit(float dt) {
		// One stage runs per update call, spreading the build over several frames.
		switch (_initState) {
		//************************
		//**** WAIT FOR TRANSITION
		//************************
		case INIT_STATE.WAIT_TRANSITION:
			// Allocation waits until the screen transition reports open.
			if(RalnoTec.instance.getBool(CLOUD.BOOL_TRANSITION_OPEN)) {
				_initState = INIT_STATE.ALLOCATE;
			}
			break;
			
		//************************
		//**** ALLOCATE _GROUNDTILE
		//************************
		case INIT_STATE.ALLOCATE:			
			_elementManager = new ElementManager("World");
			
			_worldContainer = new GameObject("World Container");
			_worldTransform = _worldContainer.transform;
			
			_initState = INIT_STATE.GENERATE_WORLD;
			break;

		
			//###################
			//## GENERATE WORLD
			//###################
		case INIT_STATE.GENERATE_WORLD:
			Mission mission = MissionData.getMission(
				RalnoTec.instance.getInt(CLOUD.INT_GAME_LEVEL),
				(PLANET)RalnoTec.instance.getInt(CLOUD.INT_PLANET)
			);
			RalnoTec.instance.sound.playMusic(mission.music, 0.75f);
			_rangUnlocked = SaveData.instance.itemUnlocked(UNLOCK_ITEM.LASER_RANG);
			
			PLANET planet = (PLANET)RalnoTec.instance.getInt(CLOUD.INT_PLANET);
			// These three planets enable the boomerang regardless of save data.
			if(planet == PLANET.SPACE_SIM || planet == PLANET.CALANDRA || planet == PLANET.CALPURNIA) {
				_rangUnlocked = true;
			}

			RalnoTec.instance.setInt(CLOUD.INT_MISSION_TYPE, (int)mission.type);
			RalnoTec.instance.setInt(CLOUD.INT_MISSION_COLLECTABLES_MAX, mission.collectables);
			RalnoTec.instance.setFloat(CLOUD.FLOAT_MISSION_DISTANCE_MAX, mission.distance);
			RalnoTec.instance.setInt(CLOUD.INT_GLYPHS_MAX, mission.glyphs);
			
			_envrionment = new Envrionment(_camera, _elementManager, _worldContainer, _worldTransform, mission, _cameraOffset);
			_envrionment.buildTiles();
			
			_initState = INIT_STATE.ENTITY_INIT;
			break;
			
		case INIT_STATE.ENTITY_INIT:	
			
			_envrionment.buildEntities();
			
			float spawnY = _envrionment.ground;
			
			Debug.Log("PLAYER SPAWN Y " + spawnY);
			
			// Both players spawn at ground height at x 0, with the blastboard version hidden. The
			// Miles-on-Merc object starts active.
			_playerMilesMerc = _elementManager.addElement<PlayerMilesMerc>(new PlayerMilesMerc(ASSET.miles_on_MERC, "", 0, spawnY, 10));
			_playerMilesBB = _elementManager.addElement<PlayerMilesBB>(new PlayerMilesBB(ASSET.miles_on_BB, "", 0, spawnY, 9));
			_playerMilesBB.renderable.visible = false;
			_player = _playerMilesMerc;
			_merc = _elementManager.addElement<AnimatedElement>(new AnimatedElement(ASSET.merc_no_miles, "", 0, 0, 10));
			_merc.animate("idle");
			_merc.renderable.visible = false;
			_boomerang = _elementManager.addElement<Boomerang>(new Boomerang(ASSET.laserrang, "", 0, 0));
			
			_envrionment.setPlayer(_player);
			_envrionment.setBoomerang(_boomerang);
			_envrionment.setMerc(_merc);
			
			// The camera is preset so that the first tween starts near the player instead of at
			// the origin.
			_cameraPos.x = _player.pos.x + 400;
			_cameraPos.y = _player.pos.y - 50;
			
			_initState = INIT_STATE.FILL_CACHES;
			break;
			
		case INIT_STATE.FILL_CACHES:
			// This stage repeats each frame until buildParticleCache reports it is finished.
			if(_envrionment.buildParticleCache()) {
				_initState = INIT_STATE.EXTRA_INIT;
			}
			break;
			
		case INIT_STATE.EXTRA_INIT:	
			
			_initState = INIT_STATE.FINAL;
			break;
			
		case INIT_STATE.FINAL:
			// Reaching this stage is what signals that the build is complete; start() clears the
			// flag again.
			RalnoTec.instance.setBool(CLOUD.BOOL_LEVEL_GEN_COMPLETE, true);
			_initState = INIT_STATE.COMPLETE;
			break;
			
		case INIT_STATE.COMPLETE:
			break;
		}
	}

	protected virtual void _onEventInput(INPUT_TYPE pInput, INPUT_PHASE pPhase, WMPointer pPointer) {
		switch(_state) {
			case WORLD_STATE._STATE_GAMEPLAY:
				switch(pInput) {
					case INPUT_TYPE.INPUT_MOUSE:
						switch(pPhase) {
						case INPUT_PHASE.DOWN:
						default:
							
							break;
						}
						break;
					case INPUT_TYPE.INPUT_SPACE:
						switch(pPhase) {
							case INPUT_PHASE.DOWN:
							break;
							case INPUT_PHASE.UP:
							break;
						}
						break;
				}
				break;		
		}
	}
}
