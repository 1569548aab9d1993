/*
 * Merc form of the Miles player. It layers particle spawning, looping engine sounds and a shield
 * sprite over the base player, and maps each mode and end-level state to a merc animation. Boost
 * particles and the air and boost sound loops depend on isBoosting, which reads the current
 * animation name, so animation choices in the update methods also switch those effects on and off.
 * The checks in update run before the base update, and one-shot animations move on through
 * _onAnimationEvent.
 */
using UnityEngine;

public class PlayerMilesMerc : Player
{
	protected float boostParticleTimer;
	protected float boostParticleTimerMax;
	protected float boostRingTimer;
	protected float boostRingTimerMax;
	protected float boostJetstreamTimer;
	protected float boostJetstreamTimerMax;
	protected bool jumpIdlePlaying;
	protected bool boostIdlePlaying;

	protected Element _shield;

	public PlayerMilesMerc(ASSET asset = ASSET.NONE, string id = "", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0)
		: base(asset,id,x,y,z,rotX,rotY,rotZ,scale,scaleX,scaleY,scaleZ)
	{
		renderable.scaleY = renderable.scaleX = 0.85f;
		setCurrentAnimation("merc_boost_idle");

		// These are spawn intervals: 0.05 seconds gives 20 boost particles a second, 0.25 gives 4
		// rings and 0.2 gives 5 jetstreams. Each timer counts down and is refilled from its max.
		boostParticleTimerMax = boostParticleTimer = 0.05f;
		boostRingTimerMax = boostRingTimer = 0.25f;
		boostJetstreamTimerMax = boostJetstreamTimer = 0.2f;
		jumpIdlePlaying = false;
		boostIdlePlaying = false;
		
		// The shield child starts invisible at zero scale. shieldStart and shieldEnd tween it in
		// and out over half a second.
		_shield = addElement(new Element(ASSET.sheild, "", 0, 0, -1));
		_shield.renderable.alpha = 0;
		_shield.renderable.scaleX = _shield.renderable.scaleY = 0;
	}


	override public void shieldStart()
	{
		base.shieldStart();
		World.tweener.tween(_shield.renderable, 0.5f, WMTweener.dict(PROPERTY.scaleX, 1f, PROPERTY.scaleY, 1f, PROPERTY.alpha, 1f), true, "bumpOut", 0, "def");
	}

	override public void shieldEnd()
	{
		base.shieldEnd();
		World.tweener.tween(_shield.renderable, 0.5f, WMTweener.dict(PROPERTY.scaleX, 0f, PROPERTY.scaleY, 0f, PROPERTY.alpha, 0), true, "bumpIn", 0, "def");
	}


	override public void dispose()
	{
		base.dispose();

		// no longer playing jump idle sound
		RalnoTec.instance.sound.stopClip("merc_air_loop");
	}

	override public void die()
	{
		base.die();
	}

	override protected void updateDie(float dt)
	{
		base.updateDie(dt);

		switch(_endLevelState)
		{
			case END_LEVEL_STATE.FALLING:
				if (_onGround)
				{
					setCurrentAnimation("miles_on_merc_die");
				}
				else
				{
					setCurrentAnimation("merc_hit_air");
				}
			break;
			case END_LEVEL_STATE.JUMPING:
				setCurrentAnimation("merc_jump_up");
			break;
		}
	}

