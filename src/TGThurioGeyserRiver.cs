/*
 * Adds river tiles on top of the geyser generator. A river distance counter counts down by
 * distance travelled. In the FLAT biome, with no split path, once the counter reaches zero the
 * next tile becomes a river whatever the base chose, including a geyser or cliff end. The counter
 * then resets to 15000 and the special-tile distance to half its maximum. While a river tile is
 * active, specialTileUpdate sends a grounded, non-invulnerable player into the river and emits
 * water particles.
 */
using UnityEngine;

public class TGThurioGeyserRiver : TGThurioGeyser
{
	protected ElementPool _riverParticles;
	
	/// <summary>
	/// Both fields start at 15000, so the first river needs 15000 of travel.
	/// </summary>
	protected float _riverSpawnDist;
	protected float _riverSpawnDistMax;
	
	public TGThurioGeyserRiver()
	{
		_riverSpawnDist = _riverSpawnDistMax = 15000;
	}
	
	public override void dispose()
	{
		base.dispose();
		_riverParticles.dispose();
		_riverParticles = null;
	}
	
	protected override void updateSpawnCooldowns(float dt, WMPoint worldSpeed)
	{
		base.updateSpawnCooldowns(dt, worldSpeed);
		_riverSpawnDist -= dt * worldSpeed.x;		
	}
	
	public override void update(float dt, WMPoint worldSpeed, float distance, Player player, Boomerang boomerang, float difficulty)
	{
		base.update(dt, worldSpeed, distance, player, boomerang, difficulty);
		_riverParticles.update(dt);
	}
	
	protected override TILE_TYPE getNextTileType(WorldTile lastTile)
	{
		TILE_TYPE type = base.getNextTileType(lastTile);
		if ( biome == BIOME.FLAT && 
			!_splitPath &&
			_riverSpawnDist <= 0 )
		{
			_specialTileDist = _specialTileDistMax * 0.5f;
			_riverSpawnDist = _riverSpawnDistMax;
			type = TILE_TYPE.RIVER;
			Debug.Log("Makin a river!");
			_debugText.setText("river!");
		}
		return type;
	}

	
	/// <summary>
	/// The FLAT biome also turns plateaus off entirely for this generator.
	/// </summary>
	public override void changeBiome(BIOME biome)
	{
		base.changeBiome(biome);
		if (biome == BIOME.FLAT)
		{
			_plateauChance = 0;
		}
	}
	
	protected override void specialTileUpdate(WorldTile tile, float dt, WMPoint worldSpeed)
	{
		base.specialTileUpdate(tile, dt, worldSpeed);
		if ( tile.type == TILE_TYPE.RIVER )
		{
			if ( _player.mode == PLAYER_MODE.MILES_ON_MERC_NORMAL ||
				_player.mode == PLAYER_MODE.MILES_BLASTBOARD )
			{
				// The hit needs the player within 0.2 of the tile width from its centre, which is
				// 100 for a width of 500. The player must also be grounded and not invulnerable.
				if (Mathf.Abs( _player.pos.x - tile.pos.x ) < tile.width * 0.2 && !_player.invurnable && _player.onGround)
				{
					_player.hitRiver();
				}
			}
			if ( _riverParticles.timer <= 0 )
			{
				// The timer is rearmed to 0.3 each time a water particle is emitted, with no
				// quality check.
				_riverParticles.timer = 0.3f;
				RiverWater mist = _riverParticles.getNext() as RiverWater;
				mist.pos.x = tile.pos.x + 40;
				mist.pos.y = tile.pos.y + 40;
				addParticle(mist);
			}
			
		}
	}
	
	public override void buildPools(Transform parentTransform, Envrionment env, ElementManager elementManager, WMPoint worldSpeed, Mission mission)
	{
		base.buildPools(parentTransform, env, elementManager, worldSpeed, mission);
		
		_riverParticles = new ElementPool();
		_riverParticles.buildPool(typeof(RiverWater), parentTransform, 10, "thurio_water_tile", 0, _leftEdge - 100, 0, 25);
	}
}
