/*
 * Builds and runs a Calpurnia side-scrolling level: it fills pools of ground tiles with Calpurnia
 * art, chooses the next tile type, and scrolls several sky and land parallax layers plus a
 * slow-moving planet. A darkness overlay follows the player, and its alpha is eased toward a
 * target that creeps upward over time. That easing only runs once `transitionToNormalComplete` has
 * switched `_autoAdjustDark` on, and the game-over handler switches it off and fades the overlay
 * out. `buildPools` must run before `update`, `transitionToNormal` or `dispose`, because those use
 * the layers, planet and overlay it creates without checking them for null.
 */
using System;
using UnityEngine;

public class TGCalpurniaBasic : TileGenerator
{
	/// <summary>
	/// Ceiling for `_targetDarkAlpha`; a target above it is clamped back each update.
	/// </summary>
	protected float _maxDarkAlpha;
	/// <summary>
	/// Floor for `_targetDarkAlpha`. `updateDarness` resets it to 0.35 in the open, 0.85 under a
	/// ceiling, and 0 while the player glows.
	/// </summary>
	protected float _minDarkAlpha;
	/// <summary>
	/// Alpha the overlay is eased toward. It grows by `_darknessMult` per second and is clamped to
	/// the min/max range.
	/// </summary>
	protected float _targetDarkAlpha;
	/// <summary>
	/// Darkening rate per second. At 0.02, the target rises from 0.35 to the 0.97 cap in (0.97 -
	/// 0.35) / 0.02 = 31 seconds.
	/// </summary>
	protected float _darknessMult;

	protected CalpurniaPlanet _planet;

	protected ParallaxBG _paralaxAtmosphere;
	protected ParallaxBG _paralax1;
	protected SpecialParallaxBG _paralax2;
	protected ParallaxBG _paralax3;

	/// <summary>
	/// Last seen value of `_underCeiling`, so the floor is changed only when the ceiling state
	/// flips.
	/// </summary>
	protected bool _underCeilingDark;
	protected bool _autoAdjustDark;
	protected bool _spawnLights;

	/// <summary>
	/// Full-screen darkness element. Its alpha is 0 from `buildPools` until automatic adjustment
	/// starts.
	/// </summary>
	protected Element _dark;

	//=====================================================
	// SETUP AND DISPOSE
	//=====================================================
	public TGCalpurniaBasic() : base()
	{
		// The listener stays registered from construction until `dispose` removes it.
		RalnoTec.instance.dispatcher.addEventListener(EVENT.EVENT_GAME_OVER, _onGameOver);
		_underCeilingDark = false;
		_autoAdjustDark = false;

		_maxDarkAlpha = 0.97f;
		_minDarkAlpha = 0.35f;
		_targetDarkAlpha = 0.35f;
		_darknessMult = 0.02f;
		_spawnLights = true;
	}

	public override void dispose()
	{
		base.dispose();

		// The upper sky layer may already have been disposed and nulled by
		// `transitionToNormalComplete`, hence the null check; the other layers are kept for the
		// generator's whole life.
		if (_paralaxAtmosphere != null)
		{
			_paralaxAtmosphere.dispose();
			_paralaxAtmosphere = null;
		}
		_paralax1.dispose(); _paralax1 = null;
		_paralax2.dispose(); _paralax2 = null;
		_paralax3.dispose(); _paralax3 = null;
		_planet = null;

		RalnoTec.instance.dispatcher.removeEventListener(EVENT.EVENT_GAME_OVER, _onGameOver);
	}

	protected virtual void _onGameOver(WMEvent pEvent)
	{
		_autoAdjustDark = false;
		// Fades the overlay to fully clear over one second. Clearing `_autoAdjustDark` first stops
		// `updateDarness` from pulling alpha back toward its target during the fade.
		World.tweener.tween(_dark.renderable, 1f, WMTweener.dict(
				PROPERTY.alpha, 0
			), true, "quad");
	}