	override public void update(float dt)
	{
		if (mode == PLAYER_MODE.MILES_ON_MERC_FLYING_TO_NORMAL)
		{
			boostJetstreamTimer -= dt;
			if (boostJetstreamTimer <= 0)
			{
				boostJetstreamTimer = boostJetstreamTimerMax;
				// This spawn passes this with offsets from the player, whereas
				// updateMilesMercBoost passes positions computed from pos and no owner.
				ConstantsApp.spawnSimpleParticle(200, 0, pos.z - 1, SIMPLE_PARTICLE_TYPE.BOOST_JETSTREAM, 1, 0, 1, 1, 1, 1, 1, this);
			}
		}

		if (isBoosting() && renderable.visible)
		{
			boostParticleTimer -= dt;
			if (boostParticleTimer <= 0)
			{
				boostParticleTimer = boostParticleTimerMax;
				ConstantsApp.spawnSimpleParticle(-75, 0, -1, SIMPLE_PARTICLE_TYPE.JET_BOOST, 1, 0, 1, 1, 1, 1, 1, this);
			}

			// check to start playing jump idle sound
			if (!jumpIdlePlaying && _mode != PLAYER_MODE.MILES_ON_MERC_BOOST)
			{
				jumpIdlePlaying = true;
				// start playing jump idle sound
				RalnoTec.instance.sound.playClip("merc_air_loop", 0.1f, true, true);
			}
			// check to start playing boost sound
			if (!boostIdlePlaying && _mode == PLAYER_MODE.MILES_ON_MERC_BOOST)
			{
				boostIdlePlaying = true;
				// start playing boost sound
				RalnoTec.instance.sound.playClip("boost_speed", 0.25f, true, true);
			}
		}

		// The air loop stops on the ground, when hidden or in boost mode. The last two conditions
		// call stopClip on every frame they hold, whatever the flag says.
		if ((_onGround && jumpIdlePlaying) || !renderable.visible || _mode == PLAYER_MODE.MILES_ON_MERC_BOOST)
		{
			// no longer playing jump idle sound
			RalnoTec.instance.sound.stopClip("merc_air_loop");
			jumpIdlePlaying = false;
		}
		if (boostIdlePlaying && _mode != PLAYER_MODE.MILES_ON_MERC_BOOST)
		{
			// no longer playing boost sound
			RalnoTec.instance.sound.stopClip("boost_speed");
			boostIdlePlaying = false;
		}

		base.update(dt);
	}

	override protected void updateMilesMercNormal(float dt)
	{
		// Ground state is read before the base update so the jump sound plays only for jumps that
		// start on the ground.
		bool wasOnGround = _onGround;

		base.updateMilesMercNormal(dt);

		// During a beak tweak the animation is left to beakTweak, which set
		// miles_on_merc_beak_grab.
		if (_mode == PLAYER_MODE.MILES_ON_MERC_BEAK_TWEAK)
			return;

		if (_jumpedThisUpdate && wasOnGround)
		{
			// start playing start jump sound
			RalnoTec.instance.sound.playClip("merc_jump", 0.25f, true, false);
		}

		if (_landedThisUpdate)
		{	
			setCurrentAnimation("merc_land");
		}
		
		// On the ground, run plays unless a hit, landing or boomerang animation is still
		// finishing. Those animations return to run through _onAnimationEvent.
		if (_onGround &&
		    _currentAnimation != "merc_hit_ground" &&
		    _currentAnimation != "merc_hit_air"
		    && _currentAnimation != "merc_land"
		    && _currentAnimation != "merc_boomerang")
		{
			setCurrentAnimation("merc_run");
		}
		else if (!_onGround && _currentAnimation != "merc_boomerang" && _currentAnimation != "miles_on_merc_throw_air")
		{
			// The falling animation appears only at full fall speed after more than half a second
			// of falling. Otherwise jump up is set, unless jump up or jump idle is already
			// playing.
			if (_velocity.y >= _maxFallSpeed && _fallTimer > 0.5f)
			{
				setCurrentAnimation("merc_jump_down");
			}
			else if (_currentAnimation != "merc_jump_up" && _currentAnimation != "merc_jump_idle")
			{
				setCurrentAnimation("merc_jump_up");
			}
		}
	}

	override protected void updateMilesMercBoost(float dt)
	{
		base.updateMilesMercBoost(dt);
		setCurrentAnimation("merc_boost_idle");

		// Rings spawn 100 units behind the player and jetstreams 200 units ahead, each on its own
		// timer.
		boostRingTimer -= dt;
		if (boostRingTimer <= 0)
		{
			boostRingTimer = boostRingTimerMax;
			ConstantsApp.spawnSimpleParticle(pos.x - 100, pos.y, pos.z - 1, SIMPLE_PARTICLE_TYPE.BOOST_RING, 1);
		}

		boostJetstreamTimer -= dt;
		if (boostJetstreamTimer <= 0)
		{
			boostJetstreamTimer = boostJetstreamTimerMax;
			ConstantsApp.spawnSimpleParticle(pos.x + 200, pos.y, pos.z - 1, SIMPLE_PARTICLE_TYPE.BOOST_JETSTREAM, 1);
		}
	}

