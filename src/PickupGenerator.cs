/*
 * Spawns collectible pickups around the generated world and moves, collects and retires them.
 * Tile, gap, setpiece and obstacle callbacks from the rest of the game place patterns of pickups
 * through the make* helpers. Each helper takes an object from the _pickups pool and registers it
 * in the fixed 30-slot _activePickups array through addPickup. Pattern choice for gaps, land,
 * boost and intro spawns draws from one weighted random table, which the constructor fills under
 * the key _PICKUP_WEIGHT. buildEntities must run before any spawn, and update(dt, ...) ticks the
 * cooldown timers and then processes the active pickups. Collecting a pickup raises particles,
 * sound, events and stored counters, and dispose tears everything down.
 */
using UnityEngine;
using System;

/** Randomly generates pickups around tiles. */
public class PickupGenerator
{
	// Cloud key.
	private const string _PICKUP_WEIGHT = "pickup_type";
	// Max float value for randomizing pickups.
	private const float _PICKUP_RANDOMNESS = 25f;

	// Manager reference.
	protected  ElementManager	_elementManager;
	// Tile generator reference.
	protected  TileGenerator	_tileGenerator;
	// Pool of pickups.
	protected  AnimatedElementPool	_pickups;
	// Tutorial Powerup.
	protected  TutorialPowerup	_powerupTutorial;
	/// <summary>
	/// Distance in meters from the last updatePickupTimers call, computed as distance divided by
	/// _unitsToMeters; it stops updating once a distance mission is within 20 m of its goal.
	/// </summary>
	protected  float			_currentDistance;

	// Timer for spawning powerups on the ground.
	protected  float _powerupTimer;
	// Max time to spawn powerups on the ground.
	protected  float _powerupTimerMax;
	// Timer for spawning pickup lines on land tiles.
	protected  float _landPickupSpawnTimer;
	// Timer to wait before spawning pickup lines.
	protected  float _landPickupSpawnedDelay;
	// Timer for spawning the boost pickup design.
	protected  float _powerupPickupTimer;
	// Max time to spawn boost pickup design.
	protected  float _powerupPickupTimerMax;
	// Timer for spawning intro pickup designs.
	protected  float _introPickupTimer;
	// Max time to spawn intro pickup designs.
	protected  float _introPickupTimerMax;
	/// <summary>
	/// World units per meter, 128 by default and replaceable through setUnitsToMeters; for example
	/// 12800 units of distance read as 100 m.
	/// </summary>
	protected  float _unitsToMeters;

	// Currently active pickups.
	protected  Pickup[]	_activePickups;
	// Add point calcs.
	protected  WMPoint	_workPoint;
	// World speed.
	protected  WMPoint	_worldSpeed;
	// Last tile generated.
	protected  WorldTile	_lastTile;

	// Has the player collected the tutorial pickup?
	protected bool _playerCollectedTutorialPowerup;
	// Current mission.
	protected  Mission	_mission;
	// Number of pickups collected for Mission Collectables.
	private int	_missionPickupsCollected;
	// Max number of pickups collected for Mission Collectables.
	private int	_missionPickupsMax;
	// Pickups arc over gaps.
	protected  bool	pickupsSpawnedOverGap;
	// Pickup sound throttle delay.
	protected  float	_pickupSoundDelay;

	// Current pickup mode.
	public  PICKUP_SPAWN_MODE	mode;

	// VO timer so that they're not spammy.
	protected  float	_voTimer;
	// Powerup unlock flags
	protected  bool		_heatrayUnlocked;
	/// <summary>
	/// The boost, heat ray and shield flags are read from SaveData once, in the constructor, so an
	/// unlock made later in the same run is not seen by makePowerup.
	/// </summary>
	protected  bool		_boostUnlocked;
	protected  bool		_shieldUnlocked;
	protected  bool		_glowUnlocked;
	/// <summary>
	/// Set to 1.5 by trickRamp and loop, 1 by beakTweakPole and 0.5 by geyser and river. While it
	/// is above zero, updatePickupTimers returns before ticking the land timers, which freezes
	/// them. It does not block spawn calls directly.
	/// </summary>
	protected float		_globalSpawnDelay;	// stop all pickup spawns are setpieces are generated.

	/** Constructs the pickup generator. */
	public PickupGenerator(TileGenerator tileGenerator, ElementManager elementManager, WMPoint worldSpeed, Mission mission)
	{
		_mission = mission;
		_playerCollectedTutorialPowerup = false;
		// Snapshot of the unlock state; makePowerup chooses which powerups can appear from these
		// flags alone.
		_heatrayUnlocked = SaveData.instance.itemUnlocked(UNLOCK_ITEM.HEAT_RAY);
		_boostUnlocked = SaveData.instance.itemUnlocked(UNLOCK_ITEM.BOOST);
		_shieldUnlocked = SaveData.instance.itemUnlocked(UNLOCK_ITEM.SHIELD);
		// Glow starts locked whatever is saved; only setGlowUnlock changes it.
		_glowUnlocked = false;
		_unitsToMeters = 128f;
		pickupsSpawnedOverGap = false;

		_worldSpeed = worldSpeed;
		_elementManager = elementManager;
		_tileGenerator = tileGenerator;
		_workPoint = new WMPoint();
		_missionPickupsCollected = 0;
		_globalSpawnDelay = 0f;
		_voTimer = 0;

		// The land timer starts at 1 s, so newTileGenerated can place its first land pattern only
		// after about a second of ticked time, once the value reaches zero.
		_landPickupSpawnTimer = 1f;
		_landPickupSpawnedDelay = 0f;
		// Both the intro and the boost countdowns start full, so their first pattern comes one
		// full interval after the player enters that mode.
		_introPickupTimerMax = _introPickupTimer = 1.5f;
		_powerupPickupTimerMax = _powerupPickupTimer = 1f;
		// The first powerup comes 5 s before the mission's normal interval. For example, a mission
		// value of 20 gives a first powerup after 15 s and then one every 20 s. A mission value
		// below 5 gives a negative start, and the >= 0 check in updatePickupTimers then never
		// counts it down.
		_powerupTimer = _mission.powerupTimer - 5f;
		_powerupTimerMax = _mission.powerupTimer;
		_pickupSoundDelay = 0f;

		// Arbitrary number of pickups that can be active at a time.
		_activePickups = new Pickup[30];
		// While mode is NONE, every spawn callback returns at once and the land timers stay
		// frozen; the field is public, so outside code switches spawning on.
		mode = PICKUP_SPAWN_MODE.NONE;

		// Set up randomizer weights.
		RalnoTec.instance.random.startWeight(_PICKUP_WEIGHT);
		// Each spawn type gets the same weight of 100, so BLOCK, SIN and ASCEND are equally
		// likely. Any other enum value that getWeight returns falls to the default branch of the
		// choose methods and only logs.
		int level = 0;
		// Iterates every PICKUP_SPAWN_TYPE value and registers it in the _PICKUP_WEIGHT table used
		// by every later getWeight call.
		foreach (PICKUP_SPAWN_TYPE item in WMUtils.getEnumList<PICKUP_SPAWN_TYPE>())
		{
			level = 100;
			RalnoTec.instance.random.addWeight(item, level, _PICKUP_WEIGHT);
		}
	}

	////////////////////////////////
	// BUILD
	////////////////////////////////

	public int missionPickupsCollected
	{
		// Count of mission pickups collected in this run, increased in updateActivePickups and
		// reset by buildMissionPickups.
		get { return _missionPickupsCollected; }
	}

	/** Builds all the entities. */
	public virtual void buildEntities(Transform parentTransform)
	{
		//Build pool of animated elements with a specific view
		_pickups = new AnimatedElementPool();
		// Every make* helper calls _pickups.getNext, so this pool must exist before the first
		// spawn callback.
		_pickups.buildPool(typeof(Pickup), parentTransform, 100, "pickups", 0, _tileGenerator.leftEdge - 100f, 0f, 7f);	

		// Only collect-items missions set a target count; for other missions _missionPickupsMax
		// stays 0.
		if (_mission.type == MISSION_TYPE.COLLECT_ITEMS)
		{
			buildMissionPickups(parentTransform, _mission.collectables);
		}
	}

	/// <summary>
	/// Overrides the glow flag that the constructor sets to false.
	/// </summary>
	public virtual void setGlowUnlock(bool val) { _glowUnlocked = val; }

	/** Clears any pickups within a range of an obstacle spawn. */
	protected void clearPickupsInRange(WMPoint pos, float range)
	{
		// Matching pickups are not removed here. Their x is set to the left edge, and the next
		// updateActivePickups pass retires them through its out-of-view check.
		for (int i = 0; i < _activePickups.Length; i++)
		{
			if (_activePickups[i] != null && checkHit(pos, _activePickups[i].pos, range))
			{
				_activePickups[i].pos.x = _tileGenerator.leftEdge;
			}
		}
	}

