/*
 * Spawns, tracks and retires the obstacles of an endless side-scrolling run: ground ice spikes,
 * floating ice, falling stalactites, meteors and a single tutorial obstacle. Each spawned obstacle
 * comes from a pool and is registered in a fixed 50-slot active array and with the element
 * manager, and every per-frame update walks that array to resolve heat-ray, shield, player,
 * boomerang and ground hits. Spawning is paced by per-type countdown timers whose ranges shrink as
 * difficulty rises, all gated by a shared global spawn delay and the spawn mode. World events such
 * as loops, ziplines and ramps reset that delay and push nearby obstacles off-screen.
 * buildEntities must run before any spawn, and dispose ends the generator's use.
 */
using System;
using UnityEngine;

public class ObstacleGenerator {
    /// <summary>
    /// Added score fraction per shield kill in a combo; with a combo of 3 the obstacle score is
    /// multiplied by 1 + 3 * 0.2 = 1.6.
    /// </summary>
    protected const float _COMBO_MULTIPLIER = 0.2f;

    /// <summary>
    /// Seconds during which no air obstacle or meteor may spawn and spawnGroundObstacle returns
    /// early; world events and setMode set it, and update counts it down.
    /// </summary>
    protected float _globalSpawnDelay;
    protected WorldTile _lastTile;
    protected TileGenerator _tileGenerator;
    /// <summary>
    /// Pools for each obstacle kind; they stay null until buildEntities runs, so every spawn path
    /// depends on that call.
    /// </summary>
    protected ElementPool _airObstacles, _meteors, _iceGroundSpikes, _stalactites;
    protected WMPoint _workPoint;
    protected float _difficulty;
    /// <summary>
    /// Fixed-size slot table of live obstacles; a null entry is a free slot, and addObstacle takes
    /// the first one it finds.
    /// </summary>
    protected Obstacle[] _activeObstacles;
    protected ElementManager _elementManager;
    protected WMPoint _worldSpeed;
    protected OBSTACLE_SPAWN_MODE _mode;

    /// <summary>
    /// Countdown to the next allowed ground spawn; it is decremented in updateGroundObstacles but
    /// only checked when a new tile arrives.
    /// </summary>
    protected float _groundObsTimer;

    protected float _meteorTimer;
    /// <summary>
    /// Upper bound of the meteor interval, taken from the mission; each reset draws a value between
    /// half of it and all of it.
    /// </summary>
    protected float _meteorTimerMax;
    protected bool _spawnMeteors;
    /// <summary>
    /// Seconds left in the current meteor on/off segment; when it runs out, _spawnMeteors flips.
    /// </summary>
    protected float _meteorSegmentDelay;

    protected float _airObsTimer;

    /// <summary>
    /// Seconds before the shield combo resets; each shield kill restarts it at 3, so kills less
    /// than 3 seconds apart keep building the multiplier.
    /// </summary>
    protected float _shieldComboTimer;
    protected int _shieldCombo;

    /// <summary>
    /// Set once the tutorial obstacle scrolls past the left edge without hitting the player;
    /// nothing in this class clears it again.
    /// </summary>
    protected bool _playerAvoidedTutorialObstacle;

    protected TutorialObstacle _tutorialObstacle;

    protected Transform _worldTransform;

    protected Mission _mission;

    /// <summary>
    /// Only stores references and sets starting timers; pools are not created until buildEntities.
    /// </summary>
    public ObstacleGenerator(TileGenerator tileGenerator, ElementManager elementManager, WMPoint worldSpeed, Mission mission) {
        _mission = mission;

        _worldSpeed = worldSpeed;
        _elementManager = elementManager;
        _tileGenerator = tileGenerator;

        _workPoint = new WMPoint(0, 0, 0);

        _activeObstacles = new Obstacle[50];

        _mode = OBSTACLE_SPAWN_MODE.NONE;

        _groundObsTimer = 0;

        // The first meteor waits the full mission interval, while later ones use the randomized
        // half-to-full range.
        _meteorTimer = _meteorTimerMax = _mission.obstacleData.meteorTimer;
        _spawnMeteors = true;
        // Meteors start in an "on" segment lasting 20 seconds, after which segments alternate
        // every 15 seconds.
        _meteorSegmentDelay = 20;

        // The first air obstacle can appear 1.5 seconds into an active mode, unless the global
        // delay is still running.
        _airObsTimer = 1.5f;
        _globalSpawnDelay = 0;

        _shieldComboTimer = 0; _shieldCombo = 0;

        _playerAvoidedTutorialObstacle = false;
    }

