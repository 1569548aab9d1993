/*
 * Adds geyser tiles, ice pillar and cliff decorations, and geyser mist and shaft particles to the
 * basic ice generator. A geyser replaces a flat tile only when a cooldown has run out; the
 * cooldown counts down by distance travelled and is reset to 2000 after each geyser. While a
 * geyser tile is active, specialTileUpdate emits particles on pool timers and lifts a player
 * riding over it. processNewEndTile decorates each new end tile, and addCliffEndLeft closes a gap
 * with a left cliff end and records the gap height. The four pools are created in buildPools,
 * updated or used each frame, and disposed in dispose.
 */
using UnityEngine;

public class TGThurioGeyser : TGThurioBasic
{
	protected ElementPool _icePillars;
	protected ElementPool _iceCliffs;
	protected ElementPool _geyserMist;
	protected ElementPool _geyserShaft;
	
	/// <summary>
	/// Counts down by dt times worldSpeed.x. At a speed of 500 and a dt of 0.02, that is 10 per
	/// frame, so the 2000 reset lasts 200 frames.
	/// </summary>
	protected float _spawnGeyserCooldown;
	
	public TGThurioGeyser()
	{
		_spawnGeyserCooldown = 0;
	}

	public override void dispose()
	{
		base.dispose();
		
		_icePillars.dispose();
		_icePillars = null;		

		_iceCliffs.dispose();
		_iceCliffs = null;		

		_geyserMist.dispose();
		_geyserMist = null;		

		_geyserShaft.dispose();
		_geyserShaft = null;		
	}
	
	protected override void updateSpawnCooldowns(float dt, WMPoint worldSpeed)
	{
		base.updateSpawnCooldowns(dt, worldSpeed);
		_spawnGeyserCooldown -= dt * worldSpeed.x;
	}
	
	public override void update(float dt, WMPoint worldSpeed, float distance, Player player, Boomerang boomerang, float difficulty)
	{
		base.update(dt, worldSpeed, distance, player, boomerang, difficulty);
		_geyserMist.update(dt);
		_geyserShaft.update(dt);
	}

	/// <summary>
	/// The upgrade to a geyser needs all of these: the base picked FLAT, the biome is not the flat
	/// transition, there is no split path, the mode is MERC, the cooldown is used up, and the
	/// special-tile distance is at most a quarter of its maximum (250 when the maximum is 1000).
	/// </summary>
	protected override TILE_TYPE getNextTileType(WorldTile lastTile)
	{
		TILE_TYPE type = base.getNextTileType(lastTile);
		if ( type == TILE_TYPE.FLAT &&
			biome != BIOME.TRANSITION_FLAT &&
			!_splitPath &&
			_specialTileDist <= _specialTileDistMax * 0.25f &&
			 _mode == TILE_MODE.MERC &&
			_spawnGeyserCooldown <= 0 )
		{
			// Only the blastboard and normal merc player modes get geysers. A geyser resets the
			// special-tile distance to its full maximum.
			if (_player.mode == PLAYER_MODE.MILES_BLASTBOARD ||
			    _player.mode == PLAYER_MODE.MILES_ON_MERC_NORMAL)
			{
				_specialTileDist = _specialTileDistMax;
				_spawnGeyserCooldown = 2000;
				type = TILE_TYPE.GEYSER;
				Debug.Log("Makin a geyser!");
				_debugText.setText("geyser!");
			}
		}
		return type;
	}
	
	/// <summary>
	/// Right cliff ends and right ramp ends get a cliff and nothing else. Other tiles get two
	/// independent rolls: a pillar at 15% and a cliff at 10%.
	/// </summary>
	protected override void processNewEndTile(WorldTile tile)
	{
		base.processNewEndTile(tile);
		if ( tile.type == TILE_TYPE.CLIFF_END_RIGHT ||
			tile.type == TILE_TYPE.CLIFF_END_RAMP_RIGHT )
		{
			addCliffToTile(tile);
			return;
		}
		
		if ( Random.value < 0.15f )
		{
			PooledWorldElement pillar = (PooledWorldElement)_icePillars.getNext();
			pillar.renderable.visible = true;
			pillar.pos.x = tile.pos.x;
			// The pillar sinks by up to half its height from the tile's y. It is tilted between
			// -10 and 10 degrees and mirrored half of the time.
			pillar.pos.y = tile.pos.y - Random.value * pillar.renderable.height * 0.5f;
			pillar.renderable.rotationZ = Random.value * 20 - 10;
			if ( Random.value < 0.5f )
			{
				pillar.renderable.scaleX *= -1;
			}
			addWorldObject(pillar);
		}
		
		if ( Random.value < 0.1f )
		{
			addCliffToTile(tile);
		}
	}

