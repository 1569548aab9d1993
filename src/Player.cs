/*
 * Runs one player's per-frame movement, timers and effects. _update counts down the shared timers,
 * sends control to one update method chosen by _mode, then plays the landing sound, spawns ground
 * dust and clears the one-update flags. Y grows downward: jump accelerations and caps are
 * negative, fall values positive, and the resting line is _floor + _groundOffsetY. Outside code
 * moves the player between modes through setState, setJumping, setBounds, beakTweak, trickLoop,
 * hitTrickRamp, zipline and respawn. Several of these start tweens whose completion callbacks put
 * the player back into a playable mode.
 */
using UnityEngine;

/// <summary>
/// Player
/// handles updating of the player, and movement update
/// </summary>

public class Player : GameElement {

	// --------------------------
	// PUBLIC
	protected float _groundOffsetY;

	/// <summary>
	/// While true, a blastboard jump pressed on the ground is ignored; hitTrickRamp clears it.
	/// </summary>
	public bool onTrickRamp;
		
	public bool heatray;
	public bool shield;
	public bool glow;
	public float heatrayRange;
	public float shieldRange;
	public float heatrayCooldown;
	public float heatrayCooldownMax;

	public bool deathAnimationComplete;



	// ---------------------------
	// PROTECTED
	protected float _lastY;
	/// <summary>
	/// Set by throwBoomerang and cleared at the end of _update, so readers see it only for the
	/// update that follows the throw.
	/// </summary>
	protected bool _rangThrownThisUpdate;
	
	/// <summary>
	/// Vertical bounds set through setBounds. The ceiling is more negative than the floor because
	/// up is negative y.
	/// </summary>
	protected float _floor;
	protected float _ceiling;
	
	/// <summary>
	/// _fallSpeed and _jumpSpeed are accelerations, added as value * dt. The two max fields are the
	/// velocity caps that capVelocity enforces.
	/// </summary>
	protected float _fallSpeed;
	protected float _maxFallSpeed;
	
	protected float _jumpSpeed;
	protected float _maxJumpSpeed;
	
	protected float _bounceSpeed;

	protected bool _jumping;
	protected bool _onGround;

	/// <summary>
	/// Any positive value makes invurnable true. Only hitFlash counts it down, so modes that skip
	/// hitFlash keep it positive by resetting it every update.
	/// </summary>
	protected float _invulerableTimer;
	protected float _blinkTimer;
	/// <summary>
	/// Phase within the 0.2 second blink cycle that hitFlash uses.
	/// </summary>
	protected float _lastBlink;

	protected bool _canDoubleJump;
	protected float _bounceTimer;

	protected bool _landedThisUpdate;

	protected float _rotateTo;

	protected bool _jumpedThisUpdate;
	
	/// <summary>
	/// How far below the resting line the player may sit before a wall hit is dispatched;
	/// overGeyser also uses it as the height of the band for landing on a geyser's top.
	/// </summary>
	protected float _hitWallOffset;

	protected float _airTime;
	protected float _jumpTime;

	/// <summary>
	/// Last animation passed to animate, so setCurrentAnimation can skip repeats.
	/// </summary>
	protected string _currentAnimation;

	/// <summary>
	/// Counts down in _update. When it reaches zero, one active powerup is ended.
	/// </summary>
	public float powerupTime;
	public float bonusSpeedTime;

	/// <summary>
	/// State for circular set pieces: a center, a radius and a tweened angle stored under
	/// PROPERTY.x. The per-mode updates read that angle every frame.
	/// </summary>
	protected float _setpieceRotationAngleStart;
	protected float _setpieceRotationAngle;
	protected float _setpieceRotationDist;
	protected WMPoint _setpieceRotationCenter;
	protected WMData< PROPERTY > _setpieceAnimationRotation;

	/// <summary>
	/// Seconds spent airborne while moving downward; reset whenever that stops.
	/// </summary>
	protected float _fallTimer;

	protected float _groundParticleTimer;
	protected float _groundParticleTimerMax;
	protected int _groundParticleNum;
	protected float _groundPoofOffsetX;
	protected float _groundPoofOffsetY;
	
	protected float _glowParticleTimer;
	
	protected PLANET _planet;
	protected int _level;

	protected PLAYER_MODE _mode; // this is updated every update so beware of anims
	protected END_LEVEL_STATE _endLevelState;
	
