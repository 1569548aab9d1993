/*
 * Adds a swarm of 30 Flickorax followers to the Calpurnia level. The swarm trails the player at a
 * horizontal offset that depends on player HP and that game events push outward or reset. Once
 * activated by the end of the biome transition or by the tutorial start, `update` eases the offset
 * toward its HP-based value and periodically retargets part of the swarm around the player. Event
 * listeners are registered in the constructor and removed in `dispose`. `buildPools` must fill
 * `_rax` before any handler or `update` touches its entries.
 */
using System;
using UnityEngine;

public class TGCalpurniaRax : TGCalpurniaBasic
{
	/// <summary>
	/// Countdown to the next swarm retarget; it is reloaded to 0.25 seconds each time it drops
	/// below zero.
	/// </summary>
	protected float _raxTargetTimer;
	protected bool _raxActive;

	/// <summary>
	/// Current swarm offset from the player. `_raxOffsetBase` is the value it eases toward.
	/// </summary>
	protected WMPoint _raxOffset;
	protected WMPoint _raxOffsetBase;
	protected WMPoint _math;

	protected Flickorax[] _rax;

	//=====================================================
	// SETUP AND DISPOSE
	//=====================================================
	public TGCalpurniaRax() : base()
	{
		// The array size sets the swarm size; every loop below iterates over the whole array.
		_rax = new Flickorax[30];
		_raxTargetTimer = 1f;
		_raxActive = false;
		_raxOffsetBase = new WMPoint( -500, 0, 0 );
		_raxOffset = new WMPoint( -500, 0, 0 );
		_math = new WMPoint(0, 0, 0);

		RalnoTec.instance.dispatcher.addEventListener(EVENT.EVENT_THROW_BOOMERANG, _onPlayerThrowBoomerang);
		RalnoTec.instance.dispatcher.addEventListener(EVENT.EVENT_POWERUP_BOOST, _onSetpieceFast);
		RalnoTec.instance.dispatcher.addEventListener(EVENT.EVENT_ZIPLINE_START, _onSetpieceFast);
		RalnoTec.instance.dispatcher.addEventListener(EVENT.EVENT_BEAK_TWEAK_START, _onSetpieceStop);
		RalnoTec.instance.dispatcher.addEventListener(EVENT.EVENT_LOOP_START, _onSetpieceStop);
	}

	public override void dispose()
	{
		// `base.dispose` removes the game-over listener; the remaining swarm listeners are removed
		// here.
		base.dispose();

		RalnoTec.instance.dispatcher.removeEventListener(EVENT.EVENT_THROW_BOOMERANG, _onPlayerThrowBoomerang);
		RalnoTec.instance.dispatcher.removeEventListener(EVENT.EVENT_ZIPLINE_START, _onSetpieceFast);
		RalnoTec.instance.dispatcher.removeEventListener(EVENT.EVENT_POWERUP_BOOST, _onSetpieceFast);
		RalnoTec.instance.dispatcher.removeEventListener(EVENT.EVENT_BEAK_TWEAK_START, _onSetpieceStop);
		RalnoTec.instance.dispatcher.removeEventListener(EVENT.EVENT_LOOP_START, _onSetpieceStop);

		_raxOffset.dispose(); _raxOffset = null;
		_raxOffsetBase.dispose(); _raxOffsetBase = null;
		_rax = null;
	}

	protected override void _onGameOver(WMEvent pEvent)
	{
		base._onGameOver(pEvent);

		bool win = pEvent.data.getBool("win");

		// Returns the camera offset to 0 after the -200 shift applied on activation.
		World.tweener.tween(_cameraOffset, 1f, WMTweener.dict(
			PROPERTY.x, 0
			), true, "quad");

		_raxActive = false;

		if (win) {
			// On a win the swarm is sent 3000 units behind the player.
			_raxOffset.x = -3000;
		} else {
		}

		for (int i = 0; i < _rax.Length; i++) {
			// Each Flickorax is sent to a point within ±100 units of the player plus the offset.
			_rax[i].target.to( _player.pos.x + UnityEngine.Random.value * 200 - 100 + _raxOffset.x, _player.pos.y + UnityEngine.Random.value * 200 - 100 + _raxOffset.y, 0 );
		}
	}