	override protected void updateMilesMercFlying(float dt)
	{
		base.updateMilesMercFlying(dt);
		setCurrentAnimation("merc_boost_idle");
	}

	override protected void updateEndLevel(float dt)
	{
		base.updateEndLevel(dt);
		switch(_endLevelState)
		{
		case END_LEVEL_STATE.FALLING:
			setCurrentAnimation("merc_jump_down");
			break;
		case END_LEVEL_STATE.CELEBRATE:
			setCurrentAnimation("merc_mission_success");
			break;
		case END_LEVEL_STATE.JUMPING:
			setCurrentAnimation("merc_jump_up");
			break;
		}
	}

	override protected void updateEndLevelLoretta(float dt)
	{
		base.updateEndLevelLoretta(dt);
		switch(_endLevelState)
		{
		case END_LEVEL_STATE.FALLING:
			setCurrentAnimation("merc_jump_down");
			break;
		case END_LEVEL_STATE.CELEBRATE:
			setCurrentAnimation("merc_mission_success_loretta");
			break;
		case END_LEVEL_STATE.FLYING_STRAIGHT:
			setCurrentAnimation("merc_boost_idle");
			break;
		case END_LEVEL_STATE.JUMPING:
			// In the Loretta ending, the JUMPING state keeps the success animation rather than
			// switching to a jump.
			Debug.Log ("testing");
			setCurrentAnimation("merc_mission_success_loretta");
			break;
		}
	}

	override protected void _onAnimationEvent()
	{
		// The ground death moves to the JUMPING end state. Mission success does the same and then
		// settles into jump idle.
		if ( _currentAnimation == "miles_on_merc_die" )
		{
			setEndLevelState(END_LEVEL_STATE.JUMPING);
		}
		else if (_currentAnimation == "merc_land")
		{
			setCurrentAnimation("merc_run");
		}
		else if (_currentAnimation == "merc_boomerang")
		{
			setCurrentAnimation("merc_run");
		}
		else if (_currentAnimation == "merc_hit_ground" ||
		         _currentAnimation == "merc_hit_ground")
		{
			setCurrentAnimation("merc_run");
		}
		else if (_currentAnimation == "merc_jump_up" ||
		        _currentAnimation == "miles_on_merc_throw_air")
		{
			setCurrentAnimation("merc_jump_idle");
		}
		else if (_currentAnimation == "merc_mission_success")
		{
			setEndLevelState(END_LEVEL_STATE.JUMPING);
			setCurrentAnimation("merc_jump_idle");
		}
	}

	override public void throwBoomerang()
	{
		base.throwBoomerang();
		
		if (_onGround)
		{
			setCurrentAnimation("merc_boomerang");
		}
		else
		{
			setCurrentAnimation("miles_on_merc_throw_air");
		}
	}

	override public void getHit()
	{
		base.getHit();
		if (_onGround)
		{
			setCurrentAnimation("merc_hit_ground");
		}
		else
		{
			setCurrentAnimation("merc_hit_air");
		}
		
	}

	override public bool isBoosting()
	{
		// Boost effects key off these animation names, not off the mode.
		if (_currentAnimation == "merc_jump_up" ||
		    _currentAnimation == "merc_boost_idle" ||
		    _currentAnimation == "miles_on_merc_throw_air")
		{
			return true;
		}
		return false;
	}
	
	override public void toBlastboard()
	{
		// Only the ground and jump flags and the animation change here; this method does not
		// change the mode.
		_onGround = false;
		_jumping = false;
		setCurrentAnimation("merc_jump_up");
	}
	
	override public void toMerc()
	{
		_onGround = false;
		_jumping = false;
		_mode = PLAYER_MODE.MILES_ON_MERC_NORMAL;
	}

	override public void beakTweak(WMPoint centerPoint)
	{
		base.beakTweak(centerPoint);
		
		setCurrentAnimation("miles_on_merc_beak_grab");
	}
}
