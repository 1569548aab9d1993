/*
 * Extends the basic Calandra theme with three wave parallax layers, geyser tiles and two pooled
 * geyser particle effects. It subscribes to powerup boost start and end events at construction and
 * unsubscribes in dispose; the handlers here are empty virtual hooks. getNextTileType may turn a
 * flat tile from the base choice into a geyser, limited by a distance-based cooldown that
 * updateSpawnCooldowns counts down. specialTileUpdate emits mist and shaft particles from geyser
 * tiles and lifts the player above one. changeBiome sets all biome tuning itself instead of
 * calling the base.
 */
using System;

/// <summary>
/// tile generator for calandra, water theme
/// </summary>
public class TGCalandraWater : TGCalandraBasic
{
	/// <summary>
	/// _paralax4
	/// </summary>
	protected ParallaxBG _paralax4;
	
	/// <summary>
	/// _paralax5
	/// </summary>
	protected ParallaxBG _paralax5;
	
	/// <summary>
	/// _paralax6
	/// </summary>
	protected ParallaxBG _paralax6;

	/// <summary>
	/// geyser mist pool
	/// </summary>
	protected ElementPool _geyserMist;

	/// <summary>
	/// geyser plume pool
	/// </summary>
	protected ElementPool _geyserShaft;

	/// <summary>
	/// _spawnGeyserCooldown
	/// </summary>
	protected float		_spawnGeyserCooldown;

	/// <summary>
	/// constructor
	/// </summary>
	public TGCalandraWater():base()
	{
		// Zero lets the first geyser appear as soon as the other conditions hold.
		_spawnGeyserCooldown = 0.0f;
		RalnoTec.instance.dispatcher.addEventListener(EVENT.EVENT_POWERUP_BOOST, _onPowerupBoost);
		RalnoTec.instance.dispatcher.addEventListener(EVENT.EVENT_POWERUP_BOOST_END, _onPowerupBoostEnd);
	}

	/// <summary>
	/// OVERRIDE dispose
	/// </summary>
	public override void dispose()
	{
		// Listeners are removed before the base teardown, matching the constructor's registration.
		RalnoTec.instance.dispatcher.removeEventListener(EVENT.EVENT_POWERUP_BOOST, _onPowerupBoost);
		RalnoTec.instance.dispatcher.removeEventListener(EVENT.EVENT_POWERUP_BOOST_END, _onPowerupBoostEnd);

		base.dispose();

		_paralax4.dispose();
		_paralax4 = null;
		
		_paralax5.dispose();
		_paralax5 = null;
		
		_paralax6.dispose();
		_paralax6 = null;
		
		_geyserMist.dispose();
		_geyserMist = null;

		_geyserShaft.dispose();
		_geyserShaft = null;
	}

	/// <summary>
	/// powerup boost started event
	/// </summary>
	protected virtual void _onPowerupBoost(WMEvent pEvent)
	{
	}

	/// <summary>
	/// powerup boost ended event
	/// </summary>
	protected virtual void _onPowerupBoostEnd(WMEvent pEvent)
	{
	}

	/// <summary>
	/// OVERRIDE getNextTileType
	/// </summary>
	protected override TILE_TYPE getNextTileType(WorldTile lastTile)
	{
		// Only a FLAT result from the base choice can become a geyser, so trick ramps and cliff
		// ends are kept.
		TILE_TYPE	nextTile = base.getNextTileType(lastTile);

		if (nextTile == TILE_TYPE.FLAT)
		{
			// special check for geyser
			if (biome != BIOME.TRANSITION_FLAT
				&& !_splitPath
				&& _specialTileDist <= _specialTileDistMax * 0.25f && _mode == TILE_MODE.MERC &&
				_spawnGeyserCooldown <= 0.0f)
			{
				if (_player.mode == PLAYER_MODE.MILES_BLASTBOARD || _player.mode == PLAYER_MODE.MILES_ON_MERC_NORMAL)
				{
					// A geyser resets the special-tile distance to its full maximum and blocks
					// another for 2000 units of travel.
					_specialTileDist = _specialTileDistMax;
					_spawnGeyserCooldown = 2000.0f;
					nextTile = TILE_TYPE.GEYSER;
					UnityEngine.Debug.Log("Makin a geyser!");
					_debugText.setText("geyser!");
				}
			}
		}
		
		return nextTile;
	}

	/// <summary>
	/// OVERRIDE specialTileUpdate
	/// </summary>
	protected override void specialTileUpdate(WorldTile tile, float dt, WMPoint worldSpeed)
	{
		base.specialTileUpdate(tile, dt, worldSpeed);
		
		if (tile.type == TILE_TYPE.GEYSER)
		{
			// Particles are emitted only when the pool timer has run out; refills of 0.5 on
			// low-quality devices instead of 0.2 thin the effect.
			if (_geyserMist.timer <= 0.0f)
			{
				if (WMUtils.isLowQualityDevice())
				{
					_geyserMist.timer = 0.5f;
				}
				else
				{
					_geyserMist.timer = 0.2f;
				}
				GeyserMist	particle = _geyserMist.getNext() as GeyserMist;
				// Mist appears within 25 units either side of the geyser centre, offset 5 in y.
				particle.pos.x = tile.pos.x + (UnityEngine.Random.value * 50.0f - 25.0f);
				particle.pos.y = tile.pos.y - 5.0f;
				addParticle(particle);
			}

			if (_geyserShaft.timer <= 0.0f)
			{
				if (WMUtils.isLowQualityDevice())
				{
					_geyserShaft.timer = 0.5f;
				}
				else
				{
					_geyserShaft.timer = 0.2f;
				}
				GeyserShaft particle = _geyserShaft.getNext() as GeyserShaft;
				particle.pos.x = tile.pos.x;
				// The shaft is centred on the geyser, offset 75 in y.
				particle.pos.y = tile.pos.y - 75.0f;
				addParticle(particle);
			}
			
			// Lift applies only in normal mode within a quarter tile width of the centre, e.g.
			// width 200 gives ±50.
			if (_player.mode == PLAYER_MODE.MILES_ON_MERC_NORMAL && Math.Abs(_player.pos.x - tile.pos.x) < tile.width * 0.25)
			{
				_player.overGeyser(tile.pos.y, 275.0f, 300.0f, false);
			}
		}
	}