    /// <summary>
    /// Creates the four pools under the given world transform and keeps the transform so the
    /// tutorial obstacle can be parented to it later.
    /// </summary>
    public virtual void buildEntities(Transform worldTransform) {
        _worldTransform = worldTransform;

        _airObstacles = new ElementPool();
        _airObstacles.buildPool(typeof(AirObstacle), worldTransform, 10, "thurio_floating_ice_", 4, _tileGenerator.leftEdge - 100, 0, 10, 0.01f);

        _iceGroundSpikes = new ElementPool();
        _iceGroundSpikes.buildPool(typeof(Obstacle), worldTransform, 25, "thurio_ice_obstacle_", 4, _tileGenerator.leftEdge - 100, 0, 10, 0.01f);

        _stalactites = new ElementPool();
        _stalactites.buildPool(typeof(Obstacle), worldTransform, 25, "thurio_stalactites_purple_", 2, _tileGenerator.leftEdge - 100, 0, 10, 0.01f);

        _meteors = new ElementPool();
        _meteors.buildPool(typeof(Meteor), worldTransform, 5, "meteorite_1", 0, _tileGenerator.leftEdge - 100, 0, 10, 0.01f);
    }

    /// <summary>
    /// Switching mode also imposes a 2 second quiet period so obstacles do not appear the instant
    /// spawning is enabled.
    /// </summary>
    public virtual void setMode(OBSTACLE_SPAWN_MODE mode) {
        _mode = mode;
        _globalSpawnDelay = 2;
    }

    /// <summary>
    /// Every slot holding an obstacle is unregistered from the element manager and deactivated
    /// before the pools are disposed.
    /// </summary>
    public virtual void dispose() {
        // remove all the active obstacles
        for (var i = 0; i < _activeObstacles.Length; i++) {
            if (_activeObstacles[i] != null) {
                _elementManager.removeElement(_activeObstacles[i]);
                _activeObstacles[i].active = false;
                _activeObstacles[i] = null;
            }
        }

        // After this the generator cannot be updated or spawn again, because the array, work point
        // and pools are all null.
        _activeObstacles = null;
        _worldTransform = null;

        _workPoint.dispose();
        _workPoint = null;

        _airObstacles.dispose();
        _airObstacles = null;

        _meteors.dispose();
        _meteors = null;

        _iceGroundSpikes.dispose();
        _iceGroundSpikes = null;

        // Only the stalactite pool and the tutorial obstacle are null-checked; the other pools are
        // disposed directly.
        if (_stalactites != null) {
            _stalactites.dispose();
            _stalactites = null;
        }

        if (_tutorialObstacle != null) {
            _tutorialObstacle.dispose();
            _tutorialObstacle = null;
        }

        _elementManager = null;
        _worldSpeed = null;
    }


    /// <summary>
    /// Called once per frame: active obstacles are resolved first, then each spawner advances its
    /// timer and may add new obstacles.
    /// </summary>
    public virtual void update(float dt, float distance, Player player, Boomerang boomerang, float difficulty) {
        // The delay stops decreasing once it drops below zero, so it ends slightly negative
        // instead of falling without bound.
        if (_globalSpawnDelay >= 0) _globalSpawnDelay -= dt;
        _difficulty = difficulty;

        updateActiveObstacles(dt, player, boomerang);
        updateGroundObstacles(dt, _worldSpeed, player, boomerang);
        updateAirObstacles(dt, _worldSpeed, player, boomerang);
        updateCeilingObstacles(dt, _worldSpeed, player, boomerang);
        updateMeteors(dt, _worldSpeed, player, boomerang);
    }


