/*
 * Blastboard form of the Miles player. It sets its own physics constants, keeps a looping hover
 * sound running while grounded, picks blastboard animations each update and chains one-shot
 * animations through _onAnimationEvent. toBlastboard runs a tweened hop off the Merc before
 * returning to MILES_BLASTBOARD mode. toMerc plays milesbb_to_merc, and when that animation
 * signals, the sprite is hidden and the switch-complete event is dispatched. Death plays as up,
 * down and landing animations, and the landing one moves the end-level state to SWITCH_TO_MERC.
 */
using UnityEngine;

public class PlayerMilesBB : Player
{
	protected float _sin;
	protected float _sinOffsetY;
	protected bool _hoverPlaying;

	public PlayerMilesBB(ASSET asset = ASSET.NONE, string id = "", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0)
		: base(asset, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
	{
		_groundParticleNum = 1;
		_groundParticleTimerMax = _groundParticleTimer = .15f;
		_groundPoofOffsetY = 40;
		_groundPoofOffsetX = -20;
		_mode = PLAYER_MODE.MILES_BLASTBOARD;
		renderable.scaleY = renderable.scaleX = 0.85f;
		_fallSpeed = 2500;
		_jumpSpeed = -4000;
		// die reuses _maxJumpSpeed as the velocity that pops a grounded player into the air.
		_maxFallSpeed = 700;
		_maxJumpSpeed = -1000;
		_sin = 0;
		_sinOffsetY = -10;
		_groundOffsetY = -110;
		_renderOffsetX = -10;
		_hoverPlaying = false;
	}

	override public void dispose()
	{
		base.dispose();

		_hoverPlaying = false;
		// no longer playing hover flight sound
		RalnoTec.instance.sound.stopClip("bb_hover");
	}

	
	override public void die()
	{
		base.die();
		
		setCurrentAnimation("milesbb_die_up");
		

		if (_onGround)
		{
			_onGround = false;
			// A grounded death lifts the player 10 units and gives it jump velocity, so the death
			// animation starts in the air.
			_pos.y -= 10;
			_velocity.y = _maxJumpSpeed;
		}
	}

	override protected void updateDie(float dt)
	{
		base.updateDie(dt);

		// While dying, the ground offset changes from the riding value of -110 to -70.
		_groundOffsetY = -70;

		switch (_endLevelState)
		{
			case END_LEVEL_STATE.FALLING:
				
				Debug.Log("DIEING! on ground? " + _onGround);

				// On the ground this picks milesbb_die_lan, whose animation event later ends the
				// board ride. In the air, milesbb_die_down is set only while velocity.y is
				// negative; otherwise the current animation stays.
				if (_onGround)
				{
					setCurrentAnimation("milesbb_die_lan");
				}
				else if (_velocity.y < 0)
				{
					setCurrentAnimation("milesbb_die_down");
				}
				break;
			case END_LEVEL_STATE.JUMPING:
				setCurrentAnimation("milesbb_mercFlyUp");
				break;
		}
	}

	override public void zipline()
	{
		base.zipline(); 
		setCurrentAnimation("milesbb_zipline_in");
		_sin = 0;
	}

	override public void ziplineEnd()
	{
		base.ziplineEnd();
		
		setCurrentAnimation("milesbb_zipline_out");
	}

	override public void update(float dt)
	{
		// This stops the hover loop once the mode has left MILES_BLASTBOARD. The flag keeps
		// stopClip from being called every frame.
		if (mode != PLAYER_MODE.MILES_BLASTBOARD)
		{
			if (_hoverPlaying)
			{
				_hoverPlaying = false;
				// no longer playing hover flight sound
				RalnoTec.instance.sound.stopClip("bb_hover");
			}
		}
			
		base.update(dt);
	}

	override protected void updateMilesBlastboard(float dt)
	{
		base.updateMilesBlastboard(dt);

		if (_jumpedThisUpdate)
		{
			// start playing jump sound
			RalnoTec.instance.sound.playClip("bb_jump", 1f, true, false);
		}

		// The hover loop runs only while grounded and not dying. The flag makes playClip and
		// stopClip each fire once per change.
		if (_onGround && _mode != PLAYER_MODE.DIE)
		{
			if (!_hoverPlaying)
			{
				_hoverPlaying = true;
				// start playing blastboard hover flight sound
				RalnoTec.instance.sound.playClip("bb_hover", 0.5f, true, true);
			}
		}
		else
		{
			if (_hoverPlaying)
			{
				_hoverPlaying = false;
				// no longer playing hover flight sound
				RalnoTec.instance.sound.stopClip("bb_hover");
			}
		}

		// These one-shot and transition animations are ended by _onAnimationEvent. Only when none
		// of them is playing does this pick idle or jump and advance _sin.
		if (_currentAnimation != "milesbb_hit" &&
		    _currentAnimation != "milesbb_throwRang" &&
		    _currentAnimation != "milesbb_to_blastboard" &&
		    _currentAnimation != "milesbb_to_merc" &&
			_currentAnimation != "milesbb_zipline_in" &&
    		_currentAnimation != "milesbb_zipline_idle" &&
    		_currentAnimation != "milesbb_zipline_out" &&
			_currentAnimation != "milesbb_trick" &&
			_currentAnimation != "milesbb_heatray" &&
			_currentAnimation != "milesbb_die_lan" &&
			_currentAnimation != "milesbb_die_up" &&
		    _currentAnimation != "milesbb_die_down")
		{
			_sin += dt * 5;
			if (_sin > Mathf.PI * 2)
			{
				_sin -= Mathf.PI * 2;
			}
			
			if (_onGround)
			{
				setCurrentAnimation("milesbb_idle");
			}
			else
			{
				// While a double jump is still available, milesbb_jump shows. After it is used,
				// milesbb_jump2 shows.
				if(_canDoubleJump)
				{
					setCurrentAnimation("milesbb_jump");
				}
				else
				{
					setCurrentAnimation("milesbb_jump2");
				}
			}
		}

	}


	override public void shootHeatray()
	{
		setCurrentAnimation("milesbb_heatray");
	}


	override public void hitTrickRamp()
	{
		base.hitTrickRamp();
		
		setCurrentAnimation("milesbb_trick");
	}

	
	override public void throwBoomerang()
	{
		base.throwBoomerang();
		
		setCurrentAnimation("milesbb_throwRang");
	}

	override public void getHit()
	{
		base.getHit();
		setCurrentAnimation("milesbb_hit");
	}

	override protected void _onAnimationEvent()
	{
		if (_currentAnimation == "milesbb_die_lan")
		{
			setEndLevelState(END_LEVEL_STATE.SWITCH_TO_MERC);
		}
		else if (_currentAnimation == "milesbb_hit" ||
		    _currentAnimation == "milesbb_heatray" ||
		    _currentAnimation == "milesbb_throwRang")
		{
			if (_onGround)
			{
				setCurrentAnimation("milesbb_idle");
			}
			else
			{
				setCurrentAnimation("milesbb_jump");
			}
		}
		if (_currentAnimation == "milesbb_trick")
		{
			setCurrentAnimation("milesbb_jump");
		}
		if (_currentAnimation == "milesbb_to_merc")
		{
			// Idle is stored straight into the field and the sprite is hidden before listeners
			// learn that the switch to the Merc has finished.
			_currentAnimation = "milesbb_idle";
			renderable.visible = false;
			RalnoTec.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.EVENT_PLAYER_SWITCH_TO_MERC_COMPLETE));
		}
		
