using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of every tile generator: keeps the chain of ground tiles scrolling left and growing on the
/// right (gaps, plateaus, split paths, set pieces, loops, ziplines and beak tweak poles), owns the
/// pickup and obstacle generators and the tutorial checker, and answers floor and ceiling queries.
/// Subclasses build the tile pools in buildTiles and pick tile types in getNextTileType.
/// </summary>
public class TileGenerator
{
	#region Vars

	// Biomes the timer picks from; TRANSITION_FLAT is only set from outside.
	private static readonly BIOME[] _BIOMES = { BIOME.BALANCED, BIOME.FLAT, BIOME.CLIFFS, BIOME.HILLS };

	protected Dictionary<TILE_TYPE, WorldTile[]> _tilesByType;
	protected Dictionary<TILE_TYPE, int> _tileIndexByType;
	protected WorldTile _lastTile;

	protected float _leftEdge, _rightEdge;
	protected float _ground, _ceiling;
	protected float _maxTileY, _minTileY;

	protected BIOME _biome;
	protected float _biomeDistance;
	protected TILE_MODE _mode;

	protected float _gapChance, _flatChance, _plateauChance;
	protected float _gapCooldown, _gapCooldownMax, _gapBaseDist, _gapRandDist;
	protected float _gapDist;
	protected float _gapEndY;
	protected bool _gapEnded;

	protected float _specialTileDist, _specialTileDistMax;
	protected float _spawnTrickrampCooldown, _spawnSplitPathCooldown, _spawnBeakTweakCooldown, _spawnLoopCooldown;
	protected bool _splitPath;
	protected float _splitPathDistMax;
	protected bool _useBeakTweak;

	protected Player _player;
	protected PickupGenerator _pickups;
	protected ObstacleGenerator _obstacles;
	protected ElementPool _groundFills;
	protected Envrionment _envrionment;
	protected ElementManager _elementManager;
	protected WMPoint _worldSpeed;
	protected Mission _mission;
	protected WMCamera _camera;
	protected WMPoint _cameraOffset;
	protected float _unitsToMeters;
	protected bool _tutorial;
	protected bool _underCeiling;
	protected WMPoint _workPoint;
	protected TextElement _debugText;

	private List<WorldTile> _activeTiles;
	private List<PooledWorldElement> _worldObjects;
	private List<SetPiece> _setPieces;
	private ElementPool _ziplines, _loops, _beakTweakPoles;
	private Zipline _zipline;
	private TutorialProgressChecker _tutorialChecker;
	private WorldTile _floorTile;
	private float _playerCeiling;
	private bool _inGap;
	private BIOME _lastBiome;
	private float _biomeTravelled;
	private float _splitPathDist;
	private TILE_SPAWN_MODE _spawnMode;
	private float _spawnModeNoneDist;

	#endregion

	#region Init

	/// <summary>
	/// Sets the bounds and defaults the subclass constructors read or replace. The biome starts
	/// off TRANSITION_FLAT so the fly-in's changeBiome(TRANSITION_FLAT) runs.
	/// </summary>
	public TileGenerator()
	{
		_tilesByType = new Dictionary<TILE_TYPE, WorldTile[]>();
		_tileIndexByType = new Dictionary<TILE_TYPE, int>();
		_activeTiles = new List<WorldTile>();
		_worldObjects = new List<PooledWorldElement>();
		_workPoint = new WMPoint(0, 0, 0);

		// The player runs at x 0; tiles spawn past the right edge and are culled past the left.
		_leftEdge = -700;
		_rightEdge = 1200;
		// y grows downward: the ceiling is the top line, the ground the pit line below all tiles.
		// A slope may still climb about 170 from _maxTileY, so the highest ground (-370) stays
		// below boost flight's floor (-400) and a board double jump from it rises in full under
		// the rider's ceiling clamp (-862.5). The ground puts the lowest tile height below
		// TGCalandraWave's highest (_ceiling + 700), and a body falling into a pit past y 0.
		_ceiling = -1000;
		_ground = 150;
		_maxTileY = _ceiling + 800;
		_minTileY = _ground - 300;

		_biome = _lastBiome = BIOME.BALANCED;
		_mode = TILE_MODE.MERC;
		_unitsToMeters = 128;
		_gapCooldownMax = 5;
		_specialTileDistMax = 3000;
		_splitPathDistMax = 1000;
		_useBeakTweak = true;
	}

	public void setCamera(WMCamera camera, WMPoint cameraOffset)
	{
		_camera = camera;
		// Kept by reference: subclasses tween World's own offset point to move the camera.
		_cameraOffset = cameraOffset;
	}