	/** Buid mission pickups. */
	protected void buildMissionPickups(Transform parentTransform, int num)
	{	
		// Resets the collected count and stores the target that updateActivePickups compares
		// against to end the level.
		_missionPickupsCollected = 0;
		_missionPickupsMax = num;
		Debug.Log("MISSION PICKUPS " + _missionPickupsMax);
	}

	////////////////////////////////
	// DISPOSE
	////////////////////////////////

	/** Cleans up all the pickups. */
	public virtual void dispose()
	{
		// Each occupied slot is unregistered from the element manager and deactivated before the
		// slot is cleared.
		for (int i = 0; i < _activePickups.Length; i++)
		{
			if (_activePickups[i] != null)
			{
				_elementManager.removeElement(_activePickups[i]);
				_activePickups[i].active = false;
				_activePickups[i] = null;
			}
		}
		// After this the array, work point and pool are null, so no later update or spawn call can
		// run on this instance.
		_activePickups = null;
		_worldSpeed = null;

		_workPoint.dispose();
		_workPoint = null;

		_pickups.dispose();
		_pickups = null;

		// The tutorial pickup exists only if setTutorialPickup was called, so it is checked before
		// it is disposed.
		if (_powerupTutorial != null)
		{
			_powerupTutorial.dispose();
			_powerupTutorial = null;
		}
	}

	////////////////////////////////
	// GENERATE
	////////////////////////////////

	/** Sets the tutorial pickup so it can be spawned. */
	public void setTutorialPickup(PICKUP_TYPE type)
	{
		// Each case builds a fresh TutorialPowerup parked 100 units left of the left edge and
		// starts the matching animation. Any other type leaves _powerupTutorial unchanged, so the
		// lines after the switch rely on it having been set before.
		switch (type)
		{
		case PICKUP_TYPE.POWERUP_BOOST:
			_powerupTutorial = new TutorialPowerup(ASSET.pickups, string.Empty, _tileGenerator.leftEdge - 100f, 0, 7f, 0, 0, 0, 1, 0, 0, 0);
			_powerupTutorial.type = PICKUP_TYPE.POWERUP_BOOST;
			_powerupTutorial.renderable.visible = true;
			_powerupTutorial.render();
			_powerupTutorial.animate("boost");
			break;
		case PICKUP_TYPE.POWERUP_HEATRAY:
			_powerupTutorial = new TutorialPowerup(ASSET.pickups, string.Empty, _tileGenerator.leftEdge - 100f, 0, 7f, 0, 0, 0, 1, 0, 0, 0);
			_powerupTutorial.type = PICKUP_TYPE.POWERUP_HEATRAY;
			_powerupTutorial.renderable.visible = true;
			_powerupTutorial.render();
			_powerupTutorial.animate("heatray");
			break;
		case PICKUP_TYPE.POWERUP_SHIELD:
			_powerupTutorial = new TutorialPowerup(ASSET.pickups, string.Empty, _tileGenerator.leftEdge - 100f, 0, 7f, 0, 0, 0, 1, 0, 0, 0);
			_powerupTutorial.type = PICKUP_TYPE.POWERUP_SHIELD;
			_powerupTutorial.renderable.visible = true;
			_powerupTutorial.render();
			_powerupTutorial.animate("shield");
			break;
		case PICKUP_TYPE.POWERUP_GLOW:
			_powerupTutorial = new TutorialPowerup(ASSET.pickups, string.Empty, _tileGenerator.leftEdge - 100f, 0, 7f, 0, 0, 0, 1, 0, 0, 0);
			_powerupTutorial.type = PICKUP_TYPE.POWERUP_GLOW;
			_powerupTutorial.renderable.visible = true;
			_powerupTutorial.render();
			_powerupTutorial.animate("glow");
			break;
		}
		// Applies to all four powerup kinds, so a collected tutorial powerup carries a score of
		// 100.
		_powerupTutorial.score = 100f;
		_powerupTutorial.render();
	}

	/** Spawns the powerup for the current tutorial. */
	public void spawnTutorialPickup()
	{
		// Expects setTutorialPickup to have run once, because it reads .active before creating
		// anything. While the current tutorial pickup is still active, no second one is made.
		if (!_powerupTutorial.active)
		{
			// The tutorial kind is read from stored cloud data each time, and a new instance
			// replaces the previous one.
			switch ((TUTORIAL_TYPE)RalnoTec.instance.getInt(CLOUD.INT_TUTORIAL_TYPE))
			{
			case TUTORIAL_TYPE.BOOST:
				setTutorialPickup(PICKUP_TYPE.POWERUP_BOOST);
				break;
			case TUTORIAL_TYPE.HEATRAY:
				setTutorialPickup(PICKUP_TYPE.POWERUP_HEATRAY);
				break;
			case TUTORIAL_TYPE.SHIELD:
				setTutorialPickup(PICKUP_TYPE.POWERUP_SHIELD);
				break;
			case TUTORIAL_TYPE.GLOW:
				setTutorialPickup(PICKUP_TYPE.POWERUP_GLOW);
				break;
			}
			// Places the powerup at the right edge, 300 units above the floor of the last tile.
			// Smaller y is higher here, as the over-tile patterns subtract from the floor. This
			// needs newTileGenerated to have set _lastTile.
			_powerupTutorial.pos.x = _tileGenerator.rightEdge;
			_powerupTutorial.pos.y = _lastTile.getFloor(_powerupTutorial.pos.x, _tileGenerator.tileCeiling) - 300f;
			// Reset runs after the position is set and before addPickup activates the pickup in a
			// free slot.
			_powerupTutorial.reset();
			addPickup(_powerupTutorial);
		}
	}

	/** Return whether the player got the tutorial pickup. */
	public bool playerGotTutorialPickup() { return _playerCollectedTutorialPowerup; }

	/** Set the units to meters to move pickups in world space. */
	public void setUnitsToMeters(float utm)
	{
		// Changes how the distance passed to update converts to meters, which affects the
		// distance-mission cutoff.
		_unitsToMeters = utm;
	}

	/** Moves pickups out of the path of new ramp. */
	public void trickRamp(WorldTile tile)
	{
		// Clears a 300-unit radius around the ramp first, so the new pattern does not overlap
		// older pickups.
		clearPickupsInRange(tile.pos, 300f);

		string asset = getNormalPickupAnimation();
		float absx = tile.pos.x - 50f;
		float absy = tile.pos.y - 175f;

		float xx = absx;
		float yy = absy;
		// Steps four pickups up and to the right by 60 x and 100 y each. A ramp at (1000, 0) gives
		// (950,-175), (1010,-275), (1070,-375) and (1130,-475).
		for (var i = 0; i < 4; i++)
		{
			xx = absx + 60f * i;
			yy = absy - 100f * i;
			makeNormalPickup(asset, xx, yy);
		}
		// A second animation is drawn, so the four corner pickups may look different from the
		// diagonal.
		asset = getNormalPickupAnimation();
		// These use xx and yy from the last loop pass, putting corners ±50 around the top pickup,
		// for example around (1130,-475).
		makeNormalPickup(asset, xx + 50f, yy + 50f);
		makeNormalPickup(asset, xx - 50f, yy - 50f);
		makeNormalPickup(asset, xx - 50f, yy + 50f);
		makeNormalPickup(asset, xx + 50f, yy - 50f);

		// Holds off land spawns for 1.5 s of update time.
		_globalSpawnDelay = 1.5f;
	}

	/** Spawns a line of pickups along the zipline. */
	public void zipline(Zipline zipline)
	{
		// Marks the gap as filled, so newGapPlatformGenerated skips its extra line after a
		// zipline.
		pickupsSpawnedOverGap = true;

		var gap = 100f;
		var total = 0f;
		var size = zipline.width;
		var xx = 0f;
		string asset = getNormalPickupAnimation();

		// One pickup every 100 units, centered in each step and offset 50 in y from the line. A
		// width of 450 gives five pickups at pos.x + 50 through pos.x + 450, and a width of 0
		// gives none.
		while (total < size)
		{
			xx = zipline.pos.x + total + gap * 0.5f;
			makeNormalPickup(asset, xx, zipline.getLineY(xx) + 50f);
			total += gap;
		}
	}
	public void geyser(WorldTile tile)
	{
		// Geysers and rivers only clear a 500-unit radius and pause land spawns for 0.5 s; they
		// add no pickups.
		clearPickupsInRange(tile.pos, 500f);
		_globalSpawnDelay = 0.5f;
	}
	public void river(WorldTile tile)
	{
		clearPickupsInRange(tile.pos, 500f);
		_globalSpawnDelay = 0.5f;
	}

