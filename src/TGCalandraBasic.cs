/*
 * Builds the basic Calandra theme: its tile pools, four parallax sky and land layers, and a planet
 * backdrop, and decides which tile type follows each laid tile. buildPools runs the base pool
 * setup first, then creates the layers and registers the planet with the element manager.
 * buildTiles preallocates hidden tiles for each used type and starts the course with four flat
 * tiles. Each frame, update scrolls the layers and the planet before handing over to the base
 * update. The upper sky layer can be released early by transitionToNormalComplete, so update and
 * dispose check it for null.
 */
using System;
using UnityEngine;

/// <summary>
/// Tilegenerator for calandra, basic theme
/// </summary>
public class TGCalandraBasic : TileGenerator
{
	/// <summary>
	/// _planet
	/// </summary>
	protected CalandraPlanet _planet;
	
	/// <summary>
	/// _paralaxAtmosphere
	/// </summary>
	protected ParallaxBG _paralaxAtmosphere;
	
	/// <summary>
	/// _paralax1
	/// </summary>
	protected ParallaxBG _paralax1;
	
	/// <summary>
	/// _paralax2
	/// </summary>
	protected ParallaxBG _paralax2;
	
	/// <summary>
	/// _paralax3
	/// </summary>
	protected ParallaxBG _paralax3;


	/// <summary>
	/// constructor
	/// </summary>
	public TGCalandraBasic():base()
	{
	}

	/// <summary>
	/// OVERRIDE dispose
	/// </summary>
	public override void dispose()
	{
		// Base resources are released before the layers this class owns.
		base.dispose();
		
		// The atmosphere layer may already be disposed and nulled by transitionToNormalComplete,
		// which is why only this layer is checked.
		if (_paralaxAtmosphere != null)
		{
			_paralaxAtmosphere.dispose();
			_paralaxAtmosphere = null;
		}

		_paralax1.dispose();
		_paralax1 = null;
		
		_paralax2.dispose();
		_paralax2 = null;
		
		_paralax3.dispose();
		_paralax3 = null;

		// The planet was registered with the element manager in buildPools, so here it is only
		// dropped from this field, not disposed.
		_planet = null;
	}
	
	/// <summary>
	/// OVERRIDE update
	/// </summary>
	public override void update(float dt, WMPoint worldSpeed, float distance, Player player, Boomerang boomerang, float difficulty)
	{
		if (_paralaxAtmosphere != null)
		{
			_paralaxAtmosphere.update(dt, _worldSpeed.x);
		}
		
		_paralax1.update(dt, _worldSpeed.x);
		_paralax2.update(dt, _worldSpeed.x);
		_paralax3.update(dt, _worldSpeed.x);
		
		// The planet drifts left at 5% of the horizontal world speed so it reads as very distant,
		// e.g. speed 400 with dt 0.1 moves it 2 units.
		_planet.pos.x -= worldSpeed.x * dt * 0.05f;
		
		// The planet's height follows the camera and the sky layer's base height, so tweening that
		// base in transitionToNormal also moves the planet; camera y 0 with base y -50 gives -250.
		_planet.pos.y = _camera.pos.y - 200.0f + _paralax1.basePos.y;
		
		// Runs after the layers and planet are placed for this frame.
		base.update(dt, worldSpeed, distance, player, boomerang, difficulty);
	}
	
	public override void changeBiome(BIOME biome)
	{
		base.changeBiome(biome);
	}
	
	public override void transitionToNormal(float time)
	{
		// Both tweens end a quarter second before the given time, e.g. time 2 runs for 1.75 s,
		// moving the upper sky to y -750 and the sky to -50.
		World.tweener.tween(_paralaxAtmosphere.basePos, time - 0.25f, WMTweener.dict(PROPERTY.y, -750), true, "quad", 0.0f, "def");
		World.tweener.tween(_paralax1.basePos, time - 0.25f, WMTweener.dict(PROPERTY.y, -50), true, "quad", 0.0f, "def");
	}
	