	//=====================================================
	// UPDATE AND LOGIC
	//=====================================================
	public override void update(float dt, WMPoint worldSpeed, float distance, Player player, Boomerang boomerang, float difficulty)
	{
		if (_paralaxAtmosphere != null) {
			_paralaxAtmosphere.update(dt, _worldSpeed.x);
		}
		_paralax1.update(dt, _worldSpeed.x);
		_paralax2.update(dt, _worldSpeed.x);
		_paralax3.update(dt, _worldSpeed.x);

		// The planet drifts left at 5% of world speed, so it appears far behind the parallax
		// layers.
		_planet.pos.x -= worldSpeed.x * dt * 0.05f;
		// Vertical position is tied to the camera and to the lower sky layer's base position, so
		// the planet moves with that layer when `transitionToNormal` tweens it.
		_planet.pos.y = _camera.pos.y - 200f + _paralax1.basePos.y;

		// The overlay is centred on the player every frame.
		_dark.pos.x = player.pos.x;
		_dark.pos.y = player.pos.y;

		updateDarness(dt);

		base.update(dt, worldSpeed, distance, player, boomerang, difficulty);    // LAST so _player has updated
	}

	protected virtual void updateDarness(float dt) {
		// The ceiling state is only read when it changes; afterwards the auto-adjust branch keeps
		// the floor in sync on every frame.
		if (_underCeilingDark != _underCeiling) {
			_underCeilingDark = _underCeiling;
			if (_underCeilingDark) {
				_minDarkAlpha = 0.85f;
			} else {
				_minDarkAlpha = 0.35f;
			}
		}
		
		if (_autoAdjustDark) {
			// The target rises steadily, so without events that reset it the screen grows darker
			// toward `_maxDarkAlpha`.
			_targetDarkAlpha += dt * _darknessMult;

			// While the player glows, both floor and target drop to zero, so darkness fades fully;
			// when the glow ends the floor returns to 0.85 under a ceiling, else 0.35.
			if (_player.glow) {
				_minDarkAlpha = 0;
				_targetDarkAlpha = 0;
			} else {
				// The floor follows the ceiling state: 0.85 under a ceiling, otherwise 0.35.
				_minDarkAlpha = _underCeilingDark ? 0.85f : 0.35f;
			}
			// The target is clamped to the ceiling first and then to the floor, so the floor wins
			// if both apply.
			if (_targetDarkAlpha > _maxDarkAlpha) {
				_targetDarkAlpha = _maxDarkAlpha;
			}
			if (_targetDarkAlpha < _minDarkAlpha) {
				_targetDarkAlpha = _minDarkAlpha;
			}

			// Alpha moves by `dt` per frame, which is 1.0 per second, and snaps to the target once
			// within 0.05. For example, from 0.35 toward 0.85 at dt 0.016 it takes about 31 frames
			// to get within 0.05, then snaps.
			if (_dark.renderable.alpha != _targetDarkAlpha) {
				if (Mathf.Abs(_dark.renderable.alpha - _targetDarkAlpha) < 0.05f) {
					_dark.renderable.alpha = _targetDarkAlpha;
				} else if (_dark.renderable.alpha > _targetDarkAlpha) {
					_dark.renderable.alpha -= dt;
				} else if (_dark.renderable.alpha < _targetDarkAlpha) {
					_dark.renderable.alpha += dt;
				}
			}
		}
	}

	//=====================================================
	// BIOME CHANGING
	//=====================================================
	public override void changeBiome( BIOME biome )
	{
		base.changeBiome( biome );
	}

	public override void transitionToNormal(float time)
	{
		// Both sky tweens run 0.25 seconds shorter than the transition, so they finish before
		// `transitionToNormalComplete` is called.
		World.tweener.tween(_paralaxAtmosphere.basePos, time-0.25f, WMTweener.dict(
			PROPERTY.y, -750
		), true, "quad");
		World.tweener.tween(_paralax1.basePos, time-0.25f, WMTweener.dict(
			PROPERTY.y, -50
		), true, "quad");
	}