	protected void _onSetpieceStop(WMEvent pEvent)
	{
		_raxOffset.x = -500;
		for (int i = 0; i < _rax.Length; i++) {
			// `reverseTimer` is set to 1 on every Flickorax before it is retargeted 500 units
			// behind the player.
			_rax[i].reverseTimer = 1.0f;
			_rax[i].target.to( _player.pos.x + UnityEngine.Random.value * 200 - 100 + _raxOffset.x, _player.pos.y + UnityEngine.Random.value * 200 - 100 + _raxOffset.y, 0 );
		}
	}

	protected void _onSetpieceFast(WMEvent pEvent)
	{
		// Booster and zipline events push the swarm to 2000 behind. `update` then eases it back
		// toward the base offset at 100 units per second.
		_raxOffset.x = -2000;
	}

	protected void _onPlayerThrowBoomerang(WMEvent pEvent)
	{
		// Throws only regroup the swarm while it is active.
		if (!_raxActive) {
			return;
		}
		_raxOffset.x = -500;
		for (int i = 0; i < _rax.Length; i++) {
			_rax[i].target.to( _player.pos.x + UnityEngine.Random.value * 200 - 100 + _raxOffset.x, _player.pos.y + UnityEngine.Random.value * 200 - 100 + _raxOffset.y, 0 );
		}
	}

	//=====================================================
	// UPDATE AND LOGIC
	//=====================================================
	public override void update(float dt, WMPoint worldSpeed, float distance, Player player, Boomerang boomerang, float difficulty)
	{
		base.update(dt, worldSpeed, distance, player, boomerang, difficulty);

		if (_raxActive) {
			// Lower HP keeps the swarm closer. For example, HP 3 gives -200 - 150 = -350, and HP 1
			// gives -250.
			_raxOffsetBase.x = -200 - 50 * RalnoTec.instance.getInt(CLOUD.INT_PLAYER_HP);
			if (_player.glow) {

			}
			// The offset moves 100 units per second toward the base value, so it wobbles around
			// the base rather than settling exactly on it.
			if (_raxOffset.x > _raxOffsetBase.x) {
				_raxOffset.x -= dt * 100;
			} else {
				_raxOffset.x += dt * 100;
			}

			_raxTargetTimer -= dt;
			if (_raxTargetTimer < 0) {
				_raxTargetTimer = 0.25f;
				for (int i = 0; i < _rax.Length; i++) {
					// On average half the swarm is retargeted on each tick, within ±150 x and ±200
					// y of the player plus the offset.
					if (UnityEngine.Random.value > 0.5f) {
						_rax[i].target.to( _player.pos.x + UnityEngine.Random.value * 300 - 150 + _raxOffset.x, _player.pos.y + UnityEngine.Random.value * 400 - 200 + _raxOffset.y, 0 );
					}
				}
			}
		}
	}

	//=====================================================
	// BIOME CHANGING
	//=====================================================
	public override void transitionToNormalComplete()
	{
		base.transitionToNormalComplete();

		_raxOffset.x = _raxOffsetBase.x;
		_raxActive = true;

		// Shifts the camera 200 units, matching the reset to 0 on game over.
		World.tweener.tween(_cameraOffset, 1f, WMTweener.dict(
			PROPERTY.x, -200f
			), true, "quad");
	}

	//=====================================================
	// TUTORIAL
	//=====================================================
	public override void tutorialStart()
	{
		base.tutorialStart();

		_raxOffset.x = _raxOffsetBase.x;
		_raxActive = true;

		World.tweener.tween(_cameraOffset, 1f, WMTweener.dict(
			PROPERTY.x, -200f
			), true, "quad");

		// A zero timer makes `update` retarget the swarm on its next active frame.
		_raxTargetTimer = 0;
		// A target of 1 is clamped to `_maxDarkAlpha` by `updateDarness`, so the tutorial starts
		// at full darkness.
		_targetDarkAlpha = 1f;
		_autoAdjustDark = true;
	}
	//=====================================================
	// BUILD
	//=====================================================
	public override void buildPools(Transform parentTransform, Envrionment env, ElementManager elementManager, WMPoint worldSpeed, Mission mission)
	{
		base.buildPools(parentTransform, env, elementManager, worldSpeed, mission);
		for (int i = 0; i < _rax.Length; i++) {
			// Each Flickorax starts at (-500, -500), with the third coordinate set to its index.
			_rax[i] = elementManager.addElement<Flickorax>( new Flickorax( ASSET.NONE, "flickorax", -500, -500, 0 + i * 1, 0, 0, 0, 1, 0, 0, 0, true ) );
		}
	}
}