	/** Beak tweak pickups. */
	public void beakTweakPole(BeakTweakPole pole)
	{
		// One animation is shared by all eight pickups of the ring.
		var asset = getNormalPickupAnimation();
		var size = 100f;

		// Clear out the pickup area.
		for (var i = 0; i < _activePickups.Length; i++)
		{
			// Same clearing as clearPickupsInRange with a 300-unit radius, written inline.
			if (_activePickups[i] != null && checkHit(pole.pos, _activePickups[i].pos, 300f))
			{
				_activePickups[i].pos.x = _tileGenerator.leftEdge;
			}
		}

		// Build the pickup around the beak tweak pole.
		var num = 8;
		// Eight pickups on a circle of radius 100, 45 degrees apart. Index 0 sits at (x, y + 100)
		// and index 2 at (x + 100, y), since sin drives x and cos drives y.
		for (var i = 0; i < num; i++)
		{
			makeNormalPickup(asset, pole.pos.x + size * Mathf.Sin(Mathf.PI * 2f * (i / (float)(num))), pole.pos.y + size * Mathf.Cos(Mathf.PI * 2f * (i / (float)(num))));
		}

		_globalSpawnDelay = 1f;
	}

	/** Spawns pickups around the loop. */
	public void loop(Loop l)
	{
		// The ring radius is the loop's own radius, so larger loops get wider rings.
		var asset = getNormalPickupAnimation();
		var size = l.radius;

		// Clear out the pickup area.
		for (var i = 0; i < _activePickups.Length; i++)
		{
			// Clears 400 units around the loop's position, more than the 300 used for the pole.
			if (_activePickups[i] != null && checkHit(l.pos, _activePickups[i].pos, 400f))
			{
				_activePickups[i].pos.x = _tileGenerator.leftEdge;
			}
		}

		// Build the circle around the loop.
		var num = 8;
		for (var i = 0; i < num; i++)
		{
			// The ring is centered on the loop's center offsets, shifted 50 units in x.
			makeNormalPickup(asset, l.pos.x + l.centerX + 50f + size * Mathf.Sin(Mathf.PI * 2f * (i / (float)(num))), l.pos.y + l.centerY + size * Mathf.Cos(Mathf.PI * 2f * (i / (float)(num))));
		}

		// Pauses land spawns for 1.5 s, like trickRamp.
		_globalSpawnDelay = 1.5f;
	}

	/** Builds the pickups for the new setpiece. */
	public virtual void newSetpieceGenerated(SetPiece setpiece, Player player)
	{
		// Pickup data coordinates are offsets from the setpiece position. Types other than GLYPH,
		// MISSION and NORMAL are skipped.
		foreach(SetpiecePickupData data in setpiece.pickups)
		{
			switch (data.type)
			{
				case PICKUP_TYPE.GLYPH:
					// Glyphs spawn only while the stored collected count is below the stored
					// maximum, which updateActivePickups raises by one per glyph collected.
					if (RalnoTec.instance.getInt(CLOUD.INT_GLYPHS_COLLECTED) < RalnoTec.instance.getInt(CLOUD.INT_GLYPHS_MAX))
					{
						// no glyphs when there is no mission type
						if(_mission.type != MISSION_TYPE.NONE)
							makeGlyphPickup(setpiece.pos.x + data.x, setpiece.pos.y + data.y);
					}
					break;

				case PICKUP_TYPE.MISSION:
					// The asset value from the setpiece data becomes the animation name for the
					// mission pickup.
					makeMissionPickup(setpiece.pos.x + data.x, setpiece.pos.y + data.y, data.asset.ToString());
					break;

				case PICKUP_TYPE.NORMAL:
					makeNormalPickup(getNormalPickupAnimation(), setpiece.pos.x + data.x, setpiece.pos.y + data.y);
					break;
			}
		}
	}

	/** Generates pickup lines over a gap that we're flying over. */
	public void startGap(WorldTile tile, Player player, float dist, bool isZipline)
	{
		// Nothing spawns when spawning is off, during the boost ride, or over a zipline, which
		// zipline() fills itself.
		if (mode == PICKUP_SPAWN_MODE.NONE || player.mode == PLAYER_MODE.MILES_ON_MERC_BOOST || isZipline)
			return;

		// Clears any flag left from the previous gap, so only this gap's outcome decides whether
		// newGapPlatformGenerated adds a line.
		pickupsSpawnedOverGap = false;

		// Two independent draws are made. A gap under 1024 units gets an arc 50% of the time, a
		// pattern 25% and nothing 25%. A longer gap gets a pattern 50% of the time and nothing
		// otherwise.
		if (dist < 1024f && UnityEngine.Random.value < 0.5f)
		{
			makeArcOverGap(tile, dist);
			pickupsSpawnedOverGap = true;
		}
		else if (UnityEngine.Random.value < 0.5f)
		{
            // On the blastboard the pattern sits 150 units above the gap end height instead of
            // 200.
            if( _tileGenerator.mode == TILE_MODE.BLASTBOARD )
            {
                _chooseGapPickup( tile, dist, -150f );
            }
            else
            {
                _chooseGapPickup( tile, dist, -200f );
            }
			
			pickupsSpawnedOverGap = true;
		}
	}
	/** Handles the generation of pickups over buildings. */
	protected virtual void _chooseGapPickup(WorldTile pTile, float pDist, float pOffset)
	{
		// Uses the shared equal-weight table, so each of the three patterns is picked about a
		// third of the time.
		PICKUP_SPAWN_TYPE type = RalnoTec.instance.random.getWeight<PICKUP_SPAWN_TYPE>(_PICKUP_WEIGHT);
		switch (type)
		{
		case PICKUP_SPAWN_TYPE.BLOCK:
			makeBlockInMiddleOfGap( pTile, pDist, pOffset);
			break;
		case PICKUP_SPAWN_TYPE.SIN:
			_makeSinInMiddleOfGap( pTile, pDist, pOffset);
			break;
		case PICKUP_SPAWN_TYPE.ASCEND:
			_makeAscendInMiddleOfGap( pTile, pDist, pOffset);
			break;
		default:
			Debug.Log("[PickupGenerator](_chooseGapPickup) Unhandled pickup mode '" + type + "'");
			break;
		}
	}
	/** Makes a line of pickups that ascend over the gap. */
	private void _makeAscendInMiddleOfGap(WorldTile pTile, float pDist, float pOffsetY)
	{
		// One animation for the whole 4x3 grid.
		string asset = getNormalPickupAnimation();
		int numColumns = 4;
		int numRows = 3;
		float spacing = 100f;
		// With m = tile.pos.x + width/2 + dist/2, the four columns sit at m-200, m-100, m and
		// m+100.
		float startX = pTile.pos.x + pTile.width * 0.5f + pDist * 0.5f - spacing * numColumns * 0.5f;
		float startY = _tileGenerator.gapEndY + pOffsetY;
		float shiftY = 50f;

		float dir = 1f;
		// A coin flip picks whether the tilt goes toward larger or smaller y.
		if (RalnoTec.instance.random.randomDouble() < 0.5)
		{
			dir = -1f;
		}
		for (int i = 0; i < numColumns; ++i)
		{
			for (int j = 0; j < numRows; ++j)
			{
				// Row 0 jitters within [0, 37.5], row 1 within [-25, 37.5] and row 2 within [-25,
				// 0], while rows are stacked 100 units apart toward smaller y.
				float offsetMin = j == 0 ? 0f : -25f;
				float offsetMax = j == (numRows - 1) ? 0f : 37.5f;
				// The i/3 term tilts column i by 0, 16.7, 33.3 and 50 units times dir.
				makeNormalPickup(asset,
					startX + spacing * i,
					startY - j * spacing + RalnoTec.instance.random.getRandomFloat(offsetMin, offsetMax) + (float)i/(float)(numColumns - 1) * shiftY * dir);
			}
		}
	}
	/** Makes a line of pickups that bob up and down over the gap. */
	private void _makeSinInMiddleOfGap(WorldTile pTile, float pDist, float pOffsetY)
	{
		string asset = getNormalPickupAnimation();
		int numColumns = 4;
		int numRows = 3;
		float spacing = 100f;
		float startX = pTile.pos.x + pTile.width * 0.5f + pDist * 0.5f - spacing * numColumns * 0.5f;
		float startY = _tileGenerator.gapEndY + pOffsetY;
		// The bulge and the upper jitter limit both use _PICKUP_RANDOMNESS (25).
		float shiftY = _PICKUP_RANDOMNESS;

		float dir = 1f;
		if (RalnoTec.instance.random.randomDouble() < 0.5)
		{
			dir = -1f;
		}
		for (int i = 0; i < numColumns; ++i)
		{
			for (int j = 0; j < numRows; ++j)
			{
				float offsetMin = j == 0 ? 0f : -25f;
				float offsetMax = j == (numRows - 1) ? 0f : _PICKUP_RANDOMNESS;
				// sin(i/3·π)·25 bends the middle two columns by about 21.65 units, while the outer
				// columns get about zero.
				makeNormalPickup(asset,
					startX + spacing * i,
					startY - j * spacing + RalnoTec.instance.random.getRandomFloat(offsetMin, offsetMax) + Mathf.Sin((float)i / (float)(numColumns - 1) * Mathf.PI) * shiftY * dir);
			}
		}
	}
	/** Makes a rectangle of pickups over the gap. */
	protected virtual void makeBlockInMiddleOfGap(WorldTile tile, float dist, float offsetY)
	{
		var asset = getNormalPickupAnimation();
		var size = 100f;
		// xx is m as in the other gap patterns, so columns land at xx-200 through xx+100 with no
		// tilt or bend.
		var xx = tile.pos.x + tile.width * 0.5f + dist * 0.5f;
		var yy = _tileGenerator.gapEndY + offsetY;

		var numColumns = 4;
		var numRows = 3;
		for (var i = 0; i < numColumns; i++)
		{
			for (var j = 0; j < numRows; j++)
			{
				float offsetMin = j == 0 ? 0 : -25f;
				float offsetMax = j == (numRows - 1) ? 0 : _PICKUP_RANDOMNESS;
				// Row jitter follows the same top/middle/bottom limits as the sine pattern.
				makeNormalPickup(asset, xx - numColumns * 0.5f * size + i * size, yy - j * size + RalnoTec.instance.random.getRandomFloat( offsetMin, offsetMax ) );
			}
		}
	}
	public void newGapPlatformGenerated(WorldTile tile, Player player)
	{
		// Guards match startGap apart from the zipline check.
		if (mode == PICKUP_SPAWN_MODE.NONE || player.mode == PLAYER_MODE.MILES_ON_MERC_BOOST)
			return;

		// A line is added on the platform only when nothing was placed over the gap before it, and
		// then only half the time.
		if (!pickupsSpawnedOverGap && UnityEngine.Random.value < 0.5f)
		{
			makePickupLineAtTile(tile, 0f);
		}
	}