	public override void transitionToNormalComplete()
	{
		// The upper sky is no longer needed once the transition ends. Disposing and nulling it
		// here is why `update` and `dispose` null-check it.
		if (_paralaxAtmosphere != null)
		{
			_paralaxAtmosphere.dispose();
			_paralaxAtmosphere = null;
		}
		// From here on, `updateDarness` starts easing the overlay toward its target.
		_autoAdjustDark = true;
	}

	//=====================================================
	// BUILD
	//=====================================================
	public override void buildPools(Transform parentTransform, Envrionment env, ElementManager elementManager, WMPoint worldSpeed, Mission mission)
	{
		base.buildPools(parentTransform, env, elementManager, worldSpeed, mission);

		// The base pools must exist first; these layers and the planet use the `_camera` and
		// `_elementManager` set up there.
		_paralaxAtmosphere = new ParallaxBG(parentTransform, _camera, "calpurnia_upper_sky", 998, 3, 0.1f, -700, -50, 525, false, true);
		_paralax1 = new ParallaxBG(parentTransform, _camera, "calpurnia_lower_sky", 998, 3, 0.1f, -700, 700, 520, false, true);
		_paralax2 = new SpecialParallaxBG(parentTransform, _camera, "calpurnia_bg_land_1", "calpurnia_bg_land_starport", 998, 4, 0.25f, -600, 0, 510, false, false);
		_paralax3 = new ParallaxBG(parentTransform, _camera, "calpurnia_midground_1", 998, 4, 0.4f, -600, 50, 500, false, false);
		_planet = _elementManager.addElement<CalpurniaPlanet>( new CalpurniaPlanet( ASSET.NONE, "tidal_wave", 800, -700, 515, 0, 0, 0, 1, 1, 1, 0, true ) );

		_dark = _elementManager.addElement<Element>( new Element( ASSET.calandra_darkness, string.Empty, 0, 0, 10, 0, 0, 0, 1, 12, 12, 0 ) );
		// The overlay starts invisible; only auto-adjust or the tutorial raise it.
		_dark.renderable.alpha = 0;
	}

	protected override void addPlatformToGap(float x)
	{
		WorldTile plat = null;

		float rand = UnityEngine.Random.value;
		// The platform sits at the gap's end height plus 0 to 25 random units, with a thickness of
		// 700.
		plat = addTileAtXY(TILE_TYPE.GAP_PLATFORM, x, _gapEndY + UnityEngine.Random.value * 25, 15, 700);
		Debug.Log("PlatformY: " + plat.pos.y);
		// The pickup and obstacle generators are told about each new platform so they can place
		// items on it.
		_pickups.newGapPlatformGenerated(plat, _player);
		_obstacles.newGapPlatformGenerated(plat, _player);
	}

	protected override TILE_TYPE getNextTileType(WorldTile lastTile)
	{
		// Any last tile type not handled below (cliff ends, gap platforms, a null last tile) is
		// followed by flat ground.
		TILE_TYPE next = TILE_TYPE.FLAT;

		// A finished gap is always closed with a right-hand cliff end, whatever the last tile was.
		if (_gapEnded) {
			next = TILE_TYPE.CLIFF_END_RIGHT;
			_gapEnded = false;

			Debug.Log("GAP ENDED! adding cliff end! ");

		} else if (lastTile != null) {
			switch (lastTile.type) {
			// A trick ramp is always followed by a cliff end.
			case TILE_TYPE.TRICK_RAMP:
				next = TILE_TYPE.CLIFF_END_RIGHT;
				break;

			case TILE_TYPE.FLAT:
			case TILE_TYPE.SLOPE_UP:
			case TILE_TYPE.SLOPE_DOWN:
				if (UnityEngine.Random.value < _flatChance) {
					next = TILE_TYPE.FLAT;
					// A flat tile can become a trick ramp only when every condition holds: the
					// last tile was flat, the special-tile distance has run out, the player is on
					// the blastboard, the last tile ends below `_maxTileY` + 100, the biome is not
					// a flat transition, and the ramp cooldown is over.
					if (lastTile.type == TILE_TYPE.FLAT && _specialTileDist <= 0 && _player.mode == PLAYER_MODE.MILES_BLASTBOARD && lastTile.endY < _maxTileY + 100 && biome != BIOME.TRANSITION_FLAT && _spawnTrickrampCooldown <= 0) {
						next = TILE_TYPE.TRICK_RAMP;
						// After a ramp, the next special tile can come after half the usual
						// distance, while another ramp must wait the full distance.
						_specialTileDist = _specialTileDistMax * 0.5f;
						_spawnTrickrampCooldown = _specialTileDistMax;
						_debugText.setText("trickramp!");
					}
				} else if (lastTile.endY < _maxTileY) {
					next = TILE_TYPE.SLOPE_DOWN;
				} else if (lastTile.endY > _minTileY) {
					next = TILE_TYPE.SLOPE_UP;
				} else {
					next = (UnityEngine.Random.value < 0.5f) ? TILE_TYPE.SLOPE_UP : TILE_TYPE.SLOPE_DOWN;
				}
				break;
			}
		}

		return next;
	}