    /// <summary>
    /// Needs a tile to measure the floor from; if no tile has been generated yet, the call does
    /// nothing.
    /// </summary>
    public void spawnTutorialObstacle() {
        if (_lastTile != null) {
            // The tutorial obstacle is built once, outside any pool, and reused on later calls.
            if (_tutorialObstacle == null) {
                _tutorialObstacle = new TutorialObstacle(ASSET.thurio_ice_obstacle_1, String.Empty, 0, 0, 10, 0, 0, 0, 1, 0, 0, 0);
                _tutorialObstacle.root.transform.parent = _worldTransform;
                _tutorialObstacle.renderable.visible = false;
                _tutorialObstacle.render();

            }
            // An active tutorial obstacle is already on screen, so a second call while it is live
            // does not reposition or re-add it.
            if (!_tutorialObstacle.active) {
                _tutorialObstacle.renderable.scaleX = _tutorialObstacle.renderable.scaleY = 0.75f;

                _tutorialObstacle.pos.x = _tileGenerator.rightEdge;
                // The obstacle is placed 100 units above the floor, using the same offset as the
                // ground spikes in makeGroundObstacle.
                _tutorialObstacle.pos.y = _lastTile.getFloor(_tutorialObstacle.pos.x, _tileGenerator.playerCeiling) - 80 - 20;

                addObstacle(_tutorialObstacle);
            }
        }
    }

    public bool playerClearedTutorialObstacle() {
        return _playerAvoidedTutorialObstacle;
    }



    /// <summary>
    /// The latest tile is kept for the tutorial obstacle, and ground spawning is tried on every new
    /// tile, unless the player is in the boost mode.
    /// </summary>
    public void newTileGenerated(WorldTile tile, Player player) {
        _lastTile = tile;

        if (player.mode == PLAYER_MODE.MILES_ON_MERC_BOOST) return;

        spawnGroundObstacle(tile, player);
    }


    public void startGap(WorldTile tile, Player player, float dist, bool isZipline) {

    }


    public void newPlateauGenerated(WorldTile tile, Player player) {
    }


    public void newGapPlatformGenerated(WorldTile tile, Player player) {

    }

    /// <summary>
    /// A loop stops spawning for 2 seconds and clears obstacles within 300 units of it; the other
    /// world-event handlers below follow the same pattern with their own delays.
    /// </summary>
    public void loop(Loop loop) {
        if (_mode == OBSTACLE_SPAWN_MODE.NONE) return;
        _globalSpawnDelay = 2;
        clearObstaclesInRange(loop.pos, 300);
    }

    public void beakTweakPole(BeakTweakPole pole) {
        if (_mode == OBSTACLE_SPAWN_MODE.NONE) return;
        _globalSpawnDelay = 1.5f;
        clearObstaclesInRange(pole.pos, 300);
    }

    public void zipline(Zipline zipline) {
        if (_mode == OBSTACLE_SPAWN_MODE.NONE) return;
        _globalSpawnDelay = 3;
        clearObstaclesInRange(zipline.pos, 300);
    }

    public void trickRamp(WorldTile tile) {
        if (_mode == OBSTACLE_SPAWN_MODE.NONE) return;

        _globalSpawnDelay = 4;
        clearObstaclesInRange(tile.pos, 300);
    }

    /// <summary>
    /// Unlike the handlers above, geyser and river clear obstacles and set the delay even when the
    /// mode is NONE.
    /// </summary>
    public void geyser(WorldTile tile) {
        clearObstaclesInRange(tile.pos, 300);
        _globalSpawnDelay = 1;
    }

    public void river(WorldTile tile) {
        clearObstaclesInRange(tile.pos, 300);
        _globalSpawnDelay = 1;
    }


    // place obstacles at the setpiece's obstacle slots
    public virtual void newSetpieceGenerated(SetPiece setpiece, Player player) {
        // Each slot in the setpiece spawns one obstacle through the normal make functions, which
        // also register it, and then moves it to the setpiece position plus the slot offset,
        // overriding where the make function placed it.
        foreach (var obsDat in setpiece.obstacles){
            var type = obsDat.type;
            switch (type) {
                case OBSTACLE_TYPE.GROUND:
                    var obsG = makeGroundObstacle(setpiece, player);
                    obsG.pos.to(setpiece.pos.x + obsDat.x, setpiece.pos.y + obsDat.y, 0);
                    break;
                
                case OBSTACLE_TYPE.AIR:
                    var obsA = makeAirObstacle(0);
                    obsA.pos.to(setpiece.pos.x + obsDat.x, setpiece.pos.y + obsDat.y, 0);
                    break;
                
                case OBSTACLE_TYPE.CEILING:
                    var obsC = makeCeilingObstacle(0);
                    obsC.pos.to(setpiece.pos.x + obsDat.x, setpiece.pos.y + obsDat.y, 0);
                    break;
            }
        }
    }

