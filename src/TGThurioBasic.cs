/*
 * Builds the ground tiles and background of an ice-themed level on top of TileGenerator, with five
 * parallax layers drawn behind the tiles. buildPools first creates the base pools and then the
 * layers. buildTiles then pre-renders a hidden set of tiles for each tile type and lays a starting
 * run of flat ground. Each frame, update scrolls the layers before running the base update. During
 * generation, getNextTileType picks each new tile from the previous one, and addPlatformToGap
 * drops floating platforms into gaps. The atmosphere layer can be removed before dispose, so
 * dispose and update check it for null.
 */
using UnityEngine;

public class TGThurioBasic : TileGenerator
{
	/// <summary>
	/// Star layer that only lasts until the transition to normal ends; transitionToNormalComplete
	/// disposes it and sets it to null.
	/// </summary>
	protected ParallaxBG _paralaxAtmosphere;
	
	/// <summary>
	/// These four layers are used in update and dispose without a null check, so buildPools must
	/// run before either of them is called.
	/// </summary>
	protected ParallaxBG _paralax1;
	protected ParallaxBG _paralax2;
	protected ParallaxBG _paralax3;
	protected ParallaxBG _paralax4;
	
	public TGThurioBasic()
	{}

	/// <summary>
	/// The base cleanup runs first, and then each layer is disposed and its reference cleared.
	/// </summary>
	public override void dispose()
	{
		base.dispose();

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

		_paralax4.dispose();
		_paralax4 = null;
	}
	
	/// <summary>
	/// The layers scroll by the inherited _worldSpeed.x field, not by the worldSpeed argument, and
	/// they scroll before the base update runs.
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
		_paralax4.update(dt, _worldSpeed.x);