	/** New plateau generated, spawn pickups. */
	public void newPlateauGenerated(WorldTile tile, Player player)
	{
		if (mode == PICKUP_SPAWN_MODE.NONE || player.mode == PLAYER_MODE.MILES_ON_MERC_BOOST)
			return;

		// Requires the spawn delay to have run out while the land timer still reads at least 0.5.
		// newTileGenerated sets them to 0.5 and 0.25 and both tick together, so this mostly holds
		// early on, when the timer starts at 1 and the delay at 0.
		if (UnityEngine.Random.value < 0.5f && _landPickupSpawnedDelay <= 0f && _landPickupSpawnTimer >= 0.5f)
		{
			// When the gate passes, 25% of plateaus get a weighted pattern and 75% get a plain
			// line.
			if (UnityEngine.Random.value < 0.25)
			{
				_choosePickupMode(tile, 0f);
			}
			else
			{
				makePickupLineAtTile(tile, 0f);
			}
		}
	}

	/** Blasterboard tile made, spawn pickups underneath. */
	public void makePickupsUnderTile(WorldTile tile, Player player)
	{
		if (mode == PICKUP_SPAWN_MODE.NONE || player.mode == PLAYER_MODE.MILES_ON_MERC_BOOST)
			return;

		// A +250 offset moves the line from 100 above the floor to 150 below it, under the tile
		// surface.
		if (_tileGenerator.mode == TILE_MODE.BLASTBOARD && UnityEngine.Random.value < 0.5f)
		{
			makePickupLineAtTile(tile, 250f);
		}
	}

	/** New tile generated, spawn pickups for the tile. */
	public void newTileGenerated(WorldTile tile, Player player)
	{
		// Stored before the guards, so spawnTutorialPickup has a tile even while spawning is off.
		_lastTile = tile;

		if (mode == PICKUP_SPAWN_MODE.NONE || player.mode == PLAYER_MODE.MILES_ON_MERC_BOOST)
			return;

		// Fires once the land timer reaches zero, then rearms it at 0.5 s with a 0.25 s delay.
		// This limits land patterns to about one per half second of ticked time.
		if (_landPickupSpawnTimer <= 0f)
		{
			_landPickupSpawnTimer = 0.5f;
			_landPickupSpawnedDelay = 0.25f;
			// Cliff-end tiles still rearm the timers but get no pattern.
			if (!tile.isCliffEnd())
			{
                if( _tileGenerator.mode == TILE_MODE.BLASTBOARD )
                {
                    // On the blastboard the pattern sits at the base height; otherwise it is
                    // raised 150 units.
                    _choosePickupMode(tile, 0f);
                }
                else
                {
                    _choosePickupMode(tile, -150f);
                }
			}
		}
	}
	/** Handles the generation of pickups over ground objects. */
	protected virtual void _choosePickupMode(WorldTile pTile, float pOffsetY)
	{
		// Same equal-weight draw as _chooseGapPickup, with tile-based builders instead of
		// gap-based ones.
		PICKUP_SPAWN_TYPE type = RalnoTec.instance.random.getWeight<PICKUP_SPAWN_TYPE>(_PICKUP_WEIGHT);
		switch (type)
		{
		case PICKUP_SPAWN_TYPE.BLOCK:
			makeBlockOverTile(pTile, pOffsetY);
			break;
		case PICKUP_SPAWN_TYPE.SIN:
			_makeSinOverTile(pTile, pOffsetY);
			break;
		case PICKUP_SPAWN_TYPE.ASCEND:
			_makeAscendOverTile(pTile, pOffsetY);
			break;
		default:
			Debug.Log("[PickupGenerator](_choosePickupMode) Unhandled pickup mode '" + type + "'");
			break;
		}
	}
	/** Makes a line of pickups that bob up and down over this tile. */
	protected virtual void _makeSinOverTile(WorldTile pTile, float pOffsetY)
	{
		string asset = getNormalPickupAnimation();
		int numPickups = 4;
		float xx = 0;
		// Four pickups spread over width minus 50. A width of 350 gives a spacing of 100, with
		// pickups at leftX + 0, 100, 200 and 300.
		float spacing = (pTile.width - 50f) / (numPickups - 1);
		float shiftY = 50f;
		float randDir = 1f;

		if (RalnoTec.instance.random.randomDouble() < 0.5)
		{
			randDir = -1f;
		}

		for (int i = 0; i < numPickups; i++)
		{
			xx = pTile.pos.x + pTile.leftX + spacing * i;
			// Any pickup whose x is not left of the tile's right bound is skipped.
			if (xx < pTile.pos.x + pTile.rightX)
			{
				// Each pickup sits 100 above the local floor plus the offset, jitter in [-25, 25]
				// and a 50·sin(i/3·π) bulge in the chosen direction.
				makeNormalPickup(asset, xx, pTile.getFloor(xx, _tileGenerator.tileCeiling) - 100f + pOffsetY + RalnoTec.instance.random.getRandomFloat(-25f, _PICKUP_RANDOMNESS) + shiftY * Mathf.Sin((i/(float)(numPickups-1))*Mathf.PI) * randDir);
			}
		}
	}
	/** Makes a line of pickups that ascend over this tile. */
	protected virtual void _makeAscendOverTile(WorldTile pTile, float pOffsetY)
	{
		string asset = getNormalPickupAnimation();
		int numPickups = 4;
		float xx = 0;
		float spacing  = (pTile.width - 50f) / (numPickups - 1);
		float shiftY = 100f;
		float randDir = 1f;
		// With dir +1 the heights run -100 to 0, and with dir -1 they run 0 to -100. Either way
		// the ramp stays in the same 100-unit band.
		float baseHeight = -shiftY;

		if (RalnoTec.instance.random.randomDouble() < 0.5)
		{
			randDir = -1f;
			baseHeight = 0f;
		}
		for (int i = 0; i < numPickups; i++)
		{
			xx = pTile.pos.x + pTile.leftX + spacing * i;
			if (xx < pTile.pos.x + pTile.rightX)
			{
				makeNormalPickup(asset, 
					xx, 
					pTile.getFloor(xx, _tileGenerator.tileCeiling) - 100f + 
						pOffsetY + 
						RalnoTec.instance.random.getRandomFloat(-43.75f, _PICKUP_RANDOMNESS) +
						baseHeight +
						shiftY * ((i / (float)(numPickups - 1))) * randDir);
			}
		}
	}
	/** Makes a rectangle of pickups over this tile. */
	protected virtual void makeBlockOverTile(WorldTile tile, float offsetY)
	{
		var size = 100f;
		for (var i = 0; i < 2; i++)
		{
			// Two stacked lines, the second 100 units higher than the first.
			makePickupLineAtTile(tile, offsetY - size * i);
		}
	}	
	