    /* --- =============================== PRIVATE ============== ==== --- */


    protected void clearObstaclesInRange(WMPoint pos, float range) {
        // Obstacles in range are not destroyed here, only moved to the left edge; the next
        // updateActiveObstacles pass then removes them without playing any break effects.
        for (var i = 0; i < _activeObstacles.Length; i++) {
            if (_activeObstacles[i] != null) {
                if (checkHit(pos, _activeObstacles[i].pos, range)) {
                    _activeObstacles[i].pos.x = _tileGenerator.leftEdge;
                }
            }
        }
    }

    /// <summary>
    /// Spawns at most one ground obstacle per call, only when the ground timer has run out; a tile
    /// that arrives while the timer is still running gets no obstacle.
    /// </summary>
    protected void spawnGroundObstacle(WorldTile tile, Player player) {
        if (_mode == OBSTACLE_SPAWN_MODE.NONE) return;
        if (_globalSpawnDelay > 0) return;

        // The timer is reloaded before the tile type is checked, so a non-ground tile still uses
        // up this spawn opportunity.
        if (_groundObsTimer <= 0) {
            // Higher difficulty gives shorter gaps: at difficulty 2.5 the branch for values above
            // 2 gives 1 to 2 seconds, while exactly 3.0 also falls into that branch because the
            // test is strictly greater than 3.
            if (_difficulty >= 4f) {
                _groundObsTimer = 0.25f + UnityEngine.Random.value * 0.5f;
            }else if(_difficulty>3f){

                _groundObsTimer = 0.5f + UnityEngine.Random.value * 0.75f;
            }else if (_difficulty > 2f) {
                _groundObsTimer = 1f + UnityEngine.Random.value * 1f;
            }else if (_difficulty > 1f) {
                _groundObsTimer = 1.25f + UnityEngine.Random.value * 1.5f;
            }else {
                _groundObsTimer = 1.5f + UnityEngine.Random.value * 3f;
            }

            if (tile != null && tile.colType == TILE_COLLISION.GROUND) {
                makeGroundObstacle(tile,player);
            }
        }
    }

    /// <summary>
    /// Places a spike 30 units into the tile and sits it on the tile's floor.
    /// </summary>
    public Obstacle makeGroundObstacle(WorldTile tile, Player player) {
        var obs = _iceGroundSpikes.getNext() as Obstacle;
        obs.renderable.scaleX = obs.renderable.scaleY = 0.75f;
        // Flipping scaleX on half of the spikes mirrors them horizontally for variety.
        if (UnityEngine.Random.value < 0.5f) obs.renderable.scaleX *= -1;
        obs.renderable.visible = true;
        obs.pos.x = tile.pos.x + 30;
        // The floor value minus 100 places the spike above the surface, since y grows downward, as
        // the ground check in updateActiveObstacles treats larger y as below the floor.
        obs.pos.y = tile.getFloor(obs.pos.x, _tileGenerator.playerCeiling) - 80 - 20;
        obs.velocity.y = 0;
        obs.type = OBSTACLE_TYPE.GROUND;
        addObstacle(obs);
        return obs;
    }

    /// <summary>
    /// Spawns floating ice at the right edge, within 50 units either way of it horizontally.
    /// </summary>
    public Obstacle makeAirObstacle(float floor) {
        var spawnX =  _tileGenerator.rightEdge;
        
        var obs = _airObstacles.getNext() as Obstacle;
        obs.pos.x = spawnX + UnityEngine.Random.value * 100 - 50;
        // The height is 250 to 650 units above the given floor value; setpieces pass 0, but they
        // then overwrite the position.
        obs.pos.y = floor - 250 - UnityEngine.Random.value * 400;
        obs.velocity.y = 0;
        obs.renderable.visible = true;
        obs.type = OBSTACLE_TYPE.AIR;
        obs.onGround = false;
        obs.renderable.scaleX = obs.renderable.scaleY = 0.75f;
        addObstacle(obs);
        return obs;
    }