	/// <summary>
	/// OVERRIDE updateSpawnCooldowns
	/// </summary>
	protected override void updateSpawnCooldowns(float dt, WMPoint worldSpeed)
	{
		base.updateSpawnCooldowns(dt, worldSpeed);
		// Counts down by distance travelled this frame, e.g. speed 400 and dt 0.05 take off 20, so
		// 2000 lasts 100 such frames.
		_spawnGeyserCooldown -= dt * worldSpeed.x;
	}

	public override void changeBiome(BIOME biome)
	{
		// Every tuning value is set here rather than by the base; each switch case overwrites the
		// chances, and only CLIFFS shortens the gap cooldown to 0.25.
		_biome = biome;

		_biomeDistance = 7000;
		
		_gapCooldownMax = 5.0f;
		_gapBaseDist = 1024;
		_gapRandDist = 2048;
		
		switch (_biome)
		{
			case BIOME.TRANSITION_FLAT:
				setTransitionFlatBiome();
				break;
			case BIOME.BALANCED:
				_gapChance = 0.75f;
				_flatChance = 0.75f;
				_plateauChance = 0.25f;
				break;
			case BIOME.FLAT:
				_gapChance = 0.6f;
				_flatChance = 0.9f;
				_plateauChance = 0.05f;
				break;
			case BIOME.CLIFFS:
				_gapChance = 0.8f;
				_flatChance = 0.1f;
				_plateauChance = 0.1f;
				_gapCooldownMax = 0.25f;
				break;
			case BIOME.HILLS:
				_gapChance = 0.2f;
				_flatChance = 0.4f;
				_plateauChance = 0.0f;
				break;
		}

		// The gap cooldown restarts at the new biome's maximum.
		_gapCooldown = _gapCooldownMax;

		UnityEngine.Debug.Log("[TileGenerator](changeBiome) changing biome to " + _biome + " / " + _mode);
	}
	
	public override void transitionToNormalComplete()
	{
		base.transitionToNormalComplete();
	}

	/// <summary>
	/// OVERRIDE update
	/// </summary>
	public override void update(float dt, WMPoint worldSpeed, float distance, Player player, Boomerang boomerang, float difficulty)
	{
		// The extra layers and particle pools advance before the base update runs the basic
		// theme's layers.
		_paralax4.update(dt, _worldSpeed.x);
		_paralax5.update(dt, _worldSpeed.x);
		_paralax6.update(dt, _worldSpeed.x);

		_geyserMist.update(dt);
		_geyserShaft.update(dt);

		base.update(dt, worldSpeed, distance, player, boomerang, difficulty);
	}
	
	public override void transitionToNormal(float time)
	{
		base.transitionToNormal(time);
	}
	
	public override void buildPools(UnityEngine.Transform parentTransform, Envrionment env, ElementManager elementManager, WMPoint worldSpeed, Mission mission)
	{
		base.buildPools(parentTransform, env, elementManager, worldSpeed, mission);
		
		// The planet created by the base at x 800 is moved to 1200 and given its flow.
		_planet.addFlow();
		_planet.pos.x = 1200.0f;

		_paralax4 = new ParallaxBG(parentTransform, _camera, "calandra_wave_tile_smooth"									, 510.0f, 5, 0.5f, -600.0f, 0f, 490.0f, false, false);
		_paralax5 = new ParallaxBG(parentTransform, _camera, "calandra_wave_tile_smooth"									, 510.0f, 5, 0.75f, -600.0f, -60.0f, 480.0f, false, false);
		_paralax6 = new ParallaxBG(parentTransform, _camera, "calandra_wave_tile_smooth"									, 510.0f, 5, 1.1f, -600.0f, -150f, 5f, false, false);

		_geyserMist = new ElementPool();
		// Both particle pools hold 20 elements each.
		_geyserMist.buildPool(typeof(GeyserMist), parentTransform, 20, "calandra_geyser_plume3", 0, _leftEdge - 100.0f, 0.0f, 2f, WMUtils.isLowQualityDevice() ? 1f : 0.01f);

		_geyserShaft = new ElementPool();
		_geyserShaft.buildPool(typeof(GeyserShaft), parentTransform, 20, "calandra_geyser_plume", 2, _leftEdge - 100.0f, 0.0f, 8f, WMUtils.isLowQualityDevice() ? 1f : 0.01f);
	}
	
	public override void buildTiles(UnityEngine.Transform parentTransform)
	{
		base.buildTiles(parentTransform);
	}
}