	/// ---- GETSET
	public Player(ASSET asset	= 0,
	               string id	= "",
	               float x		= 0,
	               float y		= 0,
	               float z		= 0,
	               float rotX	= 0,
	               float rotY	= 0,
	               float rotZ	= 0,
	               float scale	= 1,
	               float scaleX	= 0,
	               float scaleY	= 0,
	               float scaleZ	= 0
	               ) : base( asset, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ )
	{
		// Planet and level are read once here and later used to tint the ground dust.
		_planet = (PLANET) RalnoTec.instance.getInt( CLOUD.INT_PLANET );
		_level = RalnoTec.instance.getInt( CLOUD.INT_GAME_LEVEL );

		_jumpedThisUpdate = false;
		_canDoubleJump = true;
		_setpieceRotationDist = 0;

		deathAnimationComplete = false;
		
		_rangThrownThisUpdate = false;
		
		heatray = false;
		shield = false;
		glow = false;
		
		_lastY = 0;
		
		_groundPoofOffsetY = 30f;
		_groundPoofOffsetX = 30f;
		
		heatrayCooldown = heatrayCooldownMax = 0.3f;
		
		heatrayRange = 300f;
		shieldRange = 150f;
		
		_fallTimer = 0f;
		
		bonusSpeedTime = 0f;
		
		_setpieceRotationAngleStart = 0f;
		_setpieceRotationAngle = 0f;

		// The resting line sits 90 units above _floor; _hitWallOffset allows 100 units below it
		// before a wall hit.
		_groundOffsetY = -90;
		_hitWallOffset = 100;
		
		_floor = 0;
		_ceiling = -3000;
		
		_blinkTimer = 0;
		_lastBlink = 0;
		
		_fallSpeed = 2000;
		_jumpSpeed = -4000;

		_maxFallSpeed = 400;
		_maxJumpSpeed = -500;
		// Works out to -1500, three times the normal upward cap. capVelocity allows this during
		// the bounce window.
		_bounceSpeed = _maxJumpSpeed * 3;
		
		_invulerableTimer = 0;
		
		_rotateTo = 0;
		
		_landedThisUpdate = false;
		
		_bounceTimer = 0;
		
		_groundParticleNum = 3;
		
		_airTime = 0f;
		_jumpTime = 0f;
		
		_glowParticleTimer = 0f;

		powerupTime = 0f;
		
		_groundParticleTimer = _groundParticleTimerMax = 0.25f;
		
		_setpieceRotationCenter = new WMPoint( 0f, 0f, 0f );
		_setpieceAnimationRotation = new WMData< PROPERTY >();
		_setpieceAnimationRotation.setFloat( PROPERTY.x, 0f );

		_workPoint = new WMPoint( 0f, 0f, 0f );

		onTrickRamp = false;
		_onGround = false;
		// A new player starts in flying mode with its end-level state at FALLING.
		_mode = PLAYER_MODE.MILES_ON_MERC_FLYING;

		_endLevelState = END_LEVEL_STATE.FALLING;
	}

	public float rotateTo
	{
		get { return _rotateTo; }
		set { _rotateTo = value; }
	}
	
	public PLAYER_MODE mode
	{
		get { return _mode; }
	}
	
	public END_LEVEL_STATE endLevelState
	{
		get { return _endLevelState; }
	}
	
	public bool onGround
	{
		get { return _onGround; }
	}

	public float groundOffsetY {
		get { return _groundOffsetY; }
	}
	
	public bool invurnable
	{
		get { return (_invulerableTimer > 0f); }
	}
	
	public bool rangThrownThisUpdate
	{
		get { return _rangThrownThisUpdate; }
	}

	/// <summary>
	/// DIE and END_LEVEL both dispatch game over, with win set to false and true. The Loretta
	/// ending only switches to straight flight. Every call resets the model's rotation, but methods
	/// that write _mode directly skip that reset.
	/// </summary>
	public virtual void setState( PLAYER_MODE pState )
	{
		switch ( pState )
		{
			case PLAYER_MODE.DIE:
				_endLevelState = END_LEVEL_STATE.FALLING;
				RalnoTec.instance.dispatcher.dispatchEvent( WMEvent.EventWithKeysAndObjects( EVENT.EVENT_GAME_OVER, "win", false ) );
				break;

			case PLAYER_MODE.END_LEVEL:
				_endLevelState = END_LEVEL_STATE.FALLING;
				RalnoTec.instance.dispatcher.dispatchEvent( WMEvent.EventWithKeysAndObjects( EVENT.EVENT_GAME_OVER, "win", true ) );
				break;

			case PLAYER_MODE.END_LEVEL_LORETTA:
				_endLevelState = END_LEVEL_STATE.FLYING_STRAIGHT;
				break;
		}
		_mode = pState;
		
		renderable.rotationZ = renderable.rotationY = renderable.rotationX = 0;
	}
	
	public virtual void setEndLevelState( END_LEVEL_STATE pState )
	{
		switch ( pState )
		{
			case END_LEVEL_STATE.CELEBRATE:
				_celebrateParticles( 0f, pos.x + _groundPoofOffsetX, pos.y + _groundPoofOffsetY );
				float maxPoofX = 200;
				for ( int i = 1; i <= 10; i++ )
				{
					_celebrateParticles( i * 0.15f, RalnoTec.instance.random.getRandomFloat( -maxPoofX, maxPoofX ), RalnoTec.instance.random.getRandomFloat( -maxPoofX, maxPoofX ) );
				}

				if ( _mode == PLAYER_MODE.END_LEVEL_LORETTA )
				{
					RalnoTec.instance.dispatcher.dispatchEvent( WMEvent.EventWithKeysAndObjects( EVENT.EVENT_GAME_OVER, "win", true ) );
					RalnoTec.instance.sound.playVO( "vo_thurio_loretta_saved", 1 );
					RalnoTec.instance.sound.playVO( "vo_thurio_loretta_savedb", 1 );
					setEndLevelState( END_LEVEL_STATE.JUMPING );
					return;
				}
				break;

			case END_LEVEL_STATE.JUMPING:
				// Moves the player 650 units right and 1000 units up over 2.2 seconds. On
				// completion a dying player raises deathAnimationComplete; otherwise the game-win
				// flag is stored.
				World.tweener.tween( pos, 2.2f, WMTweener.dict( PROPERTY.x, pos.x + 650f, PROPERTY.y, pos.y - 1000f ), true, "quadIn", 0f, "def" ).onComplete( delegate(object[] args) {
					if ( _mode == PLAYER_MODE.DIE )
					{
						deathAnimationComplete = true;
					}
					else
					{
						RalnoTec.instance.setBool( CLOUD.BOOL_GAME_WIN, true );
					}
				} );
				break;
		}
		_endLevelState = pState;
	}