    /// <summary>
    /// Spawns a stalactite near the right edge, hanging 100 units below the given ceiling value.
    /// </summary>
    public Obstacle makeCeilingObstacle(float ceiling) {
        var spawnX = _tileGenerator.rightEdge;

        var obs = _stalactites.getNext() as Obstacle;
        obs.pos.x = spawnX + UnityEngine.Random.value * 100 - 50;
        // A zero vertical velocity marks the stalactite as not yet triggered, which
        // updateCeilingObstacles relies on.
        obs.pos.y = ceiling + 80 + 20;
        obs.velocity.y = 0;
        obs.renderable.visible = true;
        obs.type = OBSTACLE_TYPE.CEILING;
        obs.onGround = false;
        obs.renderable.scaleX = obs.renderable.scaleY = 0.75f;
        addObstacle(obs);
        return obs;
    }

    /// <summary>
    /// Registering an obstacle here is what makes it move with the world speed and be
    /// collision-checked, because it also joins the element manager and takes a slot.
    /// </summary>
    protected void addObstacle(Obstacle obs) {
        bool added = false;
        for (var i = 0; i < _activeObstacles.Length; i++) {
            if (_activeObstacles[i] == null) {
                _activeObstacles[i] = obs;
                obs.active = true;
                obs.renderable.visible = true;
                obs.worldSpeed = _worldSpeed;

                _elementManager.addElement(obs);

                added = true;
                break;
            }
        }
        // When all 50 slots are taken, the obstacle is only logged and is not registered, so it
        // never moves with the world or takes part in hit checks.
        if (!added) {
            UnityEngine.Debug.Log("[ObstacleGenerator](addObstacle) OBSTACLE WAS NOT ADDED, active pool is full!");
        }
    }

    /// <summary>
    /// Only advances the ground timer, because the actual spawn happens per tile in
    /// spawnGroundObstacle.
    /// </summary>
    protected void updateGroundObstacles(float dt, WMPoint worldSpeed, Player player, Boomerang boomerang) {
        if (_mode == OBSTACLE_SPAWN_MODE.NONE) return;

        if (_groundObsTimer > 0) {
            _groundObsTimer -= dt;
        }
    }

    /// <summary>
    /// Air obstacles are skipped entirely below difficulty 0.25 and during the boost mode.
    /// </summary>
    protected void updateAirObstacles(float dt, WMPoint worldSpeed, Player player, Boomerang boomerang) {
        if (_mode == OBSTACLE_SPAWN_MODE.NONE || player.mode == PLAYER_MODE.MILES_ON_MERC_BOOST) return;
        if (_difficulty < 0.25f) return;

        // The timer keeps counting during the global delay, so an overdue spawn fires as soon as
        // the delay ends.
        if (_airObsTimer > 0) {
            _airObsTimer -= dt;
        }

        // don't spawn if it's time to spawn, but we just did
        if (_globalSpawnDelay > 0) return;

        if (_airObsTimer <= 0) {
            // For example, at difficulty 1.5 the interval is 0.75 to 2.75 seconds, while at 4 or
            // above it shrinks to 0.25 to 1.25 seconds.
            if (_difficulty >= 4f) {
                _airObsTimer = 0.25f + UnityEngine.Random.value * 1f;
            }else if(_difficulty >3){
                _airObsTimer = 0.5f + UnityEngine.Random.value * 1f;
            }else if(_difficulty >2){
                _airObsTimer = 0.75f + UnityEngine.Random.value * 1f;
            }else if(_difficulty > 1){
                _airObsTimer = 0.75f + UnityEngine.Random.value * 2f;
            }else {
                _airObsTimer = 1f + UnityEngine.Random.value * 3f;
            }

            // Over a gap, the height is measured from 300 below the gap end, because there is no
            // floor under the spawn point.
            if (_tileGenerator.inGap) {
                makeAirObstacle(_tileGenerator.gapEndY + 300);
            }else {
                makeAirObstacle(_tileGenerator.getFloor(_tileGenerator.rightEdge - 200, _tileGenerator.playerCeiling));
            }
        }
    }

    /// <summary>
    /// Triggers stalactites once the player comes within 50 units of passing them; this runs in
    /// every mode, including NONE.
    /// </summary>
    protected void updateCeilingObstacles(float dt, WMPoint worldSpeed, Player player, Boomerang boomerang) {
        foreach (var obs in _activeObstacles) {
            // The zero-velocity test makes each stalactite roll only once: 25% fall at 400, and
            // the rest get a tiny nonzero speed so they count as rolled and are never picked
            // again.
            if (obs != null && obs.type == OBSTACLE_TYPE.CEILING && obs.pos.x - 50 < player.pos.x && obs.velocity.y == 0) {
                if (UnityEngine.Random.value < 0.25) {
                    obs.velocity.y = 400;
                }else {
                    obs.velocity.y = 0.001f;
                }
            }
        }
    }