	/** Makes a row of pickups over a tile. */
	public void makePickupLineAtTile(WorldTile tile, float offsetY)
	{
		var numPickups = 5;
		// The gap is width/3 for five slots, so the last two slots reach past the tile. If rightX
		// - leftX equals width, indices 3 and 4 fail the bound check and three pickups remain.
		var gap = tile.width / (numPickups - 2);
		var xx = 0f;
		var asset = getNormalPickupAnimation();

		for (var i = 0; i < numPickups; i++)
		{
			xx = tile.pos.x + tile.leftX + i * gap;
			if (xx < tile.pos.x + tile.rightX)
			{
				// 100 above the local floor plus the offset, with jitter in [-43.75, 25].
				makeNormalPickup(asset, xx, tile.getFloor(xx, _tileGenerator.tileCeiling) - 100f + offsetY + RalnoTec.instance.random.getRandomFloat(-43.75f, _PICKUP_RANDOMNESS));
			}
		}
	}


	/** Makes a line of pickups that arc over a gap. */
	protected virtual void makeArcOverGap(WorldTile tile, float dist)
	{
		var size = 100f;
		var xx = 0f;
		// The arc's base is 100 above the gap end height.
		var yy = _tileGenerator.gapEndY - 100f;
		var arc = 200f;
		var u = 0f;
		string asset = getNormalPickupAnimation();

		// Pickups every 100 units from the tile's x across dist. A dist of 600 gives six, with the
		// one at u = 0.5 raised the full 200 by the sine; a dist of zero or less gives none.
		while (xx < dist)
		{
			u = xx / dist;
			makeNormalPickup(asset, tile.pos.x + xx, yy + RalnoTec.instance.random.getRandomFloat(-25f, 50f) - arc * Mathf.Sin(Mathf.PI * u));
			xx += size;
		}
	}

	/** This is the block of pickups that are made when a boost pickup is collected. */
	protected virtual void makeBoostPickups(Player player)
	{		
		// Patterns start 200 past the right edge, at a y of tileCeiling + 300 to 600.
		float xx = _tileGenerator.rightEdge + 200;
		float yy = _tileGenerator.tileCeiling + 300 + UnityEngine.Random.value * 300;

		// Choose design to use.
		PICKUP_SPAWN_TYPE type = RalnoTec.instance.random.getWeight<PICKUP_SPAWN_TYPE>(_PICKUP_WEIGHT);
		// Same equal-weight choice, using the larger, slower boost pickups.
		switch (type)
		{
		case PICKUP_SPAWN_TYPE.BLOCK:
			_makeBoostBlock(xx, yy);
			break;
		case PICKUP_SPAWN_TYPE.SIN:
			_makeBoostSin(xx, yy);
			break;
		case PICKUP_SPAWN_TYPE.ASCEND:
			_makeBoostAscend(xx, yy);
			break;
		default:
			Debug.Log("[PickupGenerator](makeBoostPickups) Unhandled pickup type '" + type + "'");
			break;
		}
	}
	/** Makes an ascending line of pickups that starts above the pits. */
	private void _makeBoostAscend(float pStartX, float pStartY)
	{
		string asset = getNormalPickupAnimation();
		// A 4x2 grid with 200-unit spacing, columns at x-400, x-200, x and x+200, and rows 200
		// apart.
		float size = 200f;
		int numColumns = 4;
		int numRows = 2;
		float shiftY = 100f;
		float dir = 1f;
		if (RalnoTec.instance.random.randomDouble() < 0.5)
		{
			dir = -1f;
		}
		for (int i = 0; i < numColumns; ++i)
		{
			for (int j = 0; j < numRows; ++j)
			{
				float offsetMin = j == 0 ? 0f : -25f;
				float offsetMax = j == (numRows - 1) ? 0f : 37.5f;
				// Row 0 jitters within [0, 37.5] and row 1 within [-25, 0]. The tilt subtracts
				// i/3·100·dir, so the last column is shifted by 100.
				makeBoostPickup(asset,
								pStartX - numColumns * 0.5f * size + i * size,
								pStartY + RalnoTec.instance.random.getRandomFloat(offsetMin, offsetMax) - size * j - (float)i / (float)(numColumns - 1) * shiftY * dir);
			}
		}
	}
	/** Makes a line of pickups that sway up and down above the pits. */
	private void _makeBoostSin(float pStartX, float pStartY)
	{
		string asset = getNormalPickupAnimation();
		float size = 200f;
		int numColumns = 4;
		int numRows = 2;
		float shiftY = 100f;
		float dir = 1f;
		if (RalnoTec.instance.random.randomDouble() < 0.5)
		{
			dir = -1f;
		}
		for (int i = 0; i < numColumns; ++i)
		{
			for (int j = 0; j < numRows; ++j)
			{
				float offsetMin = j == 0 ? 0f : -25f;
				float offsetMax = j == (numRows - 1) ? 0f : _PICKUP_RANDOMNESS;
				// The middle columns shift by about 86.6 (sin 60°·100) against dir.
				makeBoostPickup(asset,
								pStartX - numColumns * 0.5f * size + i * size,
								pStartY + RalnoTec.instance.random.getRandomFloat(offsetMin, offsetMax) - size * j - Mathf.Sin((float)i / (float)(numColumns - 1) * Mathf.PI) * shiftY * dir);
			}
		}
	}
	/** Makes a square of pickups above the pickup pits. */
	private void _makeBoostBlock(float pStartX, float pStartY)
	{
		string asset = getNormalPickupAnimation();
		float size = 200f;
		int numColumns = 4;
		int numRows = 2;
		for (var i = 0; i < numColumns; i++)
		{
			for (var j = 0; j < numRows; j++)
			{
				// The jitter range is [offsetMax, 25], so the top row sits exactly 25 lower and
				// the bottom row gets [0, 25].
				float offsetMax = j == (numRows - 1) ? 0f : _PICKUP_RANDOMNESS;
				makeBoostPickup(asset,
								pStartX - numColumns * 0.5f * size + i * size,
								pStartY + RalnoTec.instance.random.getRandomFloat(offsetMax, _PICKUP_RANDOMNESS) - j * size);
			}
		}
	}

	/** Handles the generation of intro pickup lines. */
	protected virtual void _chooseIntroPickups(Player player)
	{
		float pickupWidth = 200f;
		// Intro patterns start 300 units left of the right edge, near the player's height.
		float xx = _tileGenerator.rightEdge - 300f;
		float tempMin = -3240f;
		float tempMax = -3160f;
		float yy = Mathf.Clamp(player.pos.y + RalnoTec.instance.random.getRandomFloat(-200f, 200f), tempMin, tempMax);	//min and max intended to limit screen top/bottom height constraints

		// Choose design to use.
		PICKUP_SPAWN_TYPE type = RalnoTec.instance.random.getWeight<PICKUP_SPAWN_TYPE>(_PICKUP_WEIGHT);
		switch (type)
		{
		case PICKUP_SPAWN_TYPE.BLOCK:
			_makeIntroBlock(xx, yy, pickupWidth);
			break;
		case PICKUP_SPAWN_TYPE.SIN:
			_makeIntroSin(xx, yy, pickupWidth);
			break;
		case PICKUP_SPAWN_TYPE.ASCEND:
			// Ascend is clamped tighter, to [-3250, -3200], before its tilt of up to 100 units is
			// added.
			yy = Mathf.Clamp(yy, tempMin - 10f, tempMax - 40f);
			_makeIntroAscend(xx, yy, pickupWidth);
			break;
		default:
			Debug.Log("[PickupGenerator](_chooseIntroPickup) Unhandled pickup type '" + type + "'");
			break;
		}
	}
	/** Makes a block of pickups for intro. */
	protected void _makeIntroBlock(float pStartX, float pStartY, float pWidth)
	{
		string asset = getNormalPickupAnimation();
		// A 2x2 block 100 apart, columns at startX-50 and startX+50; the width argument is not
		// used.
		int size = 100;
		int numColumns = 2;
		int numRows = 2;
		for (var i = 0; i < numColumns; i++)
		{
			for (var j = 0; j < numRows; j++)
			{
				float offsetMin = j == 0 ? 0f : -25f;
				float offsetMax = j == 1 ? 0f : _PICKUP_RANDOMNESS;
				makeNormalPickup(asset, 
								pStartX - size * 0.5f + i * size, 
								pStartY + RalnoTec.instance.random.getRandomFloat(offsetMin, offsetMax) - j * size);
			}
		}
	}
	/** Makes a line of pickups that bob up and down. */
	protected void _makeIntroSin(float pStartX, float pStartY, float pWidth)
	{
		string asset = getNormalPickupAnimation();
		int numColumns = 4;
		// Four pickups across the given width; 200 gives a spacing of about 66.7 from startX-100
		// to startX+100.
		float size = pWidth / (numColumns - 1);
		float shiftY = 50f;
		float dir = 1f;
		if (RalnoTec.instance.random.randomDouble() < 0.5)
		{
			dir = -1f;
		}
		for (int i = 0; i < numColumns; i++)
		{
			makeNormalPickup(asset, 
							pStartX - pWidth * 0.5f + i * size, 
							pStartY + RalnoTec.instance.random.getRandomFloat(-25f, _PICKUP_RANDOMNESS) - Mathf.Sin((float)i / (float)(numColumns - 1) * Mathf.PI) * shiftY * dir);
		}
	}
	/** Makes an ascending line of pickups that start where the player will spawn. */
	protected void _makeIntroAscend(float pStartX, float pStartY, float pWidth)
	{
		string asset = getNormalPickupAnimation();
		int numColumns = 4;
		// Like the sine pattern, but the offset grows linearly to 100 at the last pickup.
		float size = pWidth / (numColumns - 1);
		float shiftY = 100f;
		float dir = 1f;
		if (RalnoTec.instance.random.randomDouble() < 0.5)
		{
			dir = -1f;
		}
		for (int i = 0; i < numColumns; i++)
		{
			makeNormalPickup(asset, 
							pStartX - pWidth * 0.5f + i * size, 
							pStartY + RalnoTec.instance.random.getRandomFloat(-25f, 37.5f) - (float)i / (float)(numColumns - 1) * shiftY * dir);
		}
	}