	void _celebrateParticles( float delay, float x, float y )
	{
		// The delay runs on the tweener's timer, so later bursts appear while the game keeps
		// updating.
		World.tweener.timer( delay ).onComplete( delegate(object[] args) {
			ConstantsApp.spawnSimpleParticle( x, y, 5, SIMPLE_PARTICLE_TYPE.SPARKLE, 25, 0f, 1f, 1f, 1f, 2f, 2f, this );
		} );
	}
	
	public virtual void getHit()
	{
		// Three seconds of invulnerability and blinking.
		_invulerableTimer = _blinkTimer = 3f;
	}
	
	public virtual void throwBoomerang()
	{
		_rangThrownThisUpdate = true;
	}
	
	public virtual void setJumping( bool jumping )
	{
		// Records only the press edge, false to true. Holding the button does not set the flag
		// again.
		if ( !_jumping && jumping )
		{
			_jumpedThisUpdate = true;
		}
		
		_jumping = jumping;

	}
	
	public virtual void setBounds( float floor, float ceiling )
	{
		_floor = floor;
		_ceiling = ceiling;
	}
	
	public virtual void die()
	{
		setState( PLAYER_MODE.DIE );
	}

	override public void dispose ()
	{
		base.dispose ();

		_setpieceRotationCenter.dispose();
		_setpieceRotationCenter = null;
	}

	public virtual void shootHeatray()
	{
	}
	
	public virtual void shieldStart()
	{
		shield = true;
	}
	
	public virtual void shieldEnd()
	{
		shield = false;
	}
	
	public virtual void glowStart()
	{
		glow = true;
	}
	
	public virtual void glowEnd()
	{
		glow = false;
	}
	
	// --------------------------------------------------------
	//  UPDATE
	// --------------------------------------------------------
	