	public void setUnitsToMeters(float utm)
	{
		_unitsToMeters = utm;
		_pickups.setUnitsToMeters(utm);
	}

	/// <summary>
	/// Base pools run first in every override, so _camera, _mission and the generators exist
	/// before the subclass pools; ground fills must exist before buildTiles.
	/// </summary>
	public virtual void buildPools(Transform parentTransform, Envrionment env, ElementManager elementManager, WMPoint worldSpeed, Mission mission)
	{
		_envrionment = env;
		_elementManager = elementManager;
		_worldSpeed = worldSpeed;
		_mission = mission;

		makeGroundFills(parentTransform);
		makePickupGenerator(parentTransform, elementManager, worldSpeed, mission);
		makeObstacleGenerator(parentTransform, elementManager, worldSpeed, mission);

		_ziplines = new ElementPool();
		_ziplines.buildPool(typeof(Zipline), parentTransform, 3, string.Empty, 0, _leftEdge - 100, 0, 15);
		_loops = new ElementPool();
		_loops.buildPool(typeof(Loop), parentTransform, 3, string.Empty, 0, _leftEdge - 100, 0, 19);
		_beakTweakPoles = new ElementPool();
		_beakTweakPoles.buildPool(typeof(BeakTweakPole), parentTransform, 3, string.Empty, 0, _leftEdge - 100, 0, 10);

		_tutorialChecker = new TutorialProgressChecker();

		_debugText = new TextElement(string.Empty, FONT.MilesFontGreen);
		_debugText.renderable.visible = false;
		_debugText.render();

		// Set pieces wait hidden (SetPiece starts invisible) until the run reaches their distance.
		_setPieces = new List<SetPiece>();
		if (mission.glyphSetPieces != null)
		{
			_setPieces.AddRange(mission.glyphSetPieces);
		}
		if (mission.collectableSetpieces != null)
		{
			_setPieces.AddRange(mission.collectableSetpieces);
		}
		if (mission.type == MISSION_TYPE.DISTANCE)
		{
			_setPieces.Add(mission.endSetpiece);
		}
	}

	/// <summary>
	/// Subclasses fill _tilesByType and lay the start strip.
	/// </summary>
	public virtual void buildTiles(Transform parentTransform)
	{
	}

	protected virtual void makeGroundFills(Transform parentTransform)
	{
		_groundFills = new ElementPool();
		_groundFills.buildPool(typeof(PooledWorldElement), parentTransform, 75, "thurio_snow_wall_", 2, _leftEdge - 100, 0, 30, 0.01f);
	}

	protected virtual void makePickupGenerator(Transform parentTransform, ElementManager elementManager, WMPoint worldSpeed, Mission mission)
	{
		_pickups = new PickupGenerator(this, elementManager, worldSpeed, mission);
		_pickups.buildEntities(parentTransform);
	}

	protected virtual void makeObstacleGenerator(Transform parentTransform, ElementManager elementManager, WMPoint worldSpeed, Mission mission)
	{
		_obstacles = new ObstacleGenerator(this, elementManager, worldSpeed, mission);
		_obstacles.buildEntities(parentTransform);
	}

	/// <summary>
	/// Mission set pieces are left to Mission.dispose, and active pooled objects to the
	/// ElementManager that updates them.
	/// </summary>
	public virtual void dispose()
	{
		_pickups.dispose();
		_pickups = null;
		_obstacles.dispose();
		_obstacles = null;

		_groundFills.dispose();
		_groundFills = null;
		_ziplines.dispose();
		_ziplines = null;
		_loops.dispose();
		_loops = null;
		_beakTweakPoles.dispose();
		_beakTweakPoles = null;

		foreach (WorldTile[] tiles in _tilesByType.Values)
		{
			foreach (WorldTile tile in tiles)
			{
				tile.dispose();
			}
		}
		_tilesByType = null;
		_tileIndexByType = null;
		_activeTiles = null;
		_worldObjects = null;
		_setPieces = null;

		_tutorialChecker.dispose();
		_tutorialChecker = null;
		_debugText.dispose();
		_debugText = null;
		_workPoint.dispose();
		_workPoint = null;

		_lastTile = null;
		_floorTile = null;
		_zipline = null;
		_player = null;
		_envrionment = null;
		_elementManager = null;
		_worldSpeed = null;
		_mission = null;
		_camera = null;
		_cameraOffset = null;
	}

	#endregion

	#region Getters

	public float tileCeiling
	{
		get { return _ceiling; }
	}

	public float ground
	{
		get { return _ground; }
	}

	public float leftEdge
	{
		get { return _leftEdge; }
	}

	public float rightEdge
	{
		get { return _rightEdge; }
	}

	public float playerCeiling
	{
		get { return _playerCeiling; }
	}

