/*
 * Builds and runs a simulated-space level on top of the base tile generator. It scrolls two
 * background layers and uses sim tile art without ground fill. When the base generator would place
 * flat ground, it may swap in a geyser instead. While the player rides the merc normally, it
 * spawns runs of boost rings over lengthened gaps and checks each active ring for the player
 * touching it. Ring spawning and geyser placement are gated by distance counters that shrink with
 * world speed, and `buildPools` must run before `update` or `dispose` use the layers and ring
 * pool.
 */
using System;
using UnityEngine;

public class TGSpaceSim : TileGenerator
{
	// components
	protected ParallaxBG _paralax1;
	protected SimParallaxBG _paralax2;

	protected ElementPool _boostRingsPool;

	// data
	protected float _boostRingSpawnDist;
	/// <summary>
	/// Distance left before another ring run may start. It only counts down while no ring is active
	/// and is re-rolled when rings are placed.
	/// </summary>
	protected float _boostRingSpawnDistMax;

	/// <summary>
	/// Distance-based cooldown between geysers. It shrinks by `dt * worldSpeed.x` and is set to
	/// 2000 per geyser.
	/// </summary>
	protected float _spawnGeyserCooldown;

	//=====================================================
	// SETUP AND DISPOSE
	//=====================================================
	public TGSpaceSim() : base()
	{
		_splitPathDistMax = 2000;
		_boostRingSpawnDist = _boostRingSpawnDistMax = 20000;
		_spawnGeyserCooldown = 0;
	}

	public override void dispose()
	{
		// Own resources are disposed before `base.dispose`.
		_paralax1.dispose(); _paralax1 = null;
		_paralax2.dispose(); _paralax2 = null;
		_boostRingsPool.dispose(); _boostRingsPool = null;
		base.dispose();
	}

	//=====================================================
	// UPDATE AND LOGIC
	//=====================================================
	public override void update(float dt, WMPoint worldSpeed, float distance, Player player, Boomerang boomerang, float difficulty)
	{
		_paralax1.update(dt, _worldSpeed.x);
		// The sim layer receives the whole speed point, while the other layer receives only its x
		// component.
		_paralax2.update(dt, worldSpeed);
		base.update(dt, worldSpeed, distance, player, boomerang, difficulty);

		// Boost rings are neither checked nor counted down during the tutorial.
		if (!_tutorial) {
			updateBoostRing(dt, player);
		}
	}

	protected override void updateSpawnCooldowns (float dt, WMPoint worldSpeed)
	{
		base.updateSpawnCooldowns (dt, worldSpeed);

		// The cooldown counts down by distance travelled, not by time.
		_spawnGeyserCooldown -= dt * worldSpeed.x;
	}

	//=====================================================
	// BIOME CHANGING
	//=====================================================
	public override void changeBiome(BIOME biome) {
		base.changeBiome(biome);
	}

	//=====================================================
	// BUILD
	//=====================================================
	protected override TILE_TYPE getNextTileType(WorldTile lastTile)
	{
		// Starts from the base generator's choice and can only turn a flat tile into a geyser.
		TILE_TYPE next = base.getNextTileType(lastTile);

		if (next == TILE_TYPE.FLAT) {
			// A geyser is considered once the special-tile distance is down to its last quarter.
			if (biome != BIOME.TRANSITION_FLAT && !_splitPath && _specialTileDist <= _specialTileDistMax * 0.25f && _mode == TILE_MODE.MERC ) {
				if (_player.mode == PLAYER_MODE.MILES_BLASTBOARD || _player.mode == PLAYER_MODE.MILES_ON_MERC_NORMAL) {
					if (_spawnGeyserCooldown <= 0) {
						// Placing a geyser resets the special-tile distance and starts a 2000-unit
						// cooldown.
						_specialTileDist = _specialTileDistMax;
						_spawnGeyserCooldown = 2000;
						next = TILE_TYPE.GEYSER;
						Debug.Log ("Makin a geyser!");
					}
				}
			}
		}

		return next;
	}
	public override void buildPools(Transform parentTransform, Envrionment env, ElementManager elementManager, WMPoint worldSpeed, Mission mission)
	{
		base.buildPools(parentTransform, env, elementManager, worldSpeed, mission);

		_paralax1 = new ParallaxBG(parentTransform, _camera, "sim_space_bg_", 1023, 3, 0.05f, -600, 0, 515, true, true);
		_paralax2 = new SimParallaxBG(parentTransform, _elementManager, _camera, _leftEdge, _rightEdge);

		_boostRingsPool = new ElementPool();
		_boostRingsPool.buildPool(typeof(BoostRing), parentTransform, 3, string.Empty, 0, _leftEdge - 100, 0, 4, 0.01f);
	}

	protected override WorldTile addTileAtXY(TILE_TYPE type, float x, float y, float z, float thickness = 700)
	{
		WorldTile tile = base.addTileAtXY(type, x, y, z, thickness);

		return tile;
	}