	override protected void _update( float dt )
	{
		// An invisible player skips everything, including the clearing of the one-update flags
		// below.
		if ( !renderable.visible ) return;

		if ( bonusSpeedTime > 0 )
		{
			bonusSpeedTime -= dt;
		}

		if ( heatrayCooldown > 0f )
		{
			heatrayCooldown -= dt;
		}

		if ( glow )
		{
			_glowParticleTimer -= dt;
			if ( _glowParticleTimer <= 0f )
			{
				_glowParticleTimer = 0.1f;
				ConstantsApp.spawnSimpleParticle( pos.x, pos.y, pos.z + 1f, SIMPLE_PARTICLE_TYPE.POWERUP_GLOW_GLOW, 1 );
			}
		}

		// Once the time drops below zero the block is skipped. Example: 0.05 with dt 0.1 gives
		// -0.05, which ends a powerup once and then stays idle until the time is set again.
		if ( powerupTime >= 0 )
		{
			powerupTime -= dt;
			
			if ( powerupTime <= 0 ) {
				// Only the first active powerup in this order is ended: boost, heatray, shield,
				// glow.
				if ( mode == PLAYER_MODE.MILES_ON_MERC_BOOST )
				{
					RalnoTec.instance.dispatcher.dispatchEvent( WMEvent.EventWithKeysAndObjects( EVENT.EVENT_POWERUP_BOOST_END ) );
				}
				else if ( heatray )
				{
					heatray = false;
					RalnoTec.instance.dispatcher.dispatchEvent( WMEvent.EventWithKeysAndObjects( EVENT.EVENT_POWERUP_HEATRAY_END ) );
				}
				else if ( shield )
				{
					shield = false;
					shieldEnd();
					RalnoTec.instance.dispatcher.dispatchEvent(  WMEvent.EventWithKeysAndObjects( EVENT.EVENT_POWERUP_SHIELD_END ) );
				}
				else if ( glow )
				{
					glow = false;
					glowEnd();
					RalnoTec.instance.dispatcher.dispatchEvent(  WMEvent.EventWithKeysAndObjects( EVENT.EVENT_POWERUP_GLOW_END ) );
				}
			}
		}


		if ( !_onGround && _velocity.y > 0 )
		{
			_fallTimer += dt;
		}
		else
		{
			_fallTimer = 0;
		}

		if ( _bounceTimer > 0 )
		{
			_bounceTimer -= dt;
		}
		
		// Modes not listed here get no movement update.
		switch ( _mode )
		{
			case PLAYER_MODE.MILES_ON_MERC_NORMAL:
				updateMilesMercNormal( dt );
				break;

			case PLAYER_MODE.MILES_ON_MERC_FLYING:
				updateMilesMercFlying( dt );
				break;

			case PLAYER_MODE.MILES_ON_MERC_BOOST:
				updateMilesMercBoost( dt );
				break;

			case PLAYER_MODE.MILES_BLASTBOARD:
				updateMilesBlastboard( dt );
				break;

			case PLAYER_MODE.MILES_BLASTBOARD_LOOP:
				updateMilesBlastboardLoop( dt );
				break;

			case PLAYER_MODE.MILES_ON_MERC_BEAK_TWEAK:
				updateMilesBeakTweak( dt );
				break;

			case PLAYER_MODE.MILES_ON_MERC_FLYING_TO_NORMAL:
			case PLAYER_MODE.MILES_MERC_TO_BLASTBOARD:
			case PLAYER_MODE.MILES_BLASTBOARD_TO_MERC:
			case PLAYER_MODE.MILES_BLASTBOARD_ZIPLINE:
			case PLAYER_MODE.POWERUP_TRANSITION:
			case PLAYER_MODE.TRICK_RAMP:
			case PLAYER_MODE.RESPAWN_MERC:
			case PLAYER_MODE.RESPAWN_BLASTBOARD:
				updateMilesTransition( dt );
				break;

			case PLAYER_MODE.END_LEVEL:
				updateEndLevel( dt );
				break;

			case PLAYER_MODE.END_LEVEL_LORETTA:
				updateEndLevelLoretta( dt );
				break;

			case PLAYER_MODE.DIE:
				updateDie( dt );
				break;
		}

		if ( _jumping )
		{
			_jumpTime += dt;
		}
		else
		{
			_jumpTime = 0;
		}

		if ( !_onGround )
		{
			_airTime += dt;
		}
		else
		{
			_airTime = 0;
		}

		// Dust is white by default. On CALANDRA it is tinted, and level 4 gets a darker red.
		float rBase = 1;
		float gBase = 1;
		float bBase = 1;
		if ( _planet == PLANET.CALANDRA ) {
			if ( _level == 4 ) {
				rBase = 0.4f;
				gBase = 0.17f;
				bBase = 0.16f;
			} else {
				rBase = 1f;
				gBase = 0.84f;
				bBase = 0.54f;
			}
		}

		if ( _landedThisUpdate )
		{
			if ( _mode == PLAYER_MODE.MILES_BLASTBOARD )
			{
				RalnoTec.instance.sound.playClip( "thurio_land_bb", 0.5f );
			}
			else if ( _mode == PLAYER_MODE.MILES_ON_MERC_NORMAL )
			{
				RalnoTec.instance.sound.playClip( "thurio_land_merc", 0.5f );
			}

			// With offsets -90 and 30 the dust appears at pos.y + 60. At rest that is 30 units
			// above _floor.
			ConstantsApp.spawnSimpleParticle( pos.x + _groundPoofOffsetX, pos.y - _groundOffsetY - _groundPoofOffsetY, 5f, SIMPLE_PARTICLE_TYPE.GROUND_POOF, 8, 0f, rBase, gBase, bBase );
			// Restarts the timer so the steady dust does not fire right after the landing burst.
			_groundParticleTimer = _groundParticleTimerMax;
		}
		
		// While grounded, three dust particles spawn every 0.25 seconds. The DIE mode is left out.
		if ( _onGround && _groundParticleNum > 0 && _mode != PLAYER_MODE.DIE )
		{
			_groundParticleTimer -= dt;
			
			if ( _groundParticleTimer <= 0 )
			{
				_groundParticleTimer = _groundParticleTimerMax;
				ConstantsApp.spawnSimpleParticle( pos.x + _groundPoofOffsetX, pos.y - _groundOffsetY - _groundPoofOffsetY, 5f, SIMPLE_PARTICLE_TYPE.GROUND_POOF, _groundParticleNum, 0f, rBase, gBase, bBase );
			}
		}
		
		_jumpedThisUpdate = false;
		_landedThisUpdate = false;
		_rangThrownThisUpdate = false;
		
		// setFakeVelocity uses this value on the next update.
		_lastY = pos.y;
	}

	public virtual void hitRiver()
	{
		// Throws the player upward at the jump cap, then reports a hit.
		_velocity.y = _maxJumpSpeed;
		RalnoTec.instance.dispatcher.dispatchEvent( WMEvent.EventWithKeysAndObjects( EVENT.EVENT_PLAYER_HIT ) );
	}

	public virtual void zipline()
	{
		// _mode is written directly, so no rotation reset or event happens. updateMilesTransition
		// drives this mode.
		_mode = PLAYER_MODE.MILES_BLASTBOARD_ZIPLINE;
	}
	
	public virtual void ziplineEnd()
	{
		_mode = PLAYER_MODE.MILES_BLASTBOARD;
		_invulerableTimer = 2;
	}
	
	/// <summary>
	/// Orbits the player around centerPoint at radius 100. The start angle comes from the player's
	/// current offset and is shifted to be zero or negative. The one-second tween then lowers it to
	/// -810. Example: a start of 90 becomes -270 and sweeps 540 degrees.
	/// </summary>
	public virtual void beakTweak( WMPoint centerPoint )
	{
		_mode = PLAYER_MODE.MILES_ON_MERC_BEAK_TWEAK;
		
		_setpieceRotationCenter.toPoint( centerPoint );
		_setpieceRotationDist = 100;
		
		_workPoint.toPoint( pos );
		_workPoint.subtractPoint( _setpieceRotationCenter );
		
		_setpieceRotationAngleStart = _setpieceRotationAngle = _workPoint.angle;
		
		if ( _setpieceRotationAngleStart > 0 )
		{
			_setpieceRotationAngleStart -= 360;
		}
		
		_setpieceAnimationRotation.setFloat( PROPERTY.x, _setpieceRotationAngleStart );
		World.tweener.tween( _setpieceAnimationRotation, 1, WMTweener.dict( PROPERTY.x, -810f ), true, "quadIn", 0f, "def" ).onComplete( beakTweakComplete );

		bonusSpeedTime = 0;
	}
	