	public float gapEndY
	{
		get { return _gapEndY; }
	}

	public bool inGap
	{
		get { return _inGap; }
	}

	public BIOME biome
	{
		get { return _biome; }
	}

	/// <summary>
	/// Distance travelled since the biome last really changed; repeated calls of changeBiome with
	/// the same biome do not reset it.
	/// </summary>
	public float biomeDistance
	{
		get { return _biomeTravelled; }
	}

	public bool tutorial
	{
		get { return _tutorial; }
	}

	/// <summary>
	/// A mode swap ends any TRANSITION_FLAT stretch and applies the new mode's biome values.
	/// </summary>
	public TILE_MODE mode
	{
		get { return _mode; }
		set
		{
			_mode = value;
			changeBiome(BIOME.BALANCED);
		}
	}

	#endregion

	#region Update

	public virtual void update(float dt, WMPoint worldSpeed, float distance, Player player, Boomerang boomerang, float difficulty)
	{
		_player = player;

		updateSpawnCooldowns(dt, worldSpeed);
		_updateBiome(dt, worldSpeed);

		// Tiles are plain elements, so they are scrolled, updated and drawn here. The last tile
		// stays, since a gap wider than the screen is measured from it.
		for (int i = _activeTiles.Count - 1; i >= 0; i--)
		{
			WorldTile tile = _activeTiles[i];
			tile.pos.x -= worldSpeed.x * dt;
			tile.update(dt);
			specialTileUpdate(tile, dt, worldSpeed);
			if (tile.pos.x + tile.rightX < _leftEdge && tile != _lastTile)
			{
				tile.renderable.visible = false;
				_activeTiles.RemoveAt(i);
			}
			tile.render();
		}

		// World objects scroll themselves; past the left edge, or when a particle's life is out,
		// they go back to their pool.
		for (int i = _worldObjects.Count - 1; i >= 0; i--)
		{
			PooledWorldElement obj = _worldObjects[i];
			if (obj.pos.x + obj.leftEdgeOffset < _leftEdge || (obj is PooledParticle && ((PooledParticle)obj).life <= 0))
			{
				obj.active = false;
				obj.renderable.visible = false;
				obj.render();
				_elementManager.removeElement(obj);
				_worldObjects.RemoveAt(i);
			}
		}

		_updateSpecials();

		_playerCeiling = getCeiling(player.pos.x, player.pos.y);
		_underCeiling = _playerCeiling > _ceiling;

		if (_spawnModeNoneDist > 0)
		{
			_spawnModeNoneDist -= dt * worldSpeed.x;
			if (_spawnModeNoneDist <= 0)
			{
				_applySpawnMode(_spawnMode);
			}
		}

		_extendTiles(distance);

		_pickups.update(dt, distance, player, boomerang, difficulty);
		_obstacles.update(dt, distance, player, boomerang, difficulty);

		if (_tutorial)
		{
			_tutorialChecker.update(dt, _player, _obstacles, _pickups);
			// Envrionment answers with tutorialEnd, which clears _tutorial, so this is sent once.
			if (_tutorialChecker.complete)
			{
				RalnoTec.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.EVENT_TUTORIAL_END));
			}
		}
	}

	/// <summary>
	/// Cooldowns count distance travelled, except the gap cooldown, which counts seconds.
	/// </summary>
	protected virtual void updateSpawnCooldowns(float dt, WMPoint worldSpeed)
	{
		float travelled = dt * worldSpeed.x;
		_specialTileDist -= travelled;
		_spawnTrickrampCooldown -= travelled;
		_spawnSplitPathCooldown -= travelled;
		_spawnBeakTweakCooldown -= travelled;
		_spawnLoopCooldown -= travelled;
		_gapCooldown -= dt;
	}

	/// <summary>
	/// The travelled distance restarts whenever _biome differs from the last frame's. Once it
	/// passes _biomeDistance a new biome is picked, except in TRANSITION_FLAT, which Envrionment
	/// and the mode setter end.
	/// </summary>
	private void _updateBiome(float dt, WMPoint worldSpeed)
	{
		if (_biome != _lastBiome)
		{
			_lastBiome = _biome;
			_biomeTravelled = 0;
		}
		_biomeTravelled += dt * worldSpeed.x;

		if (_biomeTravelled > _biomeDistance && _biome != BIOME.TRANSITION_FLAT)
		{
			changeBiome(_BIOMES[(int)(Random.value * 3.99f)]);
			_biomeTravelled = 0;
		}
	}

	/// <summary>
	/// Calls SetPiece.specialUpdate; subclasses add their geyser and river handling.
	/// </summary>
	protected virtual void specialTileUpdate(WorldTile tile, float dt, WMPoint worldSpeed)
	{
		if (tile is SetPiece)
		{
			((SetPiece)tile).specialUpdate(_player);
		}
	}

	/// <summary>
	/// Loops and ziplines are taken on the blastboard, poles on the merc, when the player comes
	/// within their hit range. A zipline carries the player along its line until its far end.
	/// </summary>
	private void _updateSpecials()
	{
		foreach (Loop loop in _loops.pool)
		{
			if (loop.active && !loop.looping && _player.mode == PLAYER_MODE.MILES_BLASTBOARD && _playerWithin(loop.pos, loop.hitRange))
			{
				loop.startLoop();
				_player.trickLoop(loop);
				RalnoTec.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.EVENT_LOOP_START));
			}
		}

		foreach (BeakTweakPole pole in _beakTweakPoles.pool)
		{
			if (pole.active && !pole.grabbed && _player.mode == PLAYER_MODE.MILES_ON_MERC_NORMAL && _playerWithin(pole.pos, pole.hitRange))
			{
				pole.grab();
				_player.beakTweak(pole.pos);
				RalnoTec.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.EVENT_BEAK_TWEAK_START));
			}
		}

		if (_zipline != null)
		{
			// A hit or death mid-line leaves the zipline without the end event.
			if (_player.mode != PLAYER_MODE.MILES_BLASTBOARD_ZIPLINE)
			{
				_zipline = null;
			}
			else if (_player.pos.x > _zipline.pos.x + _zipline.width)
			{
				_zipline = null;
				RalnoTec.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.EVENT_ZIPLINE_END));
			}
			else
			{
				// The player hangs 50 below the line.
				_player.pos.y = _zipline.getLineY(_player.pos.x) + 50;
			}
		}
		else
		{
			foreach (Zipline zipline in _ziplines.pool)
			{
				if (zipline.active && _player.mode == PLAYER_MODE.MILES_BLASTBOARD && _playerWithin(zipline.pos, zipline.hitRange))
				{
					zipline.grab();
					_zipline = zipline;
					// Envrionment puts the player on the zipline.
					RalnoTec.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.EVENT_ZIPLINE_START));
					break;
				}
			}
		}
	}

	private bool _playerWithin(WMPoint pos, float range)
	{
		_workPoint.toPoint(pos);
		_workPoint.subtractPoint(_player.pos);
		return _workPoint.length < range;
	}

	#endregion

	#region Generation

	/// <summary>
	/// Grows the chain until its right end, or the far side of the current gap, passes the right
	/// edge. Due set pieces come first, then a possible gap, then a normal tile.
	/// </summary>
	private void _extendTiles(float distance)
	{
		while (_lastTile.pos.x + _lastTile.rightX + (_inGap ? _gapDist : 0) < _rightEdge)
		{
			bool afterGap = _inGap;
			if (_inGap)
			{
				_inGap = false;
				_gapEnded = true;
			}
			else
			{
				SetPiece piece = _dueSetPiece(distance);
				if (piece != null)
				{
					_addSetPiece(piece);
					continue;
				}

				// Gaps open only from plain ground, outside split paths.
				if (_gapCooldown <= 0 && !_splitPath && Random.value < _gapChance &&
				    (_lastTile.type == TILE_TYPE.FLAT || _lastTile.type == TILE_TYPE.SLOPE_UP || _lastTile.type == TILE_TYPE.SLOPE_DOWN))
				{
					_gapDist = _gapBaseDist + Random.value * _gapRandDist;
					addCliffEndLeft();
					startGap();
					_gapCooldown = _gapCooldownMax;

					// One platform per full 1024 of gap, evenly spaced.
					int platforms = (int)(_gapDist / 1024);
					for (int i = 1; i <= platforms; i++)
					{
						addPlatformToGap(_lastTile.pos.x + _lastTile.rightX + _gapDist * i / (platforms + 1));
					}
					continue;
				}
			}

			TILE_TYPE type = getNextTileType(_lastTile);
			// A gap opened with a ramp closes with a ramp where the world has one.
			if (type == TILE_TYPE.CLIFF_END_RIGHT && _lastTile.type == TILE_TYPE.CLIFF_END_RAMP_LEFT && _tilesByType.ContainsKey(TILE_TYPE.CLIFF_END_RAMP_RIGHT))
			{
				type = TILE_TYPE.CLIFF_END_RAMP_RIGHT;
			}

			WorldTile tile = addTileToEnd(_lastTile, type, _rightEdge, 1000);
			if (afterGap)
			{
				// The far side starts _gapDist on, at the gap's end height.
				tile.pos.x += _gapDist;
				tile.pos.y = _gapEndY + tile.offsetY;
			}
			_lastTile = tile;
			processNewEndTile(tile);

			if (!afterGap && (_splitPath || tile.type == TILE_TYPE.FLAT))
			{
				_addFeature(tile);
			}
		}
	}

	private SetPiece _dueSetPiece(float distance)
	{
		if (_splitPath)
		{
			return null;
		}
		foreach (SetPiece piece in _setPieces)
		{
			// The end piece is due spawnDist metres before the mission distance, the others at
			// their spawnDist.
			float spawnAt = piece == _mission.endSetpiece ? _mission.distance - piece.spawnDist : piece.spawnDist;
			if (!piece.spawned && distance / _unitsToMeters >= spawnAt)
			{
				return piece;
			}
		}
		return null;
	}

	private void _addSetPiece(SetPiece piece)
	{
		piece.pos.x = _lastTile.pos.x + _lastTile.rightX - piece.leftX;
		piece.pos.y = _lastTile.endY;
		piece.renderable.visible = true;
		piece.spawned = true;
		_activeTiles.Add(piece);

		foreach (WorldTile tile in piece.tiles)
		{
			addGroundFillToTile(tile, piece.pos.x, piece.pos.y);
		}

		_pickups.newSetpieceGenerated(piece, _player);
		_obstacles.newSetpieceGenerated(piece, _player);
		_lastTile = piece;
	}

	/// <summary>
	/// While a split path runs every new tile gets a raised platform over it; otherwise a new flat
	/// tile carries at most one extra: a loop, the start of a split path, or a plateau.
	/// </summary>
	private void _addFeature(WorldTile tile)
	{
		if (_splitPath)
		{
			WorldTile upper = addTileAtXY(TILE_TYPE.GAP_PLATFORM, tile.pos.x, tile.endY - 300, 15, 700);
			upper.isSplitPathTile = true;
			tile.hasSpecialFeature = true;
			_pickups.makePickupsUnderTile(upper, _player);

			_splitPathDist -= tile.width;
			_splitPath = _splitPathDist > 0;
		}
		else if (_mission.useLoop && _mode == TILE_MODE.BLASTBOARD && _spawnLoopCooldown <= 0 && _specialTileDist <= 0 && biome != BIOME.TRANSITION_FLAT)
		{
			Loop loop = (Loop)_loops.getNext();
			loop.pos.x = tile.pos.x;
			loop.pos.y = tile.endY;
			addWorldObject(loop);
			tile.hasSpecialFeature = true;

			_spawnLoopCooldown = _specialTileDistMax * 2;
			_specialTileDist = _specialTileDistMax;
			_pickups.loop(loop);
			_obstacles.loop(loop);
		}
		else if (_mission.useSplitPath && _spawnSplitPathCooldown <= 0 && biome != BIOME.TRANSITION_FLAT)
		{
			_splitPath = true;
			_splitPathDist = _splitPathDistMax;
			_spawnSplitPathCooldown = _specialTileDistMax * 2;
		}
		else if (_tilesByType.ContainsKey(TILE_TYPE.PLATEAU_SMALL) && Random.value < _plateauChance)
		{
			WorldTile plateau = addTileAtXY(Random.value < 0.5f ? TILE_TYPE.PLATEAU_SMALL : TILE_TYPE.PLATEAU_LARGE, tile.pos.x, tile.endY - 150, 25, 700);
			tile.hasSpecialFeature = true;
			_pickups.newPlateauGenerated(plateau, _player);
			_obstacles.newPlateauGenerated(plateau, _player);
		}
	}

	/// <summary>
	/// After a gap, or after a trick ramp, a right cliff end follows; flat, slope and set piece
	/// tiles lead to a flat tile (sometimes a trick ramp) or a slope that keeps the track between
	/// _maxTileY and _minTileY.
	/// </summary>
	protected virtual TILE_TYPE getNextTileType(WorldTile lastTile)
	{
		TILE_TYPE type = TILE_TYPE.FLAT;
		if (_gapEnded)
		{
			type = TILE_TYPE.CLIFF_END_RIGHT;
			_gapEnded = false;
		}
		else if (lastTile != null)
		{
			switch (lastTile.type)
			{
				case TILE_TYPE.TRICK_RAMP:
					type = TILE_TYPE.CLIFF_END_RIGHT;
					break;
				case TILE_TYPE.FLAT:
				case TILE_TYPE.SLOPE_UP:
				case TILE_TYPE.SLOPE_DOWN:
					if (Random.value < _flatChance)
					{
						type = TILE_TYPE.FLAT;
						if (lastTile.type == TILE_TYPE.FLAT &&
						    _specialTileDist <= 0 &&
						    _player.mode == PLAYER_MODE.MILES_BLASTBOARD &&
						    lastTile.endY < _maxTileY + 100 &&
						    biome != BIOME.TRANSITION_FLAT &&
						    _spawnTrickrampCooldown <= 0)
						{
							type = TILE_TYPE.TRICK_RAMP;
							_specialTileDist = _specialTileDistMax * 0.5f;
							_spawnTrickrampCooldown = _specialTileDistMax;
							_debugText.setText("trickramp!");
						}
					}
					else if (lastTile.endY < _maxTileY)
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
					break;
			}
		}
		return type;
	}

	/// <summary>
	/// Runs for every tile appended to the chain, the far side of a gap included.
	/// </summary>
	protected virtual void processNewEndTile(WorldTile tile)
	{
		_envrionment.newTileGenerated(tile);
		addGroundFillToTile(tile);
		_pickups.newTileGenerated(tile, _player);
		_obstacles.newTileGenerated(tile, _player);

		switch (tile.type)
		{
			case TILE_TYPE.TRICK_RAMP:
				_pickups.trickRamp(tile);
				_obstacles.trickRamp(tile);
				break;
			case TILE_TYPE.GEYSER:
				_pickups.geyser(tile);
				_obstacles.geyser(tile);
				break;
			case TILE_TYPE.RIVER:
				_pickups.river(tile);
				_obstacles.river(tile);
				break;
		}
	}

	/// <summary>
	/// Ends the chain with a left cliff end (a ramp half the time where the world has one); the gap
	/// then runs at that end's height, no higher than _maxTileY.
	/// </summary>
	protected virtual void addCliffEndLeft()
	{
		TILE_TYPE type = TILE_TYPE.CLIFF_END_LEFT;
		if (Random.value < 0.5f && _tilesByType.ContainsKey(TILE_TYPE.CLIFF_END_RAMP_LEFT))
		{
			type = TILE_TYPE.CLIFF_END_RAMP_LEFT;
		}
		_lastTile = addTileToEnd(_lastTile, type, _rightEdge, 1000);
		_envrionment.newTileGenerated(_lastTile);

		_gapEndY = _lastTile.endY;
		if (_gapEndY < _maxTileY)
		{
			_gapEndY = _maxTileY;
		}
		addGroundFillToTile(_lastTile, 0, 0);
	}

	/// <summary>
	/// Runs right after addCliffEndLeft with _gapDist chosen. On the blastboard a zipline may span
	/// the gap; on the merc a beak tweak pole may stand over its middle.
	/// </summary>
	protected virtual void startGap()
	{
		_inGap = true;
		bool isZipline = false;
		float gapX = _lastTile.pos.x + _lastTile.rightX;

		if (_mode == TILE_MODE.BLASTBOARD)
		{
			Zipline zipline = (Zipline)_ziplines.getNext();
			if (Random.value < zipline.spawnChance)
			{
				isZipline = true;
				zipline.setup(_gapDist);
				zipline.pos.x = gapX;
				zipline.pos.y = _gapEndY - 300;
				addWorldObject(zipline);
				_pickups.zipline(zipline);
				_obstacles.zipline(zipline);
			}
		}
		else if (_useBeakTweak && _mission.useBeakTweak && _spawnBeakTweakCooldown <= 0)
		{
			BeakTweakPole pole = (BeakTweakPole)_beakTweakPoles.getNext();
			pole.pos.x = gapX + _gapDist * 0.5f;
			pole.pos.y = _gapEndY - 200;
			addWorldObject(pole);
			_spawnBeakTweakCooldown = _specialTileDistMax;
			_pickups.beakTweakPole(pole);
			_obstacles.beakTweakPole(pole);
		}

		_pickups.startGap(_lastTile, _player, _gapDist, isZipline);
		_obstacles.startGap(_lastTile, _player, _gapDist, isZipline);
	}

	/// <summary>
	/// A floating platform inside the gap, centred on x, up to 25 below the gap's end height.
	/// </summary>
	protected virtual void addPlatformToGap(float x)
	{
		WorldTile platform = addTileAtXY(TILE_TYPE.GAP_PLATFORM, x, _gapEndY + Random.value * 25, 15, 700);
		_pickups.newGapPlatformGenerated(platform, _player);
		_obstacles.newGapPlatformGenerated(platform, _player);
	}

	/// <summary>
	/// Takes the next pooled tile of the type round-robin and shows it centred on x, with its start
	/// surface at y. It touches no player, pickup or obstacle, since buildTiles calls it.
	/// </summary>
	protected virtual WorldTile addTileAtXY(TILE_TYPE type, float x, float y, float z, float thickness = 700)
	{
		WorldTile tile = _takeTile(type, thickness);
		tile.pos.to(x, y + tile.offsetY, z);
		return tile;
	}

	/// <summary>
	/// The new tile abuts lastTile and starts at its end height; defaultX is used when there is no
	/// last tile.
	/// </summary>
	protected virtual WorldTile addTileToEnd(WorldTile lastTile, TILE_TYPE type, float defaultX, float thickness = 700)
	{
		WorldTile tile = _takeTile(type, thickness);
		if (lastTile != null)
		{
			tile.pos.x = lastTile.pos.x + lastTile.rightX - tile.leftX;
			tile.pos.y = lastTile.endY + tile.offsetY;
		}
		else
		{
			tile.pos.x = defaultX;
			tile.pos.y = _ground - 300 + tile.offsetY;
		}
		return tile;
	}

	private WorldTile _takeTile(TILE_TYPE type, float thickness)
	{
		_tileIndexByType[type] = (_tileIndexByType[type] + 1) % _tilesByType[type].Length;
		WorldTile tile = _tilesByType[type][_tileIndexByType[type]];
		tile.reset();
		tile.thickness = thickness;
		tile.hasSpecialFeature = false;
		tile.isSplitPathTile = false;
		tile.renderable.visible = true;
		if (!_activeTiles.Contains(tile))
		{
			_activeTiles.Add(tile);
		}
		return tile;
	}

	/// <summary>
	/// Puts the next filler under the tile; offsets carry a set piece's position for its children.
	/// </summary>
	protected virtual void addGroundFillToTile(WorldTile tile, float offsetX = 0, float offsetY = 0)
	{
		if (!tile.needsGroundFill)
		{
			return;
		}
		PooledWorldElement fill = _groundFills.getNext();
		fill.pos.x = tile.pos.x + offsetX;
		fill.pos.y = tile.pos.y + offsetY + fill.renderable.height * 0.5f;
		addWorldObject(fill);
	}

	/// <summary>
	/// Shows the object and has the ElementManager update it with the world speed until it passes
	/// the left edge (plus its leftEdgeOffset).
	/// </summary>
	protected void addWorldObject(PooledWorldElement obj)
	{
		obj.worldSpeed = _worldSpeed;
		obj.active = true;
		obj.renderable.visible = true;
		if (!_worldObjects.Contains(obj))
		{
			_worldObjects.Add(obj);
			_elementManager.addElement(obj);
		}
	}

	/// <summary>
	/// As addWorldObject; the particle also goes back when its life runs out.
	/// </summary>
	protected void addParticle(PooledParticle p)
	{
		addWorldObject(p);
	}

	#endregion

	#region Biomes

	/// <summary>
	/// Sets the biome's length, gap and tile chances; the mode picks between blastboard and merc
	/// values.
	/// </summary>
	public virtual void changeBiome(BIOME biome)
	{
		_biome = biome;
		_biomeDistance = 10000;
		_gapCooldownMax = 5;
		_gapBaseDist = 512;
		_gapRandDist = 1024;

		switch (_biome)
		{
			case BIOME.TRANSITION_FLAT:
				setTransitionFlatBiome();
				break;
			case BIOME.BALANCED:
				_flatChance = 0.75f;
				_plateauChance = 0.25f;
				if (_mode == TILE_MODE.BLASTBOARD)
				{
					_gapChance = 0.1f;
					_gapRandDist = 0;
				}
				else
				{
					_gapChance = 0.55f;
				}
				break;
			case BIOME.FLAT:
				_flatChance = 0.9f;
				_plateauChance = 0.05f;
				if (_mode == TILE_MODE.BLASTBOARD)
				{
					_gapChance = 0.1f;
					_gapRandDist = 0;
				}
				else
				{
					_gapChance = 0.4f;
				}
				break;
			case BIOME.CLIFFS:
				_gapChance = 0.65f;
				_flatChance = 0.1f;
				_plateauChance = 0.1f;
				_gapCooldownMax = 0.25f;
				_gapBaseDist = 1024;
				_gapRandDist = 2048;
				break;
			case BIOME.HILLS:
				_gapChance = 0.1f;
				_flatChance = 0.2f;
				_plateauChance = 0;
				_gapRandDist = 0;
				break;
		}
		_gapCooldown = _gapCooldownMax;
		Debug.Log("[TileGenerator](changeBiome) changing biome to " + _biome + " / " + _mode);
	}

	/// <summary>
	/// Flat, gap-free ground; only the chances change, so the caller's distances stay.
	/// </summary>
	protected void setTransitionFlatBiome()
	{
		_gapChance = 0;
		_flatChance = 1;
		_plateauChance = 0;
	}

	public virtual void transitionToNormal(float time)
	{
	}

	public virtual void transitionToNormalComplete()
	{
	}

	#endregion

	#region Tutorial and spawning

	/// <summary>
	/// Pickup and obstacle spawning stays off while the tutorial runs.
	/// </summary>
	public virtual void tutorialStart()
	{
		_tutorial = true;
		_tutorialChecker.tutorialStart(_player, _obstacles, _pickups);
	}

	/// <summary>
	/// Runs for every mission, after the tutorial or straight after the fly-in: spawning starts
	/// and the starting flat stretch ends.
	/// </summary>
	public void tutorialEnd()
	{
		_tutorial = false;
		if (_mission.tutorial == TUTORIAL_TYPE.GLOW)
		{
			_pickups.setGlowUnlock(true);
		}
		setObstaclePickupSpawning(TILE_SPAWN_MODE.OBSTACLES);
		changeBiome(BIOME.BALANCED);
	}

	/// <summary>
	/// NONE stops both, PICKUPS spawns pickups only, OBSTACLES spawns obstacles as well as pickups.
	/// </summary>
	public void setObstaclePickupSpawning(TILE_SPAWN_MODE mode)
	{
		_spawnMode = mode;
		_applySpawnMode(mode);
	}

	/// <summary>
	/// Holds all spawning off for dist units of travel, then restores the mode set before.
	/// </summary>
	protected void _setSpawnModeNone(float dist)
	{
		_spawnModeNoneDist = dist;
		_applySpawnMode(TILE_SPAWN_MODE.NONE);
	}

	private void _applySpawnMode(TILE_SPAWN_MODE mode)
	{
		_pickups.mode = mode == TILE_SPAWN_MODE.NONE ? PICKUP_SPAWN_MODE.NONE : PICKUP_SPAWN_MODE.NORMAL;
		_obstacles.setMode(mode == TILE_SPAWN_MODE.OBSTACLES ? OBSTACLE_SPAWN_MODE.NORMAL : OBSTACLE_SPAWN_MODE.NONE);
	}

	#endregion

	#region Floor and ceiling

	/// <summary>
	/// Highest valid surface at x for a body at y, or _ground over a gap. A platform counts when
	/// the body is more than 40 above it, a solid tile while the body is within its thickness
	/// below the surface; a set piece answers for its own tiles.
	/// </summary>
	public float getFloor(float x, float y)
	{
		float floor = _ground;
		_floorTile = null;
		foreach (WorldTile tile in _activeTiles)
		{
			if (x > tile.pos.x + tile.leftX && x < tile.pos.x + tile.rightX)
			{
				float tileFloor = tile.getFloor(x, y);
				bool valid;
				if (tile is SetPiece)
				{
					valid = tileFloor != 0;
				}
				else if (tile.colType == TILE_COLLISION.PLATFORM)
				{
					valid = tileFloor > y + 40;
				}
				else
				{
					valid = y < tileFloor + tile.thickness;
				}
				if (valid && tileFloor < floor)
				{
					floor = tileFloor;
					_floorTile = tile;
				}
			}
		}
		return floor;
	}

	/// <summary>
	/// _ceiling, or the lowest set piece roof above the body. A body below the pit line (a player
	/// hidden while respawning) is under no roof, or a set piece's ground would hold it down there.
	/// </summary>
	public float getCeiling(float x, float y)
	{
		float ceiling = _ceiling;
		foreach (WorldTile tile in _activeTiles)
		{
			if (tile is SetPiece && y < _ground && x > tile.pos.x + tile.leftX && x < tile.pos.x + tile.rightX)
			{
				ceiling = Mathf.Max(ceiling, ((SetPiece)tile).getCeiling(x, y));
			}
		}
		return ceiling;
	}

	/// <summary>
	/// The chain tile (or whole set piece) whose surface getFloor picks, or null over a gap.
	/// </summary>
	public WorldTile getTileBelow(float x, float y)
	{
		getFloor(x, y);
		return _floorTile;
	}

	/// <summary>
	/// Called every frame of a respawn: the player waits hidden (floor 0) until ground is under it.
	/// </summary>
	public void spawnPlayerAboveGround()
	{
		float floor = getFloor(_player.pos.x, -10000);
		_player.respawn(_floorTile != null ? floor : 0);
	}

	/// <summary>
	/// A player who is dying or ending the level plays that out at the pit line instead of
	/// respawning.
	/// </summary>
	public void playerHitGround()
	{
		if (_player.mode != PLAYER_MODE.DIE && _player.mode != PLAYER_MODE.END_LEVEL && _player.mode != PLAYER_MODE.END_LEVEL_LORETTA)
		{
			_player.respawn(0);
		}
	}

	#endregion
}