	/// <summary>
	/// Runs once the transition ends; after this the atmosphere layer is null and update and
	/// dispose skip it.
	/// </summary>
	public override void transitionToNormalComplete()
	{
		// dispose parallax atmosphere as it is no longer needed
		if (_paralaxAtmosphere != null)
		{
			_paralaxAtmosphere.dispose();
			_paralaxAtmosphere = null;
		}
	}

	public override void buildPools(Transform parentTransform, Envrionment env, ElementManager elementManager, WMPoint worldSpeed, Mission mission)
	{
		// Comes first because _camera, _mission and _elementManager are read just below.
		base.buildPools(parentTransform, env, elementManager, worldSpeed, mission);

		_paralaxAtmosphere = new ParallaxBG(parentTransform, _camera, 								"calandra_sky_upper"									, 998.0f, 3, 0.10f, -700.0f, -50.0f,  525.0f, false, true);
		_paralax1          = new ParallaxBG(parentTransform, _camera, 								"calandra_sky"											, 998.0f, 3, 0.10f, -700.0f, 700.0f, 520.0f, false, true);
		_paralax2          = new ParallaxBG(parentTransform, _camera, 								"calandra_flat_land_1"									, 720.0f, 4, 0.25f, -600.0f, -50.0f, 510.0f, false, false);
		// The nearest layer takes its asset and width from the mission rather than a fixed name.
		_paralax3          = new ParallaxBG(parentTransform, _camera,								_mission.backgroundAsset                                , _mission.backgroundAssetWidth - 2.0f, 4, 0.40f, -600.0f, -100.0f, 500.0f, false, false);

		// Registered through the element manager, which is why dispose only clears the reference.
		_planet            = _elementManager.addElement<CalandraPlanet>(new CalandraPlanet(ASSET.NONE, "calandra_planet", 800.0f, 0.0f, 515.0f, 0, 0, 0, 1, 1, 1, 0, true));
	}

	protected override void addPlatformToGap(float x)
	{
		WorldTile newTile = null;
		float rand = UnityEngine.Random.value;
		// Height is the gap end height plus a random 0 to 25, e.g. _gapEndY 300 yields 300 to 325;
		// the pickup and obstacle generators are then told of the new tile and the player.
		newTile = addTileAtXY(TILE_TYPE.GAP_PLATFORM, x, _gapEndY + UnityEngine.Random.value * 25.0f, 15.0f, 700.0f);
		Debug.Log("PlatformY: " + newTile.pos.y);
		_pickups.newGapPlatformGenerated(newTile, _player);
		_obstacles.newGapPlatformGenerated(newTile, _player);
	}
	
	protected override TILE_TYPE getNextTileType(WorldTile lastTile)
	{
		// Cliff, gap platform and geyser tiles match no case below, so they are followed by FLAT.
		TILE_TYPE	nextTile = TILE_TYPE.FLAT;

		if (_gapEnded)		// first after a gap should be a cliff end
		{
			nextTile = TILE_TYPE.CLIFF_END_RIGHT;
			// Cleared at once so only one cliff end follows each gap.
			_gapEnded = false;
			Debug.Log("GAP ENDED! adding cliff end! ");
		}
		else if (lastTile != null)
		{
			switch (lastTile.type)
			{
				case TILE_TYPE.TRICK_RAMP:
					nextTile = TILE_TYPE.CLIFF_END_RIGHT;
					break;
				case TILE_TYPE.SLOPE_UP:
				case TILE_TYPE.SLOPE_DOWN:
				case TILE_TYPE.FLAT:
					if (UnityEngine.Random.value < _flatChance)
					{
						nextTile = TILE_TYPE.FLAT;
						// A second flat becomes a trick ramp only when the special-tile distance
						// has run out, the player is on the blastboard, the last tile ends below
						// _maxTileY + 100, the biome is not the transition one and the ramp
						// cooldown is spent; afterwards the special distance is set to half its
						// maximum and the cooldown to the full maximum.
						if (lastTile.type == TILE_TYPE.FLAT && _specialTileDist <= 0.0f && 
							_player.mode == PLAYER_MODE.MILES_BLASTBOARD && lastTile.endY < _maxTileY + 100.0f
							&& biome != BIOME.TRANSITION_FLAT
							&& _spawnTrickrampCooldown <= 0.0f)
						{
							nextTile = TILE_TYPE.TRICK_RAMP;
							_specialTileDist = _specialTileDistMax * 0.5f;
							_spawnTrickrampCooldown = _specialTileDistMax;
							_debugText.setText("trickramp!");
						}
					}
					else
					{
						// Slope choice compares the end height with the limits: with _maxTileY
						// 500, an end of 400 gives SLOPE_DOWN; only when neither test holds is the
						// direction random.
						if (lastTile.endY < _maxTileY)
						{
							nextTile = TILE_TYPE.SLOPE_DOWN;
						}
						else if (lastTile.endY > _minTileY)
						{
							nextTile = TILE_TYPE.SLOPE_UP;
						}
						else
						{
							nextTile = (UnityEngine.Random.value < 0.5f) ? TILE_TYPE.SLOPE_UP : TILE_TYPE.SLOPE_DOWN;
						}
					}
					break;
			}
		}

		return nextTile;
	}
	