	////////////////////////////////
	// UPDATE
	////////////////////////////////

	/** Updates the pickups and timers. */
	public void update(float dt, float distance, Player player, Boomerang boomerang, float difficulty)
	{
		// Each countdown ticks only while at or above zero, so it stops slightly below zero.
		if (_pickupSoundDelay >= 0f)
		{
			_pickupSoundDelay -= dt;
		}
		if (_globalSpawnDelay >= 0f)
		{
			_globalSpawnDelay -= dt;
		}
		if( _voTimer > 0 )
			_voTimer -= dt;

		// Timers run before the pickup pass, so a spawn from this frame is moved in the same
		// frame.
		updatePickupTimers(dt, distance, player, boomerang);
		updateActivePickups(dt, player, boomerang);
	}

	/** Updates timers. */
	public void updatePickupTimers(float dt, float distance, Player player, Boomerang boomerang)
	{
		// Check if mission is complete, so we can stop pickup generation.
		if (_mission.type == MISSION_TYPE.DISTANCE && distance / _unitsToMeters >= _mission.distance - 20f)
		{
			// Within 20 m of a distance goal, all timers stop, including powerups. For example,
			// with a 500 m goal at 128 units per meter this happens from 61440 units on.
			return;
		}

		// Stored only after the cutoff check.
		_currentDistance = distance / _unitsToMeters;

		// Update boost pickup timer.
		if (player.mode == PLAYER_MODE.MILES_ON_MERC_BOOST)
		{
			// Boost patterns come every _powerupPickupTimerMax (1 s) while the player still has
			// more than 1 s of powerup time. The return freezes every other timer during the
			// boost.
			if (_powerupPickupTimer > 0f && player.powerupTime > 1f)
			{
				_powerupPickupTimer -= dt;
				if (_powerupPickupTimer <= 0f)
				{
					_powerupPickupTimer = _powerupPickupTimerMax;
					makeBoostPickups(player);
				}
			}
			return;
		}
		
		// Update intro pickup timer.
		if (player.mode == PLAYER_MODE.MILES_ON_MERC_FLYING)
		{
			// Intro patterns come every 1.5 s while powerup time exceeds 3 s. The return also
			// freezes the powerup and land timers.
			if (_introPickupTimer > 0f && player.powerupTime > 3f)
			{
				_introPickupTimer -= dt;
				if (_introPickupTimer <= 0f)
				{
					_introPickupTimer = _introPickupTimerMax;
					_chooseIntroPickups(player);
				}
			}
			return;
		}

		// Update powerup spawn timer.
		if (_powerupTimer >= 0f && !_tileGenerator.tutorial && _mission.spawnPowerups)
		{
			// Ticks only outside the tutorial and when the mission allows powerups. On reaching
			// zero it rearms at the full interval even if makePowerup produces nothing.
			_powerupTimer -= dt;
			if (_powerupTimer <= 0f)
			{
				_powerupTimer = _powerupTimerMax;
				makePowerup(player);
			}
		}

		// Spawning off or a global delay freezes both land timers.
		if (mode == PICKUP_SPAWN_MODE.NONE || _globalSpawnDelay > 0f)
			return;

		// Update land spawn pickup timer.
		if (_landPickupSpawnTimer >= 0f)
		{
			// These values gate newTileGenerated (timer at or below 0) and newPlateauGenerated
			// (delay at or below 0 and timer at least 0.5).
			_landPickupSpawnTimer -= dt;
		}
		// Update land delay spawn timer.
		if (_landPickupSpawnedDelay >= 0f)
		{
			_landPickupSpawnedDelay -= dt;
		}
	}

	/** Makes a powerup pickup. */
	protected virtual void makePowerup(Player player)
	{
		// Stays null when nothing fits, in which case no pickup is added.
		Pickup pickup = null;

		if (player.mode == PLAYER_MODE.MILES_ON_MERC_NORMAL)
		{
			// Distance and no-mission runs pick boost when only boost is unlocked, or 50/50 boost
			// or shield when both are. With only shield or nothing unlocked, no powerup comes.
			if (_mission.type == MISSION_TYPE.DISTANCE || _mission.type == MISSION_TYPE.NONE)
			{
				// hardcode Shield and Boost powerups to attempt a 50/50 distribution of which one gets thrown
				if (_boostUnlocked && !_shieldUnlocked)
				{
					pickup = _pickups.getNext() as Pickup;
					pickup.type = PICKUP_TYPE.POWERUP_BOOST;
					pickup.reset();
					pickup.animate("boost");
				}
				else if (_boostUnlocked && _shieldUnlocked)
				{
					if (UnityEngine.Random.value < 0.5f)
					{
						pickup = _pickups.getNext() as Pickup;
						pickup.type = PICKUP_TYPE.POWERUP_BOOST;
						pickup.reset();
						pickup.animate("boost");
					}
					else
					{
						pickup = _pickups.getNext() as Pickup;
						pickup.type = PICKUP_TYPE.POWERUP_SHIELD;
						pickup.reset();
						pickup.animate("shield");
					}
				}
			}
			else
			{
				//force shield on glyph missions. not like we're going to use anything else.
				if( _shieldUnlocked )
				{
					// Other mission types get shield only, and only when it is unlocked.
					pickup = _pickups.getNext() as Pickup;
					pickup.type = PICKUP_TYPE.POWERUP_SHIELD;
					pickup.reset();
					pickup.animate("shield");
				}
			}
		}
		else if (player.mode == PLAYER_MODE.MILES_BLASTBOARD)
		{
			// On the blastboard, only the heat ray can come.
			if (_heatrayUnlocked)
			{
				pickup = _pickups.getNext() as Pickup;
				pickup.type = PICKUP_TYPE.POWERUP_HEATRAY;
				pickup.reset();
				pickup.animate("heatray");
			}
		}

		if (pickup != null)
		{
			// Placed at the right edge, 100 units above the player's current height.
			pickup.pos.x = _tileGenerator.rightEdge;
			pickup.pos.y = player.pos.y - 100f;
			pickup.renderable.scaleX = pickup.renderable.scaleY = 1f;
			addPickup(pickup);
		}
	}

	/** Makes a mission pickup to grab. */
	public void makeMissionPickup(float x, float y, string asset)
	{
		// Reset runs first so leftover state from the pool's previous use is cleared before the
		// new values are set.
		var pickup = _pickups.getNext() as Pickup;
		pickup.reset();
		pickup.animate(asset);
		pickup.pos.x = x;
		pickup.pos.y = y;
		pickup.renderable.rotationZ = 0;
		pickup.type = PICKUP_TYPE.MISSION;
		// Worth 250 and drawn at 1.5 scale; collecting it moves the mission count toward
		// _missionPickupsMax.
		pickup.score = 250f;
		pickup.renderable.scaleX = pickup.renderable.scaleY = 1.5f;
		addPickup(pickup);
	}