	/// <summary>
	/// Ends the beak tweak. It returns to normal merc mode, eases the rotation back to zero, and
	/// launches the player upward at the jump cap. It also grants two seconds each of bonus speed
	/// and invulnerability.
	/// </summary>
	protected virtual void beakTweakComplete( params object[] pParams )
	{
		setState( PLAYER_MODE.MILES_ON_MERC_NORMAL );
		RalnoTec.instance.dispatcher.dispatchEvent( WMEvent.EventWithKeysAndObjects( EVENT.EVENT_BEAK_TWEAK_END ) );
		World.tweener.tween( renderable, 0.5f, WMTweener.dict( PROPERTY.rotationZ, 0 ), true, "bumpOut", 0f, "def" );

		_velocity.y = _maxJumpSpeed;
		bonusSpeedTime = 2;

		_invulerableTimer = 2;
	}
	
	public virtual void overGeyser( float geyserY, float geyserHitHeight, float geyserHeight, bool collideWithTop = false )
	{
		// The top lies geyserHeight above geyserY because up is negative.
		float geyserTopY = geyserY - geyserHeight;
		
		// A falling player within _hitWallOffset below the top rests on it. Example: with the top
		// at -300, a player at -250 snaps to -300.
		if ( collideWithTop && _velocity.y >= 0 && pos.y >= geyserTopY && pos.y < geyserTopY + _hitWallOffset )
		{
			pos.y = geyserTopY;
			_velocity.y = 0;
		}
		else
		{
			// Otherwise the vertical distance to geyserY decides the effect. Within
			// geyserHitHeight the player is hit; within geyserHeight it is pushed up at the jump
			// cap.
			float distance = Mathf.Abs( pos.y - geyserY );
			
			if ( distance < geyserHitHeight )
			{
				RalnoTec.instance.dispatcher.dispatchEvent( WMEvent.EventWithKeysAndObjects( EVENT.EVENT_PLAYER_HIT ) );
			}
			
			if ( distance < geyserHeight )
			{
				_velocity.y = _maxJumpSpeed;
			}
		}
	}
	
	public virtual void bounce()
	{
		// Opens a 0.5 second window in which capVelocity allows upward speed to reach five times
		// the normal cap.
		_velocity.y = _bounceSpeed;
		_bounceTimer = 0.5f;
	}
	
	/// ---------------------------------------------
	/// UPDATE STATES
	/// ---------------------------------------------
	
	protected virtual void updateMilesBeakTweak( float dt )
	{
		renderable.alpha = 1;
		_invulerableTimer = 0.001f;
		_velocity.x = _velocity.y = 0;
		
		_workPoint.toPoint( pos );
		_workPoint.subtractPoint( _setpieceRotationCenter );
		_workPoint.normalizeTo( _setpieceRotationDist );
		
		_setpieceRotationAngle = _setpieceAnimationRotation.getFloat( PROPERTY.x );
		_workPoint.rotateTo( _setpieceRotationAngle );
		renderable.rotationZ = _workPoint.angle + 180 + 10;

		pos.toPoint( _setpieceRotationCenter );
		pos.addPoint( _workPoint );
	}
	
	/// <summary>
	/// Same orbit as the beak tweak, but the model is turned to face along the loop. The radius
	/// shrinks by 50 units per second, so a one-second loop ends 50 units tighter.
	/// </summary>
	protected virtual void updateMilesBlastboardLoop( float dt )
	{
		renderable.alpha = 1;
		_invulerableTimer = 0.001f;
		_velocity.x = _velocity.y = 0;
		
		_workPoint.toPoint( pos );
		_workPoint.subtractPoint( _setpieceRotationCenter );
		_workPoint.normalizeTo( _setpieceRotationDist );
		
		_setpieceRotationAngle = _setpieceAnimationRotation.getFloat( PROPERTY.x );
		_workPoint.rotateTo( _setpieceRotationAngle );
		renderable.rotationZ = _workPoint.angle - 90;

		pos.toPoint( _setpieceRotationCenter );
		pos.addPoint( _workPoint );

		_setpieceRotationDist -= dt * 50;
	}

	/// <summary>
	/// Centers the orbit on the loop and uses the loop's radius. A linear one-second tween runs the
	/// angle from 110 to -250, one full turn, then trickLoopComplete runs.
	/// </summary>
	public virtual void trickLoop( Loop loop )
	{
		_mode = PLAYER_MODE.MILES_BLASTBOARD_LOOP;
		
		_setpieceRotationDist = loop.radius;
		_setpieceRotationCenter.to( loop.pos.x + loop.centerX, loop.pos.y + loop.centerY, 0 );
		
		_workPoint.toPoint( pos );
		_workPoint.subtract( loop.pos.x + loop.centerX, loop.pos.y + loop.centerY, 0 );

		_setpieceRotationAngleStart = 110;
		
		_setpieceAnimationRotation.setFloat( PROPERTY.x, _setpieceRotationAngleStart );
		World.tweener.tween( _setpieceAnimationRotation, 1f, WMTweener.dict( PROPERTY.x, _setpieceRotationAngleStart - 360f ), true, "linear", 0f, "def" ).onComplete( trickLoopComplete );

		bonusSpeedTime = 0;
	}
	