	public override void buildTiles(Transform parentTransform)
	{
		// Types not named in the switch get count 0 and no pool; named types without their own
		// count keep 20.
		foreach (TILE_TYPE type in Enum.GetValues(typeof(TILE_TYPE)))
		{
			int			count = 20;
			string		assetName = string.Empty;
			float		rX = 0.0f;
			float		rY = 0.0f;
			float		renderY = 255.0f;
			float		zPos = 50.0f;
			float		rampStart = 0.0f;
			float		rampEnd = 1.0f;
			int			rotationCount = 0;
			TILE_COLLISION collision = TILE_COLLISION.GROUND;
			
			switch (type)
			{
				default:
					count = 0;
					break;

				case TILE_TYPE.FLAT:
					count = 30;
					// Flat tiles cycle through three numbered asset variants.
					rotationCount = 3;
					assetName = "calandra_ground_flat";
					break;
					
				case TILE_TYPE.SLOPE_UP:
					assetName = "calandra_ramp_up";
					rX = -64.0f;
					rY = -167.0f;
					break;
					
				case TILE_TYPE.SLOPE_DOWN:
					assetName = "calandra_ramp_down";
					rX = 111.0f;
					rY = 167.0f;
					break;

				case TILE_TYPE.CLIFF_END_LEFT:
					renderY = 237.0f;
					count = 6;
					rX = 30.0f;
					assetName = "calandra_cliff_end_left";
					break;
					
				case TILE_TYPE.CLIFF_END_RIGHT:
					renderY = 237.0f;
					count = 6;
					rX = 30.0f;
					assetName = "calandra_cliff_end_right";
					break;
					
				case TILE_TYPE.CLIFF_END_RAMP_LEFT:
					renderY = 254.0f;
					count = 2;
					rX = -35.0f;
					rY = -105.0f;
					assetName = "calandra_cliff_end_ramp_left";
					break;
					
				case TILE_TYPE.CLIFF_END_RAMP_RIGHT:
					renderY = 254.0f;
					count = 2;
					rX = 70.0f;
					rY = 105.0f;
					assetName = "calandra_cliff_end_ramp_right";
					break;

				case TILE_TYPE.GAP_PLATFORM:
					renderY = 440.0f;
					rX = 200.0f;
					assetName = "calandra_rock_tower";
					collision = TILE_COLLISION.PLATFORM;
					break;

				case TILE_TYPE.TRICK_RAMP:
					rX = -110.0f;
					renderY = 412.0f;
					count = 2;
					assetName = "calandra_trick_ramp";
					rY = -300.0f;
					// Only the trick ramp starts its ramp at 0.25; other tiles keep the range 0 to
					// 1.
					rampStart = 0.25f;
					break;
				case TILE_TYPE.GEYSER:
					count = 2;
					assetName = "calandra_rock_geyser";
					rY = 0.0f;
					rX = 2f;
					break;
			}
			
			if (count > 0)
			{
				WorldTile[]	tiles = new WorldTile[count];
				// Starts at 1 but is increased before use, so 30 flat tiles use variants 2, 3, 1
				// repeating.
				int			curRotate = 1;
				for (int i = 0; i < count; ++i)
				{
					if (rotationCount > 0)
					{
						curRotate++;
						if (curRotate > rotationCount)
						{
							curRotate = 1;
						}
						tiles[i] = new WorldTile(type, collision, renderY, rY, rX, zPos, WMManifest.stringToAsset(assetName + "_" + curRotate), string.Empty, 0.0f, 0.0f, 20.0f + 0.01f * i);
					}
					else
					{
						// Trick ramps and geysers need their own tile classes; every other type is
						// a plain WorldTile.
						switch (type)
						{
							case TILE_TYPE.TRICK_RAMP:
								tiles[i] = new TrickRampTile(type, collision, renderY, rY, rX, zPos, WMManifest.stringToAsset(assetName), string.Empty, 0.0f, 0.0f, 20.0f + 0.01f * i);
								break;
							case TILE_TYPE.GEYSER:
								tiles[i] = new CalandraGeyser(type, collision, renderY, rY, rX, zPos, WMManifest.stringToAsset(assetName), string.Empty, 0.0f, 0.0f, 20.0f + 0.01f * i);
								break;
							default:
								tiles[i] = new WorldTile(type, collision, renderY, rY, rX, zPos, WMManifest.stringToAsset(assetName), string.Empty, 0.0f, 0.0f, 20.0f + 0.01f * i);
								break;
						}
					}
					tiles[i].rampStart = rampStart;
					tiles[i].rampEnd = rampEnd;
					// Tiles stay hidden under the given parent until the generator places them.
					tiles[i].renderable.visible = false;
					tiles[i].render();
					tiles[i].root.transform.parent = parentTransform;
				}
				
				_tileIndexByType[type] = -1;		// so first retrieved is 0
				_tilesByType[type] = tiles;
			}
		}
		
		// start off with flat tile
		_lastTile = addTileAtXY(TILE_TYPE.FLAT, _leftEdge, _ground - 300.0f, 20.0f, 700.0f);
		// The first tile sits at the left edge, 300 below _ground, and gets its own ground fill.
		addGroundFillToTile(_lastTile, 0.0f, 0.0f);

		// add some flat ones so viewer can see beginning
		for (int i = 0; i < 3; ++i)
		{
			// Each added flat is chained to the previous tile and filled as well.
			_lastTile = addTileToEnd(_lastTile, TILE_TYPE.FLAT, 0.0f, 1000.0f);
			addGroundFillToTile(_lastTile, 0.0f, 0.0f);
		}
	}
	