    /// <summary>
    /// Meteors need an active mode, no boost, and meteors enabled in the mission data.
    /// </summary>
    protected void updateMeteors(float dt, WMPoint worldSpeed, Player player, Boomerang boomerang) {
        if (_mode == OBSTACLE_SPAWN_MODE.NONE || player.mode == PLAYER_MODE.MILES_ON_MERC_BOOST) return;
        if (!_mission.obstacleData.meteors) return;

        // The on/off segment clock runs even while meteors are switched off, so off segments also
        // last 15 seconds.
        _meteorSegmentDelay -= dt;
        if (_meteorSegmentDelay <= 0) {
            _spawnMeteors = !_spawnMeteors;
            _meteorSegmentDelay = 15;
        }

        if (!_spawnMeteors) return;

        if (_meteorTimer > 0) {
            _meteorTimer -= dt;
        }

        // don't spawn if it's time to spawn, but we just did
        if (_globalSpawnDelay > 0) return;

        if (_meteorTimer <= 0) {
            RalnoTec.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.EVENT_METEOR_SPAWN));
            
            // With a mission interval of 4 seconds, the next meteor comes 2 to 4 seconds later.
            _meteorTimer = _meteorTimerMax*0.5f + UnityEngine.Random.value*_meteorTimerMax*0.5f;

            var meteor = _meteors.getNext() as Meteor;
            // Meteors start 700 units beyond the right edge and 100 units above the player
            // ceiling.
            meteor.pos.x = _tileGenerator.rightEdge + 700;
            meteor.pos.y = _tileGenerator.playerCeiling - 100;

            // The aim is fixed at spawn: the vector from the meteor to the player's position at
            // that moment, scaled to Meteor.SPEED.
            _workPoint.toPoint(player.pos);
            _workPoint.subtractPoint(meteor.pos);
            _workPoint.normalizeTo(Meteor.SPEED);
            meteor.velocity.x = _workPoint.x;
            meteor.velocity.y = _workPoint.y;