	/// <summary>
	/// While a geyser tile is active, each pool emits one particle when its timer reaches zero and
	/// then rearms the timer. The timer is set to 0.5 on low-quality devices and 0.2 otherwise.
	/// </summary>
	protected override void specialTileUpdate(WorldTile tile, float dt, WMPoint worldSpeed)
	{
		base.specialTileUpdate(tile, dt, worldSpeed);
		if ( tile.type == TILE_TYPE.GEYSER )
		{
			if ( _geyserMist.timer <= 0 )
			{
				if (WMUtils.isLowQualityDevice())
				{
					_geyserMist.timer = 0.5f;
				}
				else
				{
					_geyserMist.timer = 0.2f;
				}
				GeyserMist mist = _geyserMist.getNext() as GeyserMist;
				// Mist is scattered 25 to either side of the tile centre.
				mist.pos.x = tile.pos.x + Random.value * 50 - 25;
				mist.pos.y = tile.pos.y - 5;
				addParticle(mist);
			}
			
			if ( _geyserShaft.timer <= 0 )
			{
				if (WMUtils.isLowQualityDevice())
				{
					_geyserShaft.timer = 0.5f;
				}
				else
				{
					_geyserShaft.timer = 0.2f;
				}
				GeyserShaft mist = _geyserShaft.getNext() as GeyserShaft;
				mist.pos.x = tile.pos.x;
				mist.pos.y = tile.pos.y - 75;
				addParticle(mist);
			}
			
			// The lift only applies in normal merc mode, when the player is within a quarter of
			// the tile width from its centre; for a width of 400 that is 100.
			if ( _player.mode == PLAYER_MODE.MILES_ON_MERC_NORMAL &&
				Mathf.Abs( _player.pos.x - tile.pos.x ) < tile.width * 0.25 )
			{
				_player.overGeyser(tile.pos.y, 200, 300);
			}
		}
	}

	/// <summary>
	/// A coin flip picks a plain left end or a ramp left end. The gap height is then taken from
	/// that tile.
	/// </summary>
	protected override void addCliffEndLeft()
	{
		if ( Random.value < 0.5f )
		{
			_lastTile = addTileToEnd(_lastTile, TILE_TYPE.CLIFF_END_LEFT, _rightEdge, 1000);
		}
		else
		{
			_lastTile = addTileToEnd(_lastTile, TILE_TYPE.CLIFF_END_RAMP_LEFT, _rightEdge, 1000);
		}
		_envrionment.newTileGenerated(_lastTile);

		_gapEndY = _lastTile.endY;
		// The gap height is clamped to at least _maxTileY, so an endY of 300 with _maxTileY 350
		// becomes 350.
		if (_gapEndY < _maxTileY)
		{
			_gapEndY = _maxTileY;
		}
		addGroundFillToTile(_lastTile, 0, 0);
		addCliffToTile(_lastTile);
	}

	protected virtual void addCliffToTile(WorldTile tile)
	{
		PooledWorldElement cliff = (PooledWorldElement)_iceCliffs.getNext();
		cliff.renderable.visible = true;
		cliff.pos.x = tile.pos.x;
		// The cliff is placed half its height from the tile's y, less another 30 to 50.
		cliff.pos.y = tile.pos.y + cliff.renderable.height * 0.5f - 30 - Random.value * 20;
		addWorldObject(cliff);
	}
	
	public override void buildPools(Transform parentTransform, Envrionment env, ElementManager elementManager, WMPoint worldSpeed, Mission mission)
	{
		base.buildPools(parentTransform, env, elementManager, worldSpeed, mission);
		
		_icePillars = new ElementPool();
		_icePillars.timer = 2;
		_icePillars.buildPool(typeof(PooledWorldElement), parentTransform, 10, "thurio_ice_pillar_", 2, _leftEdge - 100, 0, 50);	
		
		_iceCliffs = new ElementPool();
		_iceCliffs.timer = 2;
		_iceCliffs.buildPool(typeof(PooledWorldElement), parentTransform, 10, "thurio_cliff_", 2, _leftEdge - 100, 0, 19);

		_geyserMist = new ElementPool();
		// The last argument is 1 on low-quality devices and 0.01 otherwise; the shaft pool below
		// uses the same rule.
		_geyserMist.buildPool(typeof(GeyserMist), parentTransform, 20, "thurio_geyser_mist", 0, _leftEdge - 100, 0, 2, WMUtils.isLowQualityDevice() ? 1f : 0.01f);
		
		_geyserShaft = new ElementPool();
		_geyserShaft.buildPool(typeof(GeyserShaft), parentTransform, 20, "thurio_geyser_beam_" ,2, _leftEdge - 100, 0, 8, WMUtils.isLowQualityDevice() ? 1f : 0.01f);		 
	}
}