	/// <summary>
	/// Same exit as beakTweakComplete, but it returns to blastboard mode and dispatches the
	/// loop-end event.
	/// </summary>
	protected virtual void trickLoopComplete( params object[] pParams )
	{
		setState( PLAYER_MODE.MILES_BLASTBOARD );
		RalnoTec.instance.dispatcher.dispatchEvent( WMEvent.EventWithKeysAndObjects( EVENT.EVENT_LOOP_END ) );
		World.tweener.tween( renderable, 0.5f, WMTweener.dict( PROPERTY.rotationZ, 0 ), true, "bumpOut", 0f, "def" );

		_velocity.y = _maxJumpSpeed;
		bonusSpeedTime = 2;

		_invulerableTimer = 2;
	}
	
	/// <summary>
	/// Position in these modes is moved from outside, by tweens or other code. Velocity is derived
	/// from the change in position so later velocity-based logic still sees motion.
	/// </summary>
	protected virtual void updateMilesTransition( float dt )
	{
		renderable.alpha = 1;
		
		_invulerableTimer = 0.001f;
		_onGround = false;
		_landedThisUpdate = false;
		_jumpedThisUpdate = false;
		
		setFakeVelocity();
	}
	
	/// <summary>
	/// Boost uses three quarters of the normal accelerations and caps. Example: the caps become 300
	/// down and -375 up, and capVelocity is not used here.
	/// </summary>
	protected virtual void updateMilesMercBoost( float dt )
	{
		renderable.alpha = 1;
		_invulerableTimer = 3;
		
		_onGround = false;
		_landedThisUpdate = false;
		
		if ( _jumping )
		{
			_velocity.y += _jumpSpeed * dt * 0.75f;
		}
		else
		{
			_velocity.y += _fallSpeed * dt * 0.75f;
		}
		
		if ( _velocity.y > _maxFallSpeed * 0.75 )
		{
			_velocity.y = _maxFallSpeed * 0.75f;
		}
		else if ( _velocity.y < _maxJumpSpeed * 0.75 )
		{
			_velocity.y = _maxJumpSpeed * 0.75f;
		}
		
		updatePositionFromVelocity( dt );
		
		if ( !invurnable && _pos.y - _groundOffsetY - _floor > _hitWallOffset )
		{
			RalnoTec.instance.dispatcher.dispatchEvent( WMEvent.EventWithKeysAndObjects( EVENT.EVENT_PLAYER_HIT ) );
		}
		
		// Boost keeps y between -1000 and -400, whatever the floor or ceiling.
		if ( _pos.y < -1000 )
		{
			_pos.y = -1000;
			_velocity.y = 0;
		}
		else if ( _velocity.y >= 0 && _pos.y >= -400 )
		{
			_pos.y = -400;
			_velocity.y = 0;
		}
	}
	
	// --------------------------------------------------------
	
	protected virtual void updateEndLevel( float dt )
	{
		renderable.alpha = 1;
		
		_invulerableTimer = 0.01f;
		_velocity.y += _fallSpeed * dt;
		
		capVelocity();
		updatePositionFromVelocity( dt );
		
		if ( _velocity.y >= 0 && _pos.y >= _floor + _groundOffsetY )
		{
			if ( _endLevelState == END_LEVEL_STATE.FALLING )
			{
				_endLevelState = END_LEVEL_STATE.CELEBRATE;
			}
			
			_pos.y = _floor + _groundOffsetY;
			_velocity.y = 0;
			
			if ( !_onGround )
			{
				_landedThisUpdate = true;
			}
			
			_onGround = true;
		}
		
		// During the jump tween the player is kept off the ground so ground dust stops.
		if ( _endLevelState == END_LEVEL_STATE.JUMPING )
		{
			_onGround = false;
		}
		
	}
	
	/// <summary>
	/// In the Loretta ending the player holds its height while flying straight and never counts as
	/// grounded.
	/// </summary>
	protected virtual void updateEndLevelLoretta( float dt )
	{
		renderable.alpha = 1;
		
		_invulerableTimer = 0.01f;
		
		if ( _endLevelState == END_LEVEL_STATE.FLYING_STRAIGHT )
		{
			_velocity.y = 0;
		}
		
		_onGround = false;
	}

	/// <summary>
	/// While FALLING the player drops to the resting line; in any other state it is frozen. Once y
	/// reaches 0 or below it, the exit jump starts a single time.
	/// </summary>
	protected virtual void updateDie( float dt )
	{
		if ( endLevelState == END_LEVEL_STATE.FALLING )
		{
			_velocity.y += _fallSpeed * dt;
			
			capVelocity();
			updatePositionFromVelocity( dt );
			
			if ( _velocity.y >= 0 && _pos.y >= _floor + _groundOffsetY )
			{
				_pos.y = _floor + _groundOffsetY;
				_velocity.y = 0;
				
				if ( !_onGround )
				{
					_landedThisUpdate = true;
				}
				
				_onGround = true;
			}
		}
		else
		{
			_velocity.to( 0, 0, 0 );
		}
		
		if ( pos.y >= 0 && _endLevelState != END_LEVEL_STATE.JUMPING )
		{
			setEndLevelState( END_LEVEL_STATE.JUMPING );
		}
		
		// Cleared so a death landing plays no sound and spawns no landing dust.
		_landedThisUpdate = false;
	}