	public override void buildTiles(Transform parentTransform)
	{
		// Builds one reusable pool per tile type. Types that fall to the default case get `total`
		// 0 and no pool.
		foreach (TILE_TYPE num in Enum.GetValues(typeof(TILE_TYPE)))
		{
			int total = 20;
			string art = string.Empty;
			float yOffset = 0;
			float rotationZ = 0;
			float tileWidth = 255;  // tile width
			float thickness = 50; // tile height
			float defaultY = 30;
			float rampStart = 0;
			float rampEnd = 1;
			int variations = 0;
			TILE_COLLISION collisionType = TILE_COLLISION.GROUND;

			switch (num)
			{
			case TILE_TYPE.FLAT:
				yOffset = defaultY;
				total = 30;
				variations = 3;
				art = "calpurnia_ground_flat";
				break;

			case TILE_TYPE.SLOPE_UP:
				art = "calpurnia_ramp_up";
				yOffset = -78 + defaultY;
				rotationZ = -167;
				break;

			case TILE_TYPE.SLOPE_DOWN:
				art = "calpurnia_ramp_down";
				yOffset = 92 + defaultY;
				rotationZ = 167;
				break;

			case TILE_TYPE.CLIFF_END_LEFT:
				tileWidth = 237;
				total = 6;
				yOffset = 9 + defaultY;
				art = "calpurnia_end_piece_left";
				break;

			case TILE_TYPE.CLIFF_END_RIGHT:
				tileWidth = 237;
				total = 6;
				yOffset = 9 + defaultY;
				art = "calpurnia_end_piece_right";
				break;

			case TILE_TYPE.CLIFF_END_RAMP_LEFT:
				tileWidth = 254;
				total = 2;
				yOffset = -35;
				rotationZ = -105;
				art = "calpurnia_end_piece_ramp_left";
				break;

			case TILE_TYPE.CLIFF_END_RAMP_RIGHT:
				tileWidth = 254;
				total = 2;
				yOffset = 70 + defaultY;
				rotationZ = 105;
				art = "calpurnia_end_piece_ramp_right";
				break;

			case TILE_TYPE.GAP_PLATFORM:
				tileWidth = 440;
				yOffset = 147 + defaultY;
				art = "calpurnia_platform_piller_3";
				collisionType = TILE_COLLISION.PLATFORM;
				break;

			case TILE_TYPE.TRICK_RAMP:
				yOffset = -96 + defaultY;
				tileWidth = 427;
				total = 2;
				art = "calpurnia_trick_ramp";
				rotationZ = -300;
				rampStart = 0.25f;
				break;

			default:
				total = 0;
				break;
			}

			// The tiles are made hidden and parented under `parentTransform`.
			if (total > 0)
			{
				WorldTile[] tiles = new WorldTile[total];

				// `variation` is incremented before use, so with 3 variations the art suffixes run
				// 2, 3, 1, 2, 3, 1, and so on.
				int variation = 1;

				for (int i = 0; i < total; i++)
				{
					if (variations > 0) {
						variation ++;
						if (variation > variations) {
							variation = 1;
						}
						tiles[i] = new WorldTile( num, collisionType, tileWidth, rotationZ, yOffset, thickness, WMManifest.stringToAsset( art + "_" + variation ), string.Empty, 0, 0, 20 + 0.01f * i, 0, 0, 0, 1, 0, 0, 0, true ); 
				
					} else {
						switch (num) {
						case TILE_TYPE.TRICK_RAMP:
							tiles[i] = new TrickRampTile( num, collisionType, tileWidth, rotationZ, yOffset, thickness, WMManifest.stringToAsset( art ), string.Empty, 0, 0, 20 + 0.01f * i, 0, 0, 0, 1, 0, 0, 0, true );
							break;
						case TILE_TYPE.GEYSER:
							tiles[i] = new CalandraGeyser( num, collisionType, tileWidth, rotationZ, yOffset, thickness, WMManifest.stringToAsset( art ), string.Empty, 0, 0, 20 + 0.01f * i, 0, 0, 0, 1, 0, 0, 0, true );
							break;

						default:
							tiles[i] = new WorldTile( num, collisionType, tileWidth, rotationZ, yOffset, thickness, WMManifest.stringToAsset( art ), string.Empty, 0, 0, 20 + 0.01f * i, 0, 0, 0, 1, 0, 0, 0, true ); 
					
							break;
						}
					}
					tiles[i].rampStart = rampStart;
					tiles[i].rampEnd = rampEnd;
					tiles[i].renderable.visible = false;
					tiles[i].render();
					tiles[i].root.transform.parent = parentTransform;

					// About one flat tile in five gets a light post, placed -50 to +50 units
					// around the tile. Because tiles are pooled, the post stays with that tile
					// each time it is reused.
					if (_spawnLights) {
					if (tiles[i].type == TILE_TYPE.FLAT) {
						if (UnityEngine.Random.value < 0.2f) {
							tiles[i].addElement<Element>(new Element( ASSET.calpurnia_light_post, string.Empty, UnityEngine.Random.value * 100.0f - 50, -100, -17, 0, 0, 0, 1, 0, 0, 0 ) );
						}
					}
					}
				}

				// Setting the index to -1 and storing the array registers the pool for this tile
				// type.
				_tileIndexByType[num] = -1;
				_tilesByType[num] = tiles;
			}
		}

		// preset tile arrangemnt
		_lastTile = addTileAtXY( TILE_TYPE.FLAT, _leftEdge, _ground - 300, 20, 700 );
		// Lays one flat tile at the left edge, then three more after it, each with ground fill
		// beneath it.
		addGroundFillToTile( _lastTile );
		for (int i = 0; i < 3; i++) {
			_lastTile = addTileToEnd( _lastTile, TILE_TYPE.FLAT, 0, 1000 );
			addGroundFillToTile( _lastTile );
		}
	}

	protected override void makeGroundFills(Transform parentTransform)
	{
		_groundFills = new ElementPool();
		// 75 pooled rock fillers are created, and then every filler's scale is reset to 1.
		_groundFills.buildPool(typeof(PooledWorldElement), parentTransform, 75, "calpurnia_rock_filler_", 2, _leftEdge - 100, 0, 30, 0.01f);

		foreach (PooledWorldElement elem in _groundFills.pool) {
			elem.renderable.scaleX = elem.renderable.scaleY = 1.0f;
		}
	}

	protected override void makePickupGenerator(Transform parentTransform, ElementManager elementManager, WMPoint worldSpeed, Mission mission)
	{
		// Calpurnia-specific generators are created with a reference back to this tile generator,
		// and their entities are built under the same parent.
		_pickups = new CalpurniaPickupGenerator( this, elementManager, worldSpeed, mission );
		_pickups.buildEntities( parentTransform );
	}

	protected override void makeObstacleGenerator(Transform parentTransform, ElementManager elementManager, WMPoint worldSpeed, Mission mission)
	{
		_obstacles = new CalpurniaObstacleGenerator( this, elementManager, worldSpeed, mission );
		_obstacles.buildEntities( parentTransform );
	}
}