	/** Makes a glyph pickup to grab. */
	public void makeGlyphPickup(float x, float y)
	{
		var pickup = _pickups.getNext() as Pickup;
		pickup.reset();
		// Thresholds 0.33 and 0.66 split the three glyph looks about evenly.
		float val = UnityEngine.Random.value;
		if (val < 0.33f)
		{
			pickup.animate("glyph_1");
		}
		else if (val < 0.66f)
		{
			pickup.animate("glyph_2");
		} else {
			pickup.animate("glyph_3");
		}
		pickup.pos.x = x;
		pickup.pos.y = y;
		pickup.renderable.rotationZ = 0;
		pickup.type = PICKUP_TYPE.GLYPH;
		// Range 150, double that of a normal pickup, and worth 1000.
		pickup.pickupRange = 150f;
		pickup.score = 1000f;
		pickup.renderable.scaleX = pickup.renderable.scaleY = 1f;
		addPickup(pickup);
	}

	/** Makes a coin to collect. */
	protected void makeNormalPickup(string animation, float x, float y)
	{
		// Reset first, then every field a collected pickup may have changed is set: rotation, sin,
		// scale, range and speed multiplier.
		var pickup = _pickups.getNext() as Pickup;
		pickup.reset();
		pickup.animate(animation);
		pickup.type = PICKUP_TYPE.NORMAL;
		pickup.score = 25f;
		pickup.pos.x = x;
		pickup.pos.y = y;
		pickup.renderable.rotationZ = 0;
		pickup.sin = 0;
		pickup.renderable.scaleX = pickup.renderable.scaleY = 1f;
		pickup.pickupRange = 75f;
		pickup.worldSpeedMult = 1;
		addPickup(pickup);
	}

	/// <summary>
	/// Counts as a NORMAL pickup when collected, but no score is assigned here. It is drawn at 1.75
	/// scale with range 150 and moves at 0.75 of world speed.
	/// </summary>
	protected void makeBoostPickup(string anim, float x, float y)
	{
		var pickup = _pickups.getNext() as Pickup;
		pickup.reset();
		pickup.animate(anim);
		pickup.type = PICKUP_TYPE.NORMAL;
		pickup.pos.x = x;
		pickup.pos.y = y;
		pickup.renderable.rotationZ = 0;
		pickup.sin = 0;
		pickup.renderable.scaleX = pickup.renderable.scaleY = 1.75f;
		pickup.pickupRange = 150f;
		pickup.worldSpeedMult = 0.75f;
		addPickup(pickup);
	}