	/// <summary>
	/// Holding jump accelerates upward, and releasing it lets gravity act. Inside the ceiling band
	/// upward velocity is zeroed. Example: with ceiling -3000 the limit is -2977.5.
	/// </summary>
	protected virtual void updateMilesMercNormal( float dt )
	{
		hitFlash( dt );
		
		if ( _jumping )
		{
			_onGround = false;
			_velocity.y += _jumpSpeed * dt;
		}
		else
		{
			_velocity.y += _fallSpeed * dt;
		}

		if ( _pos.y < _ceiling - _groundOffsetY * 0.25f )
		{
			_velocity.y = Mathf.Max( _velocity.y, 0f );
		}

		capVelocity();
		updatePositionFromVelocity( dt );
		
		// A grounded player stays snapped to the resting line if it is within 30 units, which
		// follows small floor changes. A larger gap, such as a floor drop, makes the player
		// airborne.
		if ( _onGround )
		{
			if ( Mathf.Abs( pos.y - ( _floor + _groundOffsetY ) ) < 30 )
			{
				pos.y = _floor + _groundOffsetY;
			}
			else
			{
				_onGround = false;
			}
		}
		
		// Cleared before the landing check so only a fresh landing in this update sets it.
		_landedThisUpdate = false;
		
		if ( _pos.y < _ceiling - _groundOffsetY * 0.25f )
		{
			_pos.y = _ceiling - _groundOffsetY * 0.25f;
		}
		else if ( _velocity.y >= 0 && _pos.y >= _floor + _groundOffsetY )
		{
			_pos.y = _floor + _groundOffsetY;
			_velocity.y = 0;
			
			if ( !_onGround )
			{
				_landedThisUpdate = true;
			}
			
			_onGround = true;
		}
	}
	
	/// <summary>
	/// A jump is a single impulse to the jump cap on the press edge, not a held thrust. In the air,
	/// one double jump is allowed, and landing restores it.
	/// </summary>
	protected virtual void updateMilesBlastboard( float dt )
	{
		hitFlash( dt );
		
		if ( _jumpedThisUpdate )
		{
			if ( _onGround )
			{
				if ( onTrickRamp )
				{
				}
				else
				{
					_velocity.y = _maxJumpSpeed;
					_onGround = false;
				}
			}
			else if ( !_onGround && _canDoubleJump )
			{
				_velocity.y = _maxJumpSpeed;
				_canDoubleJump = false;
			}
		}
		
		_velocity.y += _fallSpeed * dt;
		
		if ( _pos.y < _ceiling - _groundOffsetY * 0.25f )
		{
			_velocity.y = Mathf.Max( _velocity.y, 0f );
		}
		
		capVelocity();
		updatePositionFromVelocity( dt );
		
		if ( _onGround )
		{
			if ( Mathf.Abs( pos.y - ( _floor + _groundOffsetY ) ) < 30 )
			{
				pos.y = _floor + _groundOffsetY;
			}
			else
			{
				_onGround = false;
			}
		}
		
		_landedThisUpdate = false;
		
		// Dispatches a hit when the floor rises more than 100 units above the player. Example:
		// floor -200 gives a resting line of -290, and a player at -90 gives 200 > 100.
		if ( !invurnable && _pos.y - _groundOffsetY - _floor > _hitWallOffset )
		{
			RalnoTec.instance.dispatcher.dispatchEvent( WMEvent.EventWithKeysAndObjects( EVENT.EVENT_PLAYER_HIT ) );
		}
		
		if ( _pos.y < _ceiling - _groundOffsetY * 0.25f )
		{
			_pos.y = _ceiling - _groundOffsetY * 0.25f;
		}
		else if ( _velocity.y >= 0 && _pos.y >= _floor + _groundOffsetY )
		{
			_pos.y = _floor + _groundOffsetY;
			_velocity.y = 0;
			
			if ( !_onGround )
			{
				_landedThisUpdate = true;
			}
			
			_onGround = true;
			_canDoubleJump = true;
		}
	}
	
	/// <summary>
	/// Flying never counts as grounded. Reaching either limit clamps the player and zeroes its
	/// vertical velocity.
	/// </summary>
	protected virtual void updateMilesMercFlying( float dt )
	{
		_landedThisUpdate = false;
		_onGround = false;
		
		if ( _jumping )
		{
			_velocity.y += _jumpSpeed * dt;
		}
		else
		{
			_velocity.y += _fallSpeed * dt;
		}
		
		capVelocity();
		updatePositionFromVelocity( dt );
		
		if ( _pos.y < _ceiling - _groundOffsetY * 0.25f )
		{
			_pos.y = _ceiling - _groundOffsetY * 0.25f;
			_velocity.y = 0;
		}
		else if ( _velocity.y >= 0 && _pos.y >= _floor + _groundOffsetY )
		{
			_pos.y = _floor + _groundOffsetY;
			_velocity.y = 0;
		}
	}

	/// <summary>
	/// The first call picks the respawn mode that matches the board, then parks the player at y
	/// 5000. The return is false while pFloor is 0. A nonzero floor places the player 250 units
	/// above it, with 2.5 seconds of blinking, back in its playable mode, and returns true.
	/// </summary>
	public virtual bool respawn( float pFloor )
	{
		if ( _mode != PLAYER_MODE.RESPAWN_MERC && _mode != PLAYER_MODE.RESPAWN_BLASTBOARD )
		{
			if ( _mode == PLAYER_MODE.MILES_BLASTBOARD )
			{
				_mode = PLAYER_MODE.RESPAWN_BLASTBOARD;
			}
			else
			{
				_mode = PLAYER_MODE.RESPAWN_MERC;
			}
		}
		
		_invulerableTimer = 3;
		pos.y = 5000f;
		
		if ( pFloor != 0 )
		{
			_invulerableTimer = _blinkTimer = 2.5f;
			pos.y = pFloor - 250;
			velocity.y = 0;
			
			Debug.Log( "## RESPAWNED ## - PlayerY:" + pos.y );
			
			renderable.alpha = 1;
			
			if ( _mode == PLAYER_MODE.RESPAWN_BLASTBOARD )
			{
				_mode = PLAYER_MODE.MILES_BLASTBOARD;
			}
			else
			{
				_mode = PLAYER_MODE.MILES_ON_MERC_NORMAL;
			}

			return true;
		}

		return false;
	}
	