            addObstacle(meteor);
        }
    }

    // per-frame obstacle checks
    protected void updateActiveObstacles(float dt, Player player, Boomerang boomerang) {
        Obstacle obs;
        bool didHit = false;

        // The combo resets only after a full 3 seconds with no shield kill.
        if (_shieldComboTimer > 0) {
            _shieldComboTimer -= dt;
            if (_shieldComboTimer <= 0) {
                _shieldCombo = 0;
            }
        }

        // Several outcomes can apply to the same obstacle in one pass; a kill moves it to the left
        // edge through destroyObstacle, so the later checks run against that position, and the
        // out-of-bounds block below frees the slot in that same pass.
        for (int i = 0; i < _activeObstacles.Length; i++) {
            if (_activeObstacles[i] != null) {

                obs = _activeObstacles[i];
                // don't check for collisions if it's faaar away 
                // don't check for collisions if it's just showing up
                if (obs.active && obs.pos.x < _tileGenerator.rightEdge) {

                    // didHit is reset only for obstacles inside this check, and it feeds the
                    // tutorial avoidance test below.
                    didHit = false;
                    float obsScore;

                    // LASER BEAM KILL
                    if (player.heatray
                       && player.mode == PLAYER_MODE.MILES_BLASTBOARD
                       && obs.killWithBoomerang
                       && player.heatrayCooldown <= 0
                       && checkHit(obs.pos, player.pos, player.heatrayRange)
                       && obs.pos.x > player.pos.x
                    ) { // only if it's in FRONT of the player
                        RalnoTec.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.EVENT_SCORE_SMALL, "score", RalnoTec.instance.getFloat(CLOUD.FLOAT_SCORE_OBSTACLE), "x", obs.pos.x, "y", obs.pos.y));

                        RalnoTec.instance.sound.playClip("heat_ray");

                        // The beam particles are centred halfway between the player and the
                        // obstacle, rotated to the beam angle and scaled by half the distance
                        // divided by 256.
                        _workPoint.toPoint(obs.pos);
                        _workPoint.subtractPoint(player.pos);
                        _workPoint.normalizeTo(_workPoint.length * 0.5f);
                        var scale = _workPoint.length / 256;
                        ConstantsApp.spawnSimpleParticle(player.pos.x + _workPoint.x, player.pos.y + _workPoint.y, 5, SIMPLE_PARTICLE_TYPE.HEATRAY_BEAM, 1, Mathf.Atan2(_workPoint.y, _workPoint.x) * Mathf.Rad2Deg, 1, 1, 1, scale);
                        scale = _workPoint.length / 256;
                        ConstantsApp.spawnSimpleParticle(player.pos.x + _workPoint.x, player.pos.y + _workPoint.y, 5, SIMPLE_PARTICLE_TYPE.HEATRAY_BEAM2, 1, Mathf.Atan2(_workPoint.y, _workPoint.x) * Mathf.Rad2Deg + 180, 1, 1, 1, scale);

                        ConstantsApp.spawnSimpleParticle(obs.pos.x, obs.pos.y, 5, SIMPLE_PARTICLE_TYPE.POWERUP_RING);

                        // The heat ray fires at most one kill per cooldown, because the cooldown
                        // is restarted here and the test above requires it to be at or below zero.
                        player.heatrayCooldown = player.heatrayCooldownMax;
                        player.shootHeatray();
                        destroyObstacle(obs);
                        obs.active = false;
                    }

                    // SHIELD BURST KILL
                    if (player.shield && checkHit(obs.pos, player.pos, player.shieldRange)) {
                        // Each kill inside the combo window raises the multiplier, so the second
                        // kill scores 1.4 times the obstacle score and the third 1.6 times.
                        _shieldCombo += 1;
                        obsScore = RalnoTec.instance.getFloat(CLOUD.FLOAT_SCORE_OBSTACLE) * (1 + _shieldCombo * _COMBO_MULTIPLIER);
                        _shieldComboTimer = 3;
                        RalnoTec.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.EVENT_SCORE_SMALL, "score", obsScore, "x", obs.pos.x, "y", obs.pos.y));
                        ConstantsApp.spawnSimpleParticle(obs.pos.x, obs.pos.y, 5, SIMPLE_PARTICLE_TYPE.POWERUP_RING);
                        destroyObstacle(obs);
                        obs.active = false;
                    }

                    // CHECK PLAYER COLLISION
                    if (obs.specialCollision) {
                        // Obstacles with their own collision shape decide the hit themselves; the
                        // shared work point is passed in as scratch.
                        if (obs.customCollision(player.pos, _workPoint)) {
                            didHit = true;
                            obs.active = false;
                            destroyObstacle(obs);
                            RalnoTec.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.EVENT_PLAYER_HIT));
                        }
                    }else if (checkHit(obs.pos, player.pos, obs.hitRange)) {
                        didHit = true;
                        obs.active = false;
                        destroyObstacle(obs);
                        RalnoTec.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.EVENT_PLAYER_HIT));
                    }

                    // CHECK RANG COLLISION
                    if (boomerang.throwing && checkHit(obs.pos, boomerang.pos, obs.hitRange)) {
                        RalnoTec.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.EVENT_SCORE_SMALL, "score", RalnoTec.instance.getFloat(CLOUD.FLOAT_SCORE_OBSTACLE), "x", obs.pos.x, "y", obs.pos.y));

                        // remove the obstacle
                        if (!boomerang.returning) boomerang.returnToPlayer();
                        // A boomerang hit always deactivates the obstacle, but only
                        // boomerang-killable ones are destroyed; the rest stay in their slot,
                        // inactive and no longer checked, until they scroll past the left edge.
                        obs.hitByRang();
                        obs.active = false;
                        if (obs.killWithBoomerang) {
                            destroyObstacle(obs);
                        }
                    }

                    // REMOVE IF HITTING GROUND
                    if (obs.collideWithGround) {
                        // Ground-colliding obstacles such as meteors break once their lower
                        // extent, position plus hit range, passes the floor below them.
                        float floor = _tileGenerator.getFloor(obs.pos.x, obs.pos.y);
                        if (obs.pos.y + obs.hitRange > floor) {
                            destroyObstacle(obs);
                        }
                    }

                    // Subclass hook that runs after the hit checks, only for obstacles that are on
                    // screen.
                    _specialObstacleUpdate(obs, dt, player, boomerang);
                }

                // reset when out of bounds
                if (obs.pos.x <= _tileGenerator.leftEdge) {
                    // tutorial
                    if (!didHit && obs == _tutorialObstacle) {
                        // The tutorial counts as avoided only if it leaves the screen in a pass
                        // where it did not hit the player.
                        _playerAvoidedTutorialObstacle = true;
                    }
                    // Rendering once with visibility off hides the obstacle before it is
                    // unregistered and its slot is freed.
                    obs.renderable.visible = false;
                    obs.active = false;
                    obs.render();
                  
                    _elementManager.removeElement(obs);
                    _activeObstacles[i] = null;
                }

            } // end if obs != null
        } // end for i
        obs = null;
    }

    /// <summary>
    /// Empty by default; subclasses override it for per-obstacle behaviour during the active pass.
    /// </summary>
    protected virtual void _specialObstacleUpdate(Obstacle obs, float dt, Player player, Boomerang boomerang) {
    }

    /// <summary>
    /// Plays the break effects for the obstacle's type and then moves it to the left edge, which
    /// lets updateActiveObstacles release its slot.
    /// </summary>
    protected virtual void destroyObstacle(Obstacle obs) {
        switch (obs.type) {
            case OBSTACLE_TYPE.GROUND:
                // The clip suffix is 1 or 2, since Random.value lies between 0 and 1 and the sum
                // is rounded.
                RalnoTec.instance.sound.playClip("thurio_break_ice_" + Mathf.Round(1 + UnityEngine.Random.value * 1), 0.75f);
                RalnoTec.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.EVENT_SCREEN_SHAKE, "time", 0.1f));
                ConstantsApp.spawnSimpleParticle(obs.pos.x, obs.pos.y, 5, SIMPLE_PARTICLE_TYPE.ICE_CHUNK_POOF, 4);
                ConstantsApp.spawnSimpleParticle(obs.pos.x, obs.pos.y, 5, SIMPLE_PARTICLE_TYPE.THURIO_ICE, 4);
                break;

            case OBSTACLE_TYPE.AIR:
                RalnoTec.instance.sound.playClip("thurio_break_ice_" + Mathf.Round(1 + UnityEngine.Random.value * 1), 0.75f);
                RalnoTec.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.EVENT_SCREEN_SHAKE, "time", 0.1f));
                ConstantsApp.spawnSimpleParticle(obs.pos.x, obs.pos.y, 5, SIMPLE_PARTICLE_TYPE.ICE_CHUNK_POOF, 4);
                ConstantsApp.spawnSimpleParticle(obs.pos.x, obs.pos.y, 5, SIMPLE_PARTICLE_TYPE.THURIO_ICE, 4);
                break;

            case OBSTACLE_TYPE.CEILING:
                RalnoTec.instance.sound.playClip("thurio_break_ice_" + Mathf.Round(1 + UnityEngine.Random.value * 1), 0.75f);
                RalnoTec.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.EVENT_SCREEN_SHAKE, "time", 0.1f));
                ConstantsApp.spawnSimpleParticle(obs.pos.x, obs.pos.y, 5, SIMPLE_PARTICLE_TYPE.THURIO_STALACTITE, 3);
                break;

            case OBSTACLE_TYPE.METEOR:
                RalnoTec.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.EVENT_SCREEN_SHAKE, "time", 0.25f));
                RalnoTec.instance.sound.playClip("meteor_hit");
                ConstantsApp.spawnSimpleParticle(obs.pos.x, obs.pos.y, 5, SIMPLE_PARTICLE_TYPE.THURIO_METEOR, 8);
                break;
        }

        // Types without a case here are still moved off-screen, just without sound or particles.
        obs.pos.x = _tileGenerator.leftEdge;
    }

    /// <summary>
    /// Compares the distance between the two points with dist using the shared work point, so any
    /// value held in _workPoint is overwritten by each call.
    /// </summary>
    protected bool checkHit(WMPoint a, WMPoint b, float dist) {
        _workPoint.toPoint(a);
        _workPoint.subtractPoint(b);
        // The test is strict, so points exactly dist apart do not count as a hit.
        if (_workPoint.length < dist) return true;
        return false;
    }
}