		if (_currentAnimation == "milesbb_zipline_in")
		{
			setCurrentAnimation("milesbb_zipline_idle");
		}
		
		if (_currentAnimation == "milesbb_zipline_out")
		{
			setCurrentAnimation("milesbb_jump");
		}
	}

	override public void toBlastboard()
	{
		_mode = PLAYER_MODE.MILES_MERC_TO_BLASTBOARD;
		// Marking milesbb_to_merc keeps the per-frame idle and jump selection from overriding the
		// hop. The zero-length x tween then passes control to _frameDelay through its completion
		// callback.
		_currentAnimation = "milesbb_to_merc";
		_onGround = false;
		World.tweener.tween(pos, 0, WMTweener.dict(PROPERTY.x, 0), true, "easeOut", 0, "def").onComplete(_frameDelay);
	}

	private void _frameDelay(params object[] pParams)
	{
		_onGround = false;
		setCurrentAnimation("milesbb_to_blastboard");
		
		// The player rises 150 units and moves to x 25 over 0.75 seconds, and completion returns
		// control to blastboard mode.
		World.tweener.tween(pos, 0.75f, WMTweener.dict(PROPERTY.x, 25f, PROPERTY.y, pos.y - 150), true, "expoOut", 0, "def").onComplete(_jumpOffMercComplete);
		
		// rotationZ is zeroed first so that the tweens toward 180 and then 360 give one full turn
		// during the hop.
		renderable.rotationZ = 0;
		World.tweener.tween(renderable, 0.4f, WMTweener.dict(PROPERTY.rotationZ, 180), true, "quadIn", 0.1f, "def");
		World.tweener.tween(renderable, 0.4f, WMTweener.dict(PROPERTY.rotationZ, 360), false, "quadOut", 0, "def");
	}

	private void _jumpOffMercComplete(params object[] pParams)
	{
		renderable.rotationZ = 0;
		// A zero-length tween pins rotationZ at 0 after the spin. Vertical velocity is cleared so
		// the board starts from rest before x eases back to 0 over one second.
		World.tweener.tween(renderable, 0, WMTweener.dict(PROPERTY.rotationZ, 0), true, "", 0, "def");

		_mode = PLAYER_MODE.MILES_BLASTBOARD;
		setCurrentAnimation("milesbb_jump");
		_velocity.y = 0;
		World.tweener.tween(pos, 1, WMTweener.dict(PROPERTY.x, 0), true, "quad", 0, "def");
	}


	override public void toMerc()
	{
		Debug.Log("to merc");
		_mode = PLAYER_MODE.MILES_BLASTBOARD_TO_MERC;
		// Setting milesbb_to_merc here lets _onAnimationEvent finish the switch when that
		// animation signals.
		setCurrentAnimation("milesbb_to_merc");
		_onGround = false;
	}

	override public void startToMercAnimation()
	{
		setCurrentAnimation("milesbb_jump");
	}
}