	protected override void makeGroundFills(Transform parentTransform)
	{
		_groundFills = new ElementPool();
		// 75 filler elements drawn from three numbered rock assets; each is then reset to unit
		// scale.
		_groundFills.buildPool(typeof(PooledWorldElement), parentTransform, 75, "calandra_rock_filler_", 3, _leftEdge - 100.0f, 0.0f, 30.0f, 0.01f);
		PooledWorldElement[] fills = _groundFills.pool;
		for (int i = 0; i < fills.Length; ++i)
		{
			fills[i].renderable.scaleX = fills[i].renderable.scaleY = 1.0f;
		}
	}
	
	protected override void makePickupGenerator(Transform parentTransform, ElementManager elementManager, WMPoint worldSpeed, Mission mission)
	{
		// Each generator is built for this theme and then builds its entities under the given
		// parent.
		_pickups = new CalandraPickupGenerator(this, elementManager, worldSpeed, mission);
		_pickups.buildEntities(parentTransform);
	}

	protected override void makeObstacleGenerator(Transform parentTransform, ElementManager elementManager, WMPoint worldSpeed, Mission mission)
	{
		_obstacles = new CalandraObstacleGenerator(this, elementManager, worldSpeed, mission);
		_obstacles.buildEntities(parentTransform);
	}
}
