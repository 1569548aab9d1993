using UnityEngine;
using WMException;

/// <summary>
/// tile generator for calandra_8_1, wave tunnel theme
/// </summary>
public class TGCalandraWave : TGCalandraWater
{
	/// <summary>
	/// _waveActive
	/// </summary>
	protected bool					_waveActive;
	
	/// <summary>
	/// _wave
	/// </summary>
	protected TidalWave				_wave;

	/// <summary>
	/// constructor
	/// </summary>
	public TGCalandraWave():base()
	{
		// Bounds are set after the base constructor so they replace the inherited values.
		_leftEdge = -500.0f;
		_maxTileY = _ceiling + 700.0f;
		_minTileY = _ground - 350.0f;
		
		_waveActive = false;

		// Game over listener is removed in dispose; keep the pair together.
		RalnoTec.instance.dispatcher.addEventListener(EVENT.EVENT_GAME_OVER, _onGameOver);
	}

	/// <summary>
	/// OVERRIDE dispose
	/// </summary>
	public override void dispose()
	{
		// Wave reference is dropped before base teardown.
		_wave = null;

		base.dispose();

		RalnoTec.instance.dispatcher.removeEventListener(EVENT.EVENT_GAME_OVER, _onGameOver);
	}

	/// <summary>
	/// OVERRIDE _onPowerupBoost
	/// </summary>
	protected override void _onPowerupBoost(WMEvent pEvent)
	{
		base._onPowerupBoost(pEvent);

		// farther away while boosting, almost off screen
		World.tweener.tween(_wave.pos, 2,
							WMTweener.dict(PROPERTY.x, -1000.0f), true, "quadIn", 0.0f, "def");
	}

	/// <summary>
	/// OVERRIDE _onPowerupBoostEnd
	/// </summary>
	protected override void _onPowerupBoostEnd(WMEvent pEvent)
	{
		base._onPowerupBoostEnd(pEvent);

		// Dist from wave returns to normal
		World.tweener.tween(_wave.pos, 10,
							WMTweener.dict(PROPERTY.x, -500.0f), true, "quadOut", 0.0f, "def");
	}
	
	/// <summary>
	/// game over event
	/// </summary>
	private void _onGameOver(WMEvent pEvent)
	{
		_leftEdge = -700.0f;
		
		bool win = pEvent.data.getBool("win");
		
		// move camera offset back in 1 second
		World.tweener.tween(_cameraOffset, 1.0f,
							WMTweener.dict(PROPERTY.x, 0), true, "quad", 0.0f, "def");

		// On a loss the wave sweeps to x 3000 over 4 s; on a win it stays put.
		if (_waveActive && !win)
		{
			_waveActive = false;
			
			// move wave in over 4 seconds
			World.tweener.tween(_wave.pos, 4.0f,
								WMTweener.dict(PROPERTY.x, 3000.0f), true, "quadIn", 0.0f, "def");
		}
	}

	public override void transitionToNormalComplete()
	{
		base.transitionToNormalComplete();

		// Wave starts chasing only after the sky transition finishes.
		_waveActive = true;

		// shift camera offset to make room for tidal wave in 1 second
		World.tweener.tween(_cameraOffset, 1.0f,
							WMTweener.dict(PROPERTY.x, -200.0f), true, "quad", 0.0f, "def");
	}

	/// <summary>
	/// OVERRIDE update
	/// </summary>
	public override void update(float dt, WMPoint worldSpeed, float distance, Player player, Boomerang boomerang, float difficulty)
	{
		base.update(dt, worldSpeed, distance, player, boomerang, difficulty);
		
		if (_waveActive)
		{
			// update wave position
			float levelPercent = distance / _unitsToMeters / _mission.distance;
			_wave.updateLevelPercent(levelPercent, worldSpeed.x);
			
			// detect end of level
			if (levelPercent >= 0.98f)
			{
				// Cleared here so the end-of-level tweens start only once.
				_waveActive = false;
				
				World.tweener.tween(_cameraOffset, 1.0f,
									WMTweener.dict(PROPERTY.x, -200.0f), true, "quad", 0.0f, "def");

				// move wave off screen
				World.tweener.tween(_wave.pos, 2.0f,
									WMTweener.dict(PROPERTY.y, 1000.0f), true, "quadIn", 0.0f, "def");
			}
		}
	}
	
	public override void changeBiome(BIOME biome)
	{
		base.changeBiome(biome);
	}
	
	public override void transitionToNormal(float time)
	{
		base.transitionToNormal(time);
	}
	
	public override void buildPools(UnityEngine.Transform parentTransform, Envrionment env, ElementManager elementManager, WMPoint worldSpeed, Mission mission)
	{
		base.buildPools(parentTransform, env, elementManager, worldSpeed, mission);

		// Wave starts at x -400, behind the player.
		_wave = _elementManager.addElement<TidalWave>(new TidalWave(ASSET.NONE, "tidal_wave", -400.0f, -530.0f, 7.0f, 0, 0, 0, 1, 0, 0, 0, true));
	}

	/// <summary>
	/// OVERRIDE makeObstacleGenerator: the wave smashes obstacles as they near the left edge
	/// </summary>
	protected override void makeObstacleGenerator(Transform parentTransform, ElementManager elementManager, WMPoint worldSpeed, Mission mission)
	{
		_obstacles = new CalandraObstacleGeneratorWave(this, elementManager, worldSpeed, mission);
		_obstacles.buildEntities(parentTransform);
	}
}