	/** Handles the movement of active pickups on screen. */
	protected void updateActivePickups(float dt, Player player, Boomerang boomerang)
	{
		Pickup pickup;
		// Only pickups left of the right edge are processed, so pickups spawned beyond it wait
		// unchanged until they scroll in.
		for (var i = 0; i < _activePickups.Length; i++)
		{
			if (_activePickups[i] != null && _activePickups[i].pos.x < _tileGenerator.rightEdge)
			{
				pickup = _activePickups[i];
				// Boost and shield powerups are discarded once the player leaves normal mode.
				// Moving them to the left edge retires them at the end of this same pass.
				if (pickup.type == PICKUP_TYPE.POWERUP_BOOST || pickup.type == PICKUP_TYPE.POWERUP_SHIELD)
				{
					if (player.mode != PLAYER_MODE.MILES_ON_MERC_NORMAL)
						pickup.pos.x = _tileGenerator.leftEdge;
				}
				// The heat ray survives only in the blastboard, zipline, loop and trick-ramp
				// modes.
				if (pickup.type == PICKUP_TYPE.POWERUP_HEATRAY && player.mode != PLAYER_MODE.MILES_BLASTBOARD && player.mode != PLAYER_MODE.TRICK_RAMP && player.mode != PLAYER_MODE.MILES_BLASTBOARD_ZIPLINE && player.mode != PLAYER_MODE.MILES_BLASTBOARD_LOOP)
				{
					pickup.pos.x = _tileGenerator.leftEdge;
				}

				// Check for boomerang hit.
				if (!pickup.goToPlayer && boomerang.throwing && checkHit(pickup.pos, boomerang.pos,pickup.pickupRange))
				{
					// A boomerang touch starts homing, nudges the pickup 25 toward smaller y and
					// stops world scrolling for it.
					pickup.pos.y -= 25f;
					pickup.goToPlayer = true;
					pickup.useWorldSpeed = false;

					//SPARKLE IT UP
					ConstantsApp.spawnSimpleParticle(pickup.pos.x, pickup.pos.y, 5f, SIMPLE_PARTICLE_TYPE.PICKUP_RING);
				}

				// have the mission pickup fly to the player upon contact with the player or when it goes past the player
				if (!pickup.goToPlayer && pickup.type == PICKUP_TYPE.MISSION)
				{
					// Mission pickups home within 200 x of the player or once the player has
					// passed them.
					if (Math.Abs(pickup.pos.x - player.pos.x) < 200f || player.pos.x > pickup.pos.x)
					{
						pickup.goToPlayer = true;
						pickup.useWorldSpeed = false;
					}
				}

				if (!pickup.goToPlayer)
				{
					if (player.mode == PLAYER_MODE.MILES_ON_MERC_BOOST || player.mode == PLAYER_MODE.TRICK_RAMP)
					{
						// During the boost ride or trick ramp, pickups with x below 200 within 400
						// units of the player are pulled in.
						if (pickup.pos.x < 200f && checkHit(pickup.pos, player.pos, 400f))
						{
							pickup.goToPlayer = true;
							pickup.useWorldSpeed = false;
							pickup.pos.y -= 25f;
						}
					}
				}

				if (pickup.goToPlayer)
				{
					// Builds the vector from pickup to player in the shared _workPoint.
					_workPoint.toPoint(player.pos);
					_workPoint.subtractPoint(pickup.pos);
					var dist = _workPoint.length;
					// The vector length is kept at 300 or more, so speed is 5 times the distance
					// with a floor. A pickup 1000 away moves 5000·dt, and one 100 away still moves
					// 1500·dt.
					if (dist < 300f)
					{
						dist = 300f;
					}
					_workPoint.normalizeTo(dist);
					pickup.pos.x += _workPoint.x * 5f * dt;
					pickup.pos.y += _workPoint.y * 5f * dt;
					// Spins 500 per second while homing.
					pickup.renderable.rotationZ += 500f * dt;
				}

				// Check for player hit.
				if (pickup.pos.x < 300f && checkHit(pickup.pos, player.pos, pickup.pickupRange))
				{
					// Collection needs x below 300 and a distance under the pickup's range. The
					// checkHit call comes after homing because it overwrites _workPoint.
					if (pickup == _powerupTutorial)
					{
						_playerCollectedTutorialPowerup = true;
					}

					switch (pickup.type)
					{
					case PICKUP_TYPE.NORMAL:
						{
							// SPARKLE IT UP
							float pr = pickup.particleR;
							// Sparkle color comes from the pickup's own particle fields.
							ConstantsApp.spawnSimpleParticle(pickup.pos.x, pickup.pos.y, 5f, SIMPLE_PARTICLE_TYPE.SPARKLE, 4, 0f, pr, pickup.particleG, pickup.particleB, 1f, 1f);
							ConstantsApp.spawnSimpleParticle(pickup.pos.x, pickup.pos.y, 5f, SIMPLE_PARTICLE_TYPE.PICKUP_RING);
						}

						//throttle the sound so that when the magnet effect is on it doesn't play like a drum.
						if (_pickupSoundDelay <= 0f)
						{
							// At most one coin sound per 0.1 s, however many coins are collected
							// together.
							RalnoTec.instance.sound.playClip("basic_pickup", 0.5f, true);
							_pickupSoundDelay = 0.1f;
						}
						break;
					case PICKUP_TYPE.POWERUP_BOOST:
						playVO("vo_gameplay_boost_powerup");
						ConstantsApp.spawnSimpleParticle(player.pos.x, player.pos.y, 5f, SIMPLE_PARTICLE_TYPE.POWERUP_SPARKLE, 15);
						ConstantsApp.spawnSimpleParticle(player.pos.x, player.pos.y, 5f, SIMPLE_PARTICLE_TYPE.POWERUP_RING);
						ConstantsApp.spawnSimpleParticle(player.pos.x, player.pos.y, 5f, SIMPLE_PARTICLE_TYPE.SCHWING_RAY);
							
						// The powerup effect is applied by listeners of this event.
						RalnoTec.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.EVENT_POWERUP_BOOST));
						RalnoTec.instance.sound.playClip("powerup", 1f, true);
						break;
					case PICKUP_TYPE.POWERUP_HEATRAY:
						playVO("vo_gameplay_heatray");
						ConstantsApp.spawnSimpleParticle(player.pos.x, player.pos.y, 5f, SIMPLE_PARTICLE_TYPE.POWERUP_SPARKLE, 15);
						ConstantsApp.spawnSimpleParticle(player.pos.x, player.pos.y, 5f, SIMPLE_PARTICLE_TYPE.POWERUP_RING);
						ConstantsApp.spawnSimpleParticle(player.pos.x, player.pos.y, 5f, SIMPLE_PARTICLE_TYPE.SCHWING_RAY);

						RalnoTec.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.EVENT_POWERUP_HEATRAY));
						// Collecting a heat ray also switches the tile generator's spawn mode to
						// obstacles.
						_tileGenerator.setObstaclePickupSpawning(TILE_SPAWN_MODE.OBSTACLES);
						RalnoTec.instance.sound.playClip("powerup", 1f, true);
						break;
					case PICKUP_TYPE.POWERUP_SHIELD:
						playVO("vo_gameplay_shield");
						ConstantsApp.spawnSimpleParticle(player.pos.x, player.pos.y, 5f, SIMPLE_PARTICLE_TYPE.POWERUP_SPARKLE, 15);
						ConstantsApp.spawnSimpleParticle(player.pos.x, player.pos.y, 5f, SIMPLE_PARTICLE_TYPE.POWERUP_RING);
						ConstantsApp.spawnSimpleParticle(player.pos.x, player.pos.y, 5f, SIMPLE_PARTICLE_TYPE.SCHWING_RAY);

						RalnoTec.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.EVENT_POWERUP_SHIELD));
						RalnoTec.instance.sound.playClip("powerup", 1f, true);
						break;

					case PICKUP_TYPE.POWERUP_GLOW:
						playVO("vo_gameplay_glow");
						ConstantsApp.spawnSimpleParticle(player.pos.x, player.pos.y, 5f, SIMPLE_PARTICLE_TYPE.POWERUP_SPARKLE, 15);
						ConstantsApp.spawnSimpleParticle(player.pos.x, player.pos.y, 5f, SIMPLE_PARTICLE_TYPE.POWERUP_RING);
						ConstantsApp.spawnSimpleParticle(player.pos.x, player.pos.y, 5f, SIMPLE_PARTICLE_TYPE.SCHWING_RAY);

						RalnoTec.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.EVENT_POWERUP_GLOW));
						RalnoTec.instance.sound.playClip("powerup", 1f, true);
						break;
					case PICKUP_TYPE.MISSION:
						// Half the time, a cheer clip numbered RoundToInt(value·4 + 1), 1 to 5,
						// with 1 and 5 half as likely, goes through the playVO cooldown.
						if (UnityEngine.Random.value > 0.5)
							playVO("vo_gamplay_awesome_" + Mathf.RoundToInt((UnityEngine.Random.value * 4) + 1));
						_missionPickupsCollected++;
						// The count is stored in cloud data after each pickup.
						RalnoTec.instance.setInt(CLOUD.INT_MISSION_COLLECTABLES, _missionPickupsCollected);

						ConstantsApp.spawnSimpleParticle(pickup.pos.x, pickup.pos.y, 5f, SIMPLE_PARTICLE_TYPE.POWERUP_SPARKLE, 20);
						ConstantsApp.spawnSimpleParticle(pickup.pos.x, pickup.pos.y, 5f, SIMPLE_PARTICLE_TYPE.POWERUP_RING);
						ConstantsApp.spawnSimpleParticle(pickup.pos.x, pickup.pos.y, 5f, SIMPLE_PARTICLE_TYPE.PICKUP_RING);
						
						// Reaching the target plays the mission success VO directly, bypassing the
						// playVO cooldown, and ends the level.
						if (_missionPickupsCollected >= _missionPickupsMax)
						{
							RalnoTec.instance.sound.playVO(_mission.missionSuccessVO);

							player.setState(PLAYER_MODE.END_LEVEL);
						}
						break;
					case PICKUP_TYPE.GLYPH:
						int curr = RalnoTec.instance.getInt(CLOUD.INT_GLYPHS_COLLECTED);
						// The first glyph ever collected plays one of two collect clips and stores
						// a flag; later ones play the cheer half the time.
						if (!RalnoTec.instance.getBool(CLOUD.BOOL_GLYPH_VO_PLAYED))
						{
							playVO("vo_gameplay_collect_glyph_" + Mathf.RoundToInt((UnityEngine.Random.value * 1) + 1));
							RalnoTec.instance.setBool(CLOUD.BOOL_GLYPH_VO_PLAYED, true);
						}
						else if (UnityEngine.Random.value > 0.5)
							playVO("vo_gamplay_awesome_" + Mathf.RoundToInt((UnityEngine.Random.value * 4) + 1));
						ConstantsApp.spawnSimpleParticle(pickup.pos.x, pickup.pos.y, 5f, SIMPLE_PARTICLE_TYPE.POWERUP_SPARKLE, 20);
						ConstantsApp.spawnSimpleParticle(pickup.pos.x, pickup.pos.y, 5f, SIMPLE_PARTICLE_TYPE.POWERUP_RING);
						ConstantsApp.spawnSimpleParticle(pickup.pos.x, pickup.pos.y, 5f, SIMPLE_PARTICLE_TYPE.PICKUP_RING);
						ConstantsApp.spawnSimpleParticle(pickup.pos.x, pickup.pos.y, player.pos.z + 1, SIMPLE_PARTICLE_TYPE.GLYPH_BEAM);
						RalnoTec.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.EVENT_SCREEN_SHAKE, "time", 0.25f));
						// Raising the stored count is what eventually stops newSetpieceGenerated
						// from placing glyphs.
						RalnoTec.instance.modifyInt(CLOUD.INT_GLYPHS_COLLECTED, 1);
						RalnoTec.instance.sound.playClip("glyph_pickup", 1f, true);
						break;
					}

					// Moving the pickup to the left edge makes the out-of-view check below retire
					// it in this same pass.
					pickup.pos.x = _tileGenerator.leftEdge;
					pickup.goToPlayer = false;

					// Boost, heat ray and shield report a small score event, mission and glyph a
					// big one. Normal pickups and glow add straight to the stored score.
					if (pickup.type == PICKUP_TYPE.POWERUP_BOOST || pickup.type == PICKUP_TYPE.POWERUP_HEATRAY || pickup.type == PICKUP_TYPE.POWERUP_SHIELD)
					{
						RalnoTec.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.EVENT_SCORE_SMALL, "score", pickup.score, "x", pickup.pos.x, "y", pickup.pos.y));
					}
					else if (pickup.type == PICKUP_TYPE.MISSION || pickup.type == PICKUP_TYPE.GLYPH)
					{
						RalnoTec.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.EVENT_SCORE_BIG, "score", pickup.score));
					} 
					else
					{
						RalnoTec.instance.modifyFloat(CLOUD.FLOAT_SCORE, pickup.score);
					}
				}

				// Check if out of view.
				if (pickup.pos.x <= _tileGenerator.leftEdge)
				{
					// Retirement hides the pickup, deactivates it, renders once so the hidden
					// state applies, unregisters it and frees its slot for addPickup.
					pickup.renderable.visible = false;
					pickup.active = false;
					pickup.render();
					_elementManager.removeElement(pickup);
					_activePickups[i] = null;
				}
			}
		}
		pickup = null;
	}

	/** Checks whether a pickup is available and plays vo. */
	protected void playVO(string asset)
	{
		// All voice lines share one 2 s cooldown, so a clip requested inside it is dropped, not
		// queued.
		if (_voTimer <= 0)
		{
			RalnoTec.instance.sound.playVO(asset);
			_voTimer = 2f;
		}

	}

	/** Adds a pickup when it spawns. */
	protected void addPickup(Pickup pickup)
	{
		// Uses the first empty slot. When all 30 are taken, the pickup is only logged and never
		// activated or registered.
		bool added = false;
		for (var i = 0; i < _activePickups.Length; i++)
		{
			if (_activePickups[i] == null && !added)
			{
				_activePickups[i] = pickup;
				pickup.active = true;
				pickup.renderable.visible = true;
				pickup.goToPlayer = false;
				// Every pickup shares the generator's world speed point passed to the constructor.
				pickup.worldSpeed = _worldSpeed;
				_elementManager.addElement(pickup);
				added = true;
				break;
			}
		}
		if (!added)
		{
			Debug.Log("[PickupGenerator](addPickup) PICKUP WAS NOT ADDED, active pool is full!");
		}
	}

	/** Get if two points are within range. */
	protected bool checkHit(WMPoint a, WMPoint b, float dist)
	{
		// Uses the shared _workPoint, so any caller that still needs its contents must read them
		// first. The test is a strict less-than.
		_workPoint.toPoint(a);
		_workPoint.subtractPoint(b);
		if (_workPoint.length < dist)
		{
			return true;
		}
		return false;
	}

	protected virtual string getNormalPickupAnimation()
	{
		// Called once per pattern, so every pickup in one pattern shares one of three animations,
		// each about a third likely.
		float val = UnityEngine.Random.value;
		if (val < 0.33f)
		{
			return "meteoroid_1";
		}
		else if (val < 0.66f)
		{
			return "meteoroid_2";
		}
		else
		{
			return "meteoroid_3";
		}
	}
}