	// --------------------------------------------------------
	
	protected void setFakeVelocity()
	{
		_velocity.y = ( pos.y - _lastY ) * 20;
		capVelocity();
	}
	
	/// <summary>
	/// Downward speed is capped at 400. Upward speed is capped at -500, or at -2500 while the
	/// bounce window is open.
	/// </summary>
	protected void capVelocity()
	{
		if ( _velocity.y > _maxFallSpeed )
		{
			_velocity.y = _maxFallSpeed;
		}
		else if ( _velocity.y < _maxJumpSpeed && _bounceTimer <= 0 )
		{
			_velocity.y = _maxJumpSpeed;
		}
		else if ( _velocity.y < _maxJumpSpeed * 5 && _bounceTimer > 0 )
		{
			_velocity.y = _maxJumpSpeed * 5f;
		}
	}
	
	/// <summary>
	/// Counts down invulnerability and runs the blink. The model is hidden for the first 0.1
	/// seconds of each 0.2 second cycle and is always left visible when blinking ends.
	/// </summary>
	protected void hitFlash( float dt )
	{
		if ( _invulerableTimer > 0 )
		{
			_invulerableTimer -= dt;
		}
		
		if ( _blinkTimer > 0 )
		{
			_blinkTimer -= dt; 
			
			_lastBlink += dt;
			
			if ( _lastBlink > 0.1 )
			{
				renderable.alpha = 1;
			}
			else
			{
				renderable.alpha = 0;
			}

			if ( _lastBlink > 0.2 )
			{
				_lastBlink -= 0.2f;
			}
			
			if ( _blinkTimer <= 0 )
			{
				renderable.alpha = 1;
			}
		}
	}

	public virtual void hitTrickRamp()
	{
		RalnoTec.instance.dispatcher.dispatchEvent( WMEvent.EventWithKeysAndObjects( EVENT.EVENT_TRICK_RAMP_START ) );
		RalnoTec.instance.sound.playClip( "bb_jump", 1 );
		// Random.value * 4 + 1 lies from 1 to 5, and rounding picks one of five voice clips. Clips
		// 1 and 5 are half as likely as the others.
		RalnoTec.instance.sound.playVO( "vo_gamplay_awesome_"+((int)Mathf.Round( (Random.value*4) + 1)), 1 );

		// Lifts the player 400 units with tweens; the 0.25 second tween's completion ends the
		// trick. The model spins to 180 after a 0.2 second delay, then on to 360.
		onTrickRamp = false;
		_onGround = false;
		
		_mode = PLAYER_MODE.TRICK_RAMP;
		World.tweener.tween( _pos, 0.5f, WMTweener.dict( PROPERTY.y, _pos.y - 400 ), true, "quad", 0f, "def" );
		World.tweener.tween( _pos, 0.25f, WMTweener.dict( PROPERTY.y, _pos.y - 400 ), false, "quad", 0f, "def" ).onComplete( trickRampComplete );
		World.tweener.tween( renderable, 0.4f, WMTweener.dict( PROPERTY.rotationZ, 180 ), true, "quadIn", 0.2f, "def" );
		World.tweener.tween( renderable, 0.4f, WMTweener.dict( PROPERTY.rotationZ, 360 ), false, "quadOut", 0f, "def" );
		
		bonusSpeedTime = 0;
	}
	
	/// <summary>
	/// Returns to blastboard mode without setState. The rotation is zeroed both directly and with a
	/// zero-length tween, and two seconds of invulnerability follow.
	/// </summary>
	protected virtual void trickRampComplete( params object[] pParams )
	{
		_mode = PLAYER_MODE.MILES_BLASTBOARD;
		renderable.rotationZ = 0;
		World.tweener.tween( renderable, 0, WMTweener.dict( PROPERTY.rotationZ, 0 ), true, string.Empty, 0f, "def" );
		RalnoTec.instance.dispatcher.dispatchEvent( WMEvent.EventWithKeysAndObjects( EVENT.EVENT_TRICK_RAMP_END ) );
		
		_invulerableTimer = 2;
	}

	/// <summary>
	/// Calls animate only when the name changes, so repeated calls do not restart the animation.
	/// </summary>
	protected void setCurrentAnimation( string anim )
	{
		if ( _currentAnimation == anim )
		{
			return;
		}
		
		_currentAnimation = anim;
		
		animate( anim );
	}
	
		/// <summary>
		/// Returns false in this class; it is virtual, so a subclass may answer differently.
		/// </summary>
		public virtual bool isBoosting()
		{
			return false;
		}
		
		public virtual void toBlastboard()
		{
			
		}
		
		public virtual void toMerc()
		{
			
		}
		
		public virtual void startToMercAnimation()
		{
			
		}
}