		base.update(dt, worldSpeed, distance, player, boomerang, difficulty);
	}

	/// <summary>
	/// Only passes through to the base; the level subclasses replace this with their own tuning.
	/// </summary>
	public override void changeBiome(BIOME biome)
	{
		base.changeBiome(biome);
	}
	
	/// <summary>
	/// Both tweens run for 0.25 less than the given time, so time 1.0 gives a 0.75 tween with quad
	/// easing. The atmosphere layer is used without a null check, so this must be called before
	/// transitionToNormalComplete.
	/// </summary>
	public override void transitionToNormal(float time)
	{
		World.tweener.tween(_paralaxAtmosphere.basePos, time - 0.25f, WMTweener.dict(PROPERTY.y, -750), true, "quad", 0, "def");
		World.tweener.tween(_paralax1.basePos, time - 0.25f, WMTweener.dict(PROPERTY.y, -50), true, "quad", 0, "def");
	}
	
	public override void transitionToNormalComplete()
	{
		if (_paralaxAtmosphere != null)
		{
			_paralaxAtmosphere.dispose();
			_paralaxAtmosphere = null;
		}
	}
	
	/// <summary>
	/// The layers are created after the base call, and they read the inherited _camera and
	/// _mission.
	/// </summary>
	public override void buildPools(Transform parentTransform, Envrionment env, ElementManager elementManager, WMPoint worldSpeed, Mission mission)
	{
		base.buildPools(parentTransform, env, elementManager, worldSpeed, mission);
		
		_paralaxAtmosphere = new ParallaxBG(parentTransform, _camera, "Thurio_stars_2_bg", 998, 3, 0.1f, -700, -50, 520, false, true); 
		
		_paralax1 = new ParallaxBG(parentTransform, _camera, "thurio_star_bg", 998, 3, 0.1f, -700, 700, 515, false, true); 
		
		_paralax2 = new ParallaxBG(parentTransform, _camera, "thurio_ice_landscape", 720, 4, 0.25f, -600, -100, 510, false);
		
		_paralax3 = new ParallaxBG(parentTransform, _camera, "thurio_ice_bg", 510, 5, 0.35f, -600, -100, 505, false);
		
		// The nearest layer takes its asset from the mission and uses the mission's background
		// width minus 2.
		_paralax4 = new ParallaxBG(parentTransform, _camera, _mission.backgroundAsset, _mission.backgroundAssetWidth - 2, 4, 0.65f, -600, -150, 500, false);
	}

	/// <summary>
	/// A coin flip chooses between a flat floater and a slope-up floater. With _gapEndY 400 and a
	/// random value of 0.4, the flat one is placed at y 410 and the sloped one at y 390. Pickups
	/// and obstacles are then told about the same platform.
	/// </summary>
	protected override void addPlatformToGap(float x)
	{
		WorldTile platform = null;
		if (Random.value < 0.5f)
		{
			platform = addTileAtXY(TILE_TYPE.GAP_PLATFORM, x, (_gapEndY + Random.value * 25), 15f, 700);
		}
		else
		{
			platform = addTileAtXY(TILE_TYPE.GAP_PLATFORM_SLOPE_UP, x, (_gapEndY - Random.value * 25), 15f, 700);
		}

		Debug.Log("PlatformY: " + platform.pos.y);
		_pickups.newGapPlatformGenerated(platform, _player);
		_obstacles.newGapPlatformGenerated(platform, _player);
	}

	/// <summary>
	/// The next type comes from three steps in order. If a gap just ended, the result is one right
	/// cliff end, and the flag is cleared so this happens only once. If the last tile was a trick
	/// ramp, the result is also a right cliff end. If the last tile was flat or sloped, a
	/// flat-or-slope roll decides. A null last tile and any other type give FLAT.
	/// </summary>
	protected override TILE_TYPE getNextTileType(WorldTile lastTile)
	{
		TILE_TYPE type = TILE_TYPE.FLAT;
		if ( _gapEnded )
		{
			type = TILE_TYPE.CLIFF_END_RIGHT;
			_gapEnded = false;
			Debug.Log("GAP ENDED! adding cliff end! ");
		} else if ( lastTile != null)
		{
			switch (lastTile.type)
			{
				case TILE_TYPE.TRICK_RAMP:
					{
						type = TILE_TYPE.CLIFF_END_RIGHT;
					}
					break;
				case TILE_TYPE.FLAT:
				case TILE_TYPE.SLOPE_UP:
				case TILE_TYPE.SLOPE_DOWN:
					{
						// With _flatChance 0.75, a roll of 0.8 skips flat. Then an endY of 300
						// with _maxTileY 350 gives SLOPE_DOWN. If neither height bound applies, a
						// coin flip picks the slope.
						if ( Random.value < _flatChance )
						{
							type = TILE_TYPE.FLAT;
							// A flat tile becomes a trick ramp only after a flat tile, with the
							// player on the blastboard, outside the flat transition biome, and
							// with both the special-tile distance and the trick ramp cooldown used
							// up.
							if ( lastTile.type == TILE_TYPE.FLAT &&
							    _specialTileDist <= 0 &&
							    _player.mode == PLAYER_MODE.MILES_BLASTBOARD &&
							    lastTile.endY < _maxTileY + 100 &&
							    biome != BIOME.TRANSITION_FLAT &&
							    _spawnTrickrampCooldown <= 0)
							{
								type = TILE_TYPE.TRICK_RAMP;
								// Spawning a ramp sets the special-tile distance to half its
								// maximum and the trick ramp cooldown to the full maximum.
								_specialTileDist = _specialTileDistMax * 0.5f;
								_spawnTrickrampCooldown = _specialTileDistMax;
								_debugText.setText("trickramp!");
							}
						}else if (lastTile.endY < _maxTileY)
						{
							type = TILE_TYPE.SLOPE_DOWN;
						}
						else if (lastTile.endY > _minTileY)
						{
							type = TILE_TYPE.SLOPE_UP;
						}
						else
						{
							type = Random.value < 0.5f ? TILE_TYPE.SLOPE_UP : TILE_TYPE.SLOPE_DOWN;
						}
					}
					break;
			}
		}
		return type;
	}

	/// <summary>
	/// For every enum value, this builds a set of tiles using that type's height, ramp angles,
	/// collision and asset, rendered hidden and parented under parentTransform. Types without a
	/// case keep the defaults set at the top of the loop. SET_PIECE is set to zero tiles, so no set
	/// is stored for it. Afterwards, four flat tiles are laid starting at the left edge.
	/// </summary>
	public override void buildTiles(Transform parentTransform)
	{

		foreach (TILE_TYPE TILE_TYPE in System.Enum.GetValues(typeof(TILE_TYPE)))
		{
			int tileCount = 20;
			string assetName = string.Empty;
			float rampAngleLeft = 0;
			float rampAngleRight = 0;

			float height = 255;
			float offsetY = 50;
			
			float rampStart = 0;
			float rampEnd = 1;
			
			// Only FLAT uses variations; its asset names get a suffix from _1 to _3.
			int variationCount = 0;

			TILE_COLLISION collsionType = TILE_COLLISION.GROUND;

			switch (TILE_TYPE)
			{
				case TILE_TYPE.FLAT:
					tileCount = 30;
					variationCount = 3;
					assetName = "thurio_ground_flat";
					break;
				case TILE_TYPE.SLOPE_UP:
					assetName = "thurio_ramp_up";
					rampAngleLeft = -78;
					rampAngleRight = -170;
					break;
				case TILE_TYPE.SLOPE_DOWN:
					assetName = "thurio_ramp_down";
					rampAngleLeft = 102;
					rampAngleRight = 170;
					break;
				case TILE_TYPE.CLIFF_END_LEFT:
					height = 241;
					tileCount = 6;
					rampAngleLeft = 6;
					assetName = "thurio_end_piece_left";
					break;
				case TILE_TYPE.CLIFF_END_RIGHT:
					height = 241;
					tileCount = 6;
					rampAngleLeft = 6;
					assetName = "thurio_end_piece_right";
					break;
				case TILE_TYPE.CLIFF_END_RAMP_LEFT:
					height = 254;
					tileCount = 2;
					rampAngleLeft = -35;
					rampAngleRight = -105;
					assetName = "thurio_end_piece_ramp_left";
					break;
				case TILE_TYPE.CLIFF_END_RAMP_RIGHT:
					height = 254;
					tileCount = 2;
					rampAngleLeft = 70;
					rampAngleRight = 105;
					assetName = "thurio_end_piece_ramp_right";
					break;
				case TILE_TYPE.PLATEAU_SMALL:
					height = 400;
					rampAngleLeft = -109;
					rampAngleRight = -150;
					assetName = "thurio_plateau_short";
					collsionType = TILE_COLLISION.PLATFORM;
					break;
				case TILE_TYPE.PLATEAU_LARGE:
					height = 350;
					rampAngleLeft = 123;
					rampAngleRight = 0;
					assetName = "thurio_plateau_tall";
					collsionType = TILE_COLLISION.PLATFORM;
					break;
				case TILE_TYPE.GAP_PLATFORM_SLOPE_UP:
					height = 340;
					rampAngleLeft = 105;
					rampAngleRight = -100;
					assetName = "thurio_ice_floater_2";
					rampStart = 0.25f;
					collsionType = TILE_COLLISION.PLATFORM;
					break;
				case TILE_TYPE.GAP_PLATFORM:
					height = 440;
					rampAngleLeft = 90;
					assetName = "thurio_ice_floater";
					collsionType = TILE_COLLISION.PLATFORM;
					break;
				case TILE_TYPE.GEYSER:
					rampAngleLeft = -8;
					tileCount = 2;
					assetName = "thurio_geyser";
					rampAngleRight = 0;
					break;
				case TILE_TYPE.RIVER:
					rampAngleLeft = -5;
					height = 511;
					tileCount = 2;
					assetName = "thurio_river";
					rampAngleRight = 0;
					break;
				case TILE_TYPE.TRICK_RAMP:
					rampAngleLeft = -110;
					height = 500;
					tileCount = 2;
					assetName = "thurio_ground_curl";
					rampAngleRight = -300;
					rampStart = 0.25f;
					break;		
				case TILE_TYPE.SET_PIECE:
					// A count of zero skips the block below, so this type gets no tile set and no
					// index entry.
					tileCount = 0;
					break;
			}

			if (tileCount > 0)
			{
				WorldTile[] tileSet = new WorldTile[tileCount];
				// The counter goes up before it is used, so for FLAT the assets cycle 2, 3, 1, 2,
				// 3, 1 starting with tile 0.
				int currentVariation = 1;
				for (int i = 0; i < tileCount; i++)
				{
					if (variationCount > 0)
					{
						currentVariation += 1;
						if (currentVariation > variationCount)
						{
							currentVariation = 1;
						}

						// The last argument is different for each tile: 20.00 for tile 0, 20.01
						// for tile 1, up to 20.29 for tile 29.
						tileSet[i] = new WorldTile(TILE_TYPE, collsionType, height, rampAngleRight, rampAngleLeft, offsetY, WMManifest.stringToAsset(assetName + "_" + currentVariation), string.Empty, 0, 0, 20 + 0.01f * i);
					}
					else
					{
						// Trick ramps and geysers without variations get their own tile
						// subclasses; every other type gets a plain WorldTile.
						switch (TILE_TYPE)
						{
							case TILE_TYPE.TRICK_RAMP:
								{
									tileSet[i] = new TrickRampTile(TILE_TYPE, collsionType, height, rampAngleRight, rampAngleLeft, offsetY, WMManifest.stringToAsset(assetName), string.Empty, 0, 0, 20 + 0.01f * i);
								}
								break;
							case TILE_TYPE.GEYSER:
								{
									tileSet[i] = new ThurioGeyserTile(TILE_TYPE, collsionType, height, rampAngleRight, rampAngleLeft, offsetY, WMManifest.stringToAsset(assetName), string.Empty, 0, 0, 20 + 0.01f * i);
								}
								break;							
							default:
							{
								tileSet[i] = new WorldTile(TILE_TYPE, collsionType, height, rampAngleRight, rampAngleLeft, offsetY, WMManifest.stringToAsset(assetName), string.Empty, 0, 0, 20 + 0.01f * i);
							}
								break;
						}
					}
					tileSet[i].rampStart = rampStart;
					tileSet[i].rampEnd = rampEnd;
					// Every tile is rendered once while hidden and attached to parentTransform
					// before generation starts.
					tileSet[i].renderable.visible = false;
					tileSet[i].render();
					tileSet[i].root.transform.parent = parentTransform;
				}
				
				// The index is reset to -1 when the set is stored.
				_tileIndexByType[TILE_TYPE] = -1;
				_tilesByType[TILE_TYPE] = tileSet;
			}
		}
		
		// The first tile is flat, sits at the left edge and 300 from _ground, and has ground fill.
		// The loop below adds three more flat tiles, each with fill.
		_lastTile = addTileAtXY(TILE_TYPE.FLAT, _leftEdge, _ground - 300, 20, 700);
		addGroundFillToTile(_lastTile, 0, 0);

		for (int i = 0; i < 3; i++)
		{
			_lastTile = addTileToEnd(_lastTile, TILE_TYPE.FLAT, 0, 1000);
			addGroundFillToTile(_lastTile, 0, 0);
		}	
	}
}