	protected override WorldTile addTileToEnd(WorldTile lastTile, TILE_TYPE type, float defaultX, float thickness = 700)
	{
		WorldTile curr = base.addTileToEnd(lastTile, type, defaultX, thickness);

		return curr;
	}

	protected override void startGap()
	{
		// The special-feature flag stops the same tile from getting a second ring run.
		if (_player.mode == PLAYER_MODE.MILES_ON_MERC_NORMAL && _boostRingSpawnDist <= 0 && !_lastTile.hasSpecialFeature ) {
			// The gap is widened to 2560 to 3072 units before `base.startGap` runs.
			_gapDist = 2560 + UnityEngine.Random.value * 512;
			_lastTile.hasSpecialFeature = true;
			addBoostRings(_lastTile);
		}
		base.startGap();
	}

	protected virtual void addBoostRings(WorldTile tile)
	{
		// Places every ring in the pool in a row: with 3 rings, at 455, 1105 and 1755 units past
		// the tile's x, and 300 units less in y than the tile.
		for (int i = 0; i < _boostRingsPool.pool.Length; i++) {
			BoostRing ring = _boostRingsPool.getNext() as BoostRing;
			Debug.Log ("ADDING BOOST RINGS");
			_setSpawnModeNone( 850 );
			ring.reset();
			ring.pos.x = tile.pos.x + 455 + i * 650;
			ring.pos.y = tile.pos.y - 300 - i * 0;

			(_pickups as SimPickupGenerator).boostRing( ring );
			(_obstacles as SimObstacleGenerator).boostRing( ring );

			addWorldObject(ring);
			// This is overwritten on each pass; the last value is 50% to 100% of the maximum,
			// which is 10000 to 20000 for 20000.
			_boostRingSpawnDist = _boostRingSpawnDistMax * 0.5f + UnityEngine.Random.value * _boostRingSpawnDistMax * 0.5f;
		}
	}

	protected virtual void updateBoostRing(float dt, Player player)
	{
		if (_player.mode == PLAYER_MODE.MILES_ON_MERC_NORMAL) {
			// The flag ends up true only when no ring in the pool is active, so the spawn
			// countdown runs only between ring runs.
			bool anyActive = true;
			foreach (BoostRing boostr in _boostRingsPool.pool) {
				if (boostr.active) {
					anyActive = false;
					_workPoint.toPoint(boostr.pos);
					_workPoint.subtractPoint(_player.pos);
					// A ring is hit when the player is within its `hitRange`. A hit explodes the
					// ring, spawns sparkle and ring particles, dispatches the boost-ring event and
					// plays the powerup sound.
					if (_workPoint.length <= boostr.hitRange) {
						boostr.explode();
						ConstantsApp.spawnSimpleParticle(player.pos.x, player.pos.y, 5, SIMPLE_PARTICLE_TYPE.POWERUP_SPARKLE, 15);
						ConstantsApp.spawnSimpleParticle(player.pos.x, player.pos.y, 5, SIMPLE_PARTICLE_TYPE.POWERUP_RING, 1);
						ConstantsApp.spawnSimpleParticle(player.pos.x, player.pos.y, 5, SIMPLE_PARTICLE_TYPE.SCHWING_RAY, 1);
						RalnoTec.instance.dispatcher.dispatchEvent( WMEvent.EventWithKeysAndObjects(EVENT.EVENT_BOOST_RING) ); 
						RalnoTec.instance.sound.playClip("powerup", 1.0f, true, false);
					}
				}
			}
			if (anyActive) {
				_boostRingSpawnDist -= dt * _worldSpeed.x;
			}
		}
	}

	public override void buildTiles(Transform parentTransform)
	{
		foreach (TILE_TYPE num in Enum.GetValues(typeof(TILE_TYPE)))
		{
			// Ten tiles per type unless a case overrides it; types that fall to the default case
			// get no pool.
			int total = 10;
			string art = string.Empty;
			float yOffset = 0;
			float rotationZ = 0;
			float tileWidth = 360;  // tile width
			float thickness = 50; // tile height
			float defaultY = -10;
			float rampStart = 0;
			float rampEnd = 1;
			int variations = 0;
			TILE_COLLISION collisionType = TILE_COLLISION.GROUND;

			switch (num)
			{
			case TILE_TYPE.FLAT:
				total = 30;
				variations = 3;
				art = "sim_ground";
				yOffset = defaultY;
				break;

			case TILE_TYPE.CLIFF_END_LEFT:
			// Both cliff ends share the same short ground art.
			case TILE_TYPE.CLIFF_END_RIGHT:
				total = 6;
				tileWidth = 210;
				art = "sim_ground_short_1";
				yOffset = defaultY;
				break;

			case TILE_TYPE.SLOPE_UP:
				tileWidth = 585;
				art = "sim_ramp_up";
				yOffset = -82 + defaultY;
				rotationZ = -168;
				rampStart = 0.25f;
				rampEnd = 0.6f;
				break;

			case TILE_TYPE.SLOPE_DOWN:
				tileWidth = 667;
				art = "sim_ramp";
				yOffset = 81 + defaultY;
				rotationZ = 171;
				rampStart = 0.5f;
				rampEnd = 0.75f;
				break;

			case TILE_TYPE.GAP_PLATFORM:
				tileWidth = 240;
				yOffset = 0 + defaultY;
				art = "sim_circular_platform";
				collisionType = TILE_COLLISION.PLATFORM;
				break;

			case TILE_TYPE.GEYSER:
				yOffset = -40;
				total = 2;
				art = "sim_beam_base";
				rotationZ = 0;
				break;

			case TILE_TYPE.TRICK_RAMP:
				yOffset = -130 + defaultY;
				tileWidth = 530;
				total = 2;
				art = "sim_trick_ramp";
				rotationZ = -225;
				rampStart = 0.4f;
				break;

			default:
				total = 0;
				break;
			}

			if (total > 0)
			{
				WorldTile[] tiles = new WorldTile[total];

				int variation = 1;

				for (int i = 0; i < total; i++)
				{
					// Only flat tiles have variations. Because `variation` is incremented before
					// use, the suffixes cycle 2, 3, 1.
					if (variations > 0) {
						variation ++;
						if (variation > variations) {
							variation = 1;
						}
						tiles[i] = new SimWorldTile( num, collisionType, tileWidth, rotationZ, yOffset, thickness, WMManifest.stringToAsset( art + "_" + variation ), string.Empty, 0, 0, 20 + 0.01f * i, 0, 0, 0, 1, 0, 0, 0 ); 
					
					} else {
						switch (num) {

						case TILE_TYPE.TRICK_RAMP:
							tiles[i] = new TrickRampTile( num, collisionType, tileWidth, rotationZ, yOffset, thickness, WMManifest.stringToAsset( art ), string.Empty, 0, 0, 20 + 0.01f * i, 0, 0, 0, 1, 0, 0, 0, true );
							break;
						case TILE_TYPE.GEYSER:
							tiles[i] = new SimGeyserTile( num, collisionType, tileWidth, rotationZ, yOffset, thickness, WMManifest.stringToAsset( art ), string.Empty, 0, 0, 20 + 0.01f * i, 0, 0, 0, 1, 0, 0, 0, true );
							break;

						default:
							// Every type without its own class uses `SimWorldTile`, created with
							// one argument fewer than the other tile classes.
							tiles[i] = new SimWorldTile( num, collisionType, tileWidth, rotationZ, yOffset, thickness, WMManifest.stringToAsset( art ), string.Empty, 0, 0, 20 + 0.01f * i, 0, 0, 0, 1, 0, 0, 0 ); 
					
							break;
						}
					}
					tiles[i].rampStart = rampStart;
					tiles[i].rampEnd = rampEnd;
					tiles[i].renderable.visible = false;
					tiles[i].render();
					tiles[i].root.transform.parent = parentTransform;
				}

				// Setting the index to -1 and storing the array registers the pool for this tile
				// type.
				_tileIndexByType[num] = -1;
				_tilesByType[num] = tiles;
			}
		}

		// preset tile arrangemnt
		_lastTile = addTileAtXY( TILE_TYPE.FLAT, _leftEdge, _ground - 300, 20, 700 );
		// The ground-fill calls do nothing here because `addGroundFillToTile` returns immediately.
		addGroundFillToTile( _lastTile );
		for (int i = 0; i < 3; i++) {
			_lastTile = addTileToEnd( _lastTile, TILE_TYPE.FLAT, 0, 1000 );
			addGroundFillToTile( _lastTile );
		}
	}

	protected override void specialTileUpdate(WorldTile tile, float dt, WMPoint worldSpeed)
	{
		base.specialTileUpdate( tile, dt, worldSpeed );

		// The geyser acts only within a quarter of its width from its centre. With the default
		// width of 360, that means within 90 units horizontally, and only in merc normal mode.
		if (tile.type == TILE_TYPE.GEYSER && _player.mode == PLAYER_MODE.MILES_ON_MERC_NORMAL && Mathf.Abs(_player.pos.x - tile.pos.x) < tile.width * 0.25f ) {
			_player.overGeyser( tile.pos.y, 350, 365, true );
		}
	}

	protected override void makePickupGenerator(Transform parentTransform, ElementManager elementManager, WMPoint worldSpeed, Mission mission)
	{
		_pickups = new SimPickupGenerator( this, elementManager, worldSpeed, mission );
		_pickups.buildEntities( parentTransform );
	}

	protected override void makeObstacleGenerator(Transform parentTransform, ElementManager elementManager, WMPoint worldSpeed, Mission mission)
	{
		_obstacles = new SimObstacleGenerator( this, elementManager, worldSpeed, mission );
		_obstacles.buildEntities( parentTransform );
	}

	protected override void makeGroundFills(Transform parentTransform)
	{
		// An empty pool is kept so that `_groundFills` is set, even though no fill is ever added.
		_groundFills = new ElementPool();
	}

	protected override void addGroundFillToTile(WorldTile tile, float offsetX = 0, float offsetY = 0)
	{
		return;
	}
}
