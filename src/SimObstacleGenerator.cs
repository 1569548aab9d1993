/*
 * Spawns and removes obstacles, adding junk debris and extending obstacles to the base
 * ObstacleGenerator's ground, air and meteor spawning. Each time setMode receives NORMAL, it
 * randomly picks a SIM_SPAWN_MODE weighted by _difficulty. update first ticks the global spawn
 * delay and the active obstacles, then runs the spawners that the current mode combines.
 * buildEntities creates the pools before any spawning, and dispose releases the two pools added
 * here. destroyObstacle plays type-specific sound, shake and particles, then moves the obstacle to
 * the left edge.
 */
using System;
using UnityEngine;

public class SimObstacleGenerator : ObstacleGenerator
{
    /// <summary>
    /// Pool of SimExtendObs elements filled in buildEntities; makeExtendingObstacle takes from it.
    /// </summary>
    protected ElementPool _extendingObs;
    /// <summary>
    /// Pool of debris built as AirObstacle; makeJunk takes from it and marks each piece JUNK.
    /// </summary>
    protected ElementPool _junkObs;
    /// <summary>
    /// Seconds until the next extending obstacle; it counts down in updateExtendingObs and is
    /// refilled from a range that depends on difficulty.
    /// </summary>
    protected float _extendingObsTimer;
    /// <summary>
    /// Selects which spawners update runs; starts as NORMAL and is rerolled by setMode.
    /// </summary>
    protected SIM_SPAWN_MODE _simMode;
    /// <summary>
    /// Seconds until the next junk piece; refilled to 0.25–0.5 after each spawn.
    /// </summary>
    protected float _junkTimer;

    public SimObstacleGenerator(TileGenerator tileGenerator, ElementManager elementManager, WMPoint worldSpeed, Mission mission) : base(tileGenerator, elementManager, worldSpeed, mission)
    {
        _simMode = SIM_SPAWN_MODE.NORMAL;
        _extendingObsTimer = 0;
        _junkTimer = 0;
    }
    public override void dispose()
    {
        // Releases the two pools this class adds after the base clean-up; both must already have
        // been built by buildEntities, since they are used without a null check.
        base.dispose();

        _extendingObs.dispose();
        _extendingObs = null;

        _junkObs.dispose();
        _junkObs = null;
    }

    public override void setMode(OBSTACLE_SPAWN_MODE mode)
    {
        base.setMode(mode);

        // Only a switch to NORMAL rerolls _simMode; any other mode keeps the previous sim mode.
        if (mode != OBSTACLE_SPAWN_MODE.NORMAL)
            return;

        // At difficulty 3.5 and above, each of four mixed modes has a 25% chance and plain NORMAL
        // is never picked; for example, a roll of 0.6 gives EXTENDING_METEOR.
        if (_difficulty >= 3.5f)
        {
            float val = UnityEngine.Random.value;
            if (val < .25f)
            {
                _simMode = SIM_SPAWN_MODE.NORMAL_METEOR_EXTENDING;
            }
            else if (val < .50f)
            {
                _simMode = SIM_SPAWN_MODE.NORMAL_METEOR;
            }
            else if (val < .75f)
            {
                _simMode = SIM_SPAWN_MODE.EXTENDING_METEOR;
            }
            else
            {
                _simMode = SIM_SPAWN_MODE.JUNK;
            }
        }
        else
        {
            // Below 3.5, NORMAL gets 35%, and a second roll splits the rest about evenly; JUNK,
            // for example, ends up near 0.65 × 0.34 ≈ 22%.
            if (UnityEngine.Random.value < .35f)
            {
                _simMode = SIM_SPAWN_MODE.NORMAL;
            }
            else
            {
                float val = UnityEngine.Random.value;
                if (val < .33f)
                {
                    _simMode = SIM_SPAWN_MODE.EXTENDING_OBS;
                }
                else if (val < .66f)
                {
                    _simMode = SIM_SPAWN_MODE.METEOR;
                }
                else
                {
                    _simMode = SIM_SPAWN_MODE.JUNK;
                }
            }
        }
    }

    public override void update(float dt, float distance, Player player, Boomerang boomerang, float difficulty)
    {
        // The delay counts down only while it is non-negative; the junk and extending spawners
        // treat any positive value as a pause.
        if (_globalSpawnDelay >= 0)
            _globalSpawnDelay -= dt;

        // Stored before spawning so that updateExtendingObs and the next setMode read this frame's
        // difficulty.
        _difficulty = difficulty;

        // Existing obstacles are updated every frame before any spawner runs, whatever the sim
        // mode.
        updateActiveObstacles(dt, player, boomerang);

        // Every mode except JUNK includes ground obstacles; the spawners get the _worldSpeed field
        // rather than a per-frame value.
        switch (_simMode)
        {
            case SIM_SPAWN_MODE.NORMAL:
                {
                    updateGroundObstacles(dt, _worldSpeed, player, boomerang);
                    updateAirObstacles(dt, _worldSpeed, player, boomerang);
                }
                break;
            case SIM_SPAWN_MODE.JUNK:
                {
                    updateJunk(dt, _worldSpeed, player, boomerang);
                }
                break;
            case SIM_SPAWN_MODE.METEOR:
                {
                    updateGroundObstacles(dt, _worldSpeed, player, boomerang);
                    updateMeteors(dt, _worldSpeed, player, boomerang);
                }
                break;
            case SIM_SPAWN_MODE.EXTENDING_OBS:
                {
                    updateGroundObstacles(dt, _worldSpeed, player, boomerang);
                    updateExtendingObs(dt, _worldSpeed, player, boomerang);
                }
                break;
            case SIM_SPAWN_MODE.EXTENDING_METEOR:
                {
                    updateGroundObstacles(dt, _worldSpeed, player, boomerang);
                    updateExtendingObs(dt, _worldSpeed, player, boomerang);
                    updateMeteors(dt, _worldSpeed, player, boomerang);
                }
                break;
            case SIM_SPAWN_MODE.NORMAL_METEOR:
                {
                    updateGroundObstacles(dt, _worldSpeed, player, boomerang);
                    updateMeteors(dt, _worldSpeed, player, boomerang);
                    updateAirObstacles(dt, _worldSpeed, player, boomerang);
                }
                break;
            case SIM_SPAWN_MODE.NORMAL_METEOR_EXTENDING:
                {
                    updateGroundObstacles(dt, _worldSpeed, player, boomerang);
                    updateMeteors(dt, _worldSpeed, player, boomerang);
                    updateExtendingObs(dt, _worldSpeed, player, boomerang);
                    updateAirObstacles(dt, _worldSpeed, player, boomerang);
                }
                break;
        }
    }


    // Boost ring making it clear
    public void boostRing(BoostRing pBoostRing)
    {
        // Does nothing while spawning is off; otherwise it delays the next ground and air spawns
        // and clears obstacles within 500 of the ring.
        if (_mode == OBSTACLE_SPAWN_MODE.NONE)
            return;

        // The timers are overwritten, not added to, so overlapping rings do not stack the delay.
        _groundObsTimer = 2f;
        _airObsTimer = 2.5f;
        clearObstaclesInRange(pBoostRing.pos, 500);
    }

    // <summary>
    // Update junk
    // </summary>
    protected void updateJunk(float dt, WMPoint worldSpeed, Player player, Boomerang boomerang)
    {
        // No junk while spawning is off or while the player is boosting; the timer is frozen in
        // those cases.
        if (_mode == OBSTACLE_SPAWN_MODE.NONE || player.mode == PLAYER_MODE.MILES_ON_MERC_BOOST)
            return;

        // The timer keeps running during the global delay, so junk can appear on the first frame
        // after the delay ends.
        if(_junkTimer > 0)
        {
            _junkTimer -= dt;
        }

        if (_globalSpawnDelay > 0)
            return;

        if (_junkTimer <= 0)
        {
            // The interval does not depend on difficulty; for example, a roll of 0.4 gives 0.25 +
            // 0.1 = 0.35.
            _junkTimer = .25f + (UnityEngine.Random.value * .25f);

            // Over a gap, gapEndY minus 100 serves as the base height; otherwise the floor is
            // sampled 200 left of the right edge.
            if(_tileGenerator.inGap)
            {
                makeJunk(_tileGenerator.gapEndY - 100);
            }
            else
            {
                makeJunk(_tileGenerator.getFloor(_tileGenerator.rightEdge - 200, _tileGenerator.playerCeiling));
            }
        }
    }

    // <summary>
    // Update extending obs
    // </summary>
    protected void updateExtendingObs(float dt, WMPoint worldSpeed, Player player, Boomerang boomerang)
    {
        if (_mode == OBSTACLE_SPAWN_MODE.NONE || player.mode == PLAYER_MODE.MILES_ON_MERC_BOOST)
            return;

        if(_extendingObsTimer > 0)
        {
            _extendingObsTimer -= dt;
        }

        if (_globalSpawnDelay > 0)
            return;

        if (_extendingObsTimer <= 0)
        {
            // Higher difficulty shortens the interval, from 2–6 at difficulty 1 or below to 1–2 at
            // 4 and above. Exactly 3 falls into the "> 2" band, and difficulty 2.5 with a roll of
            // 0.5 gives 1.5 + 1 = 2.5.
            if (_difficulty >= 4)
                _extendingObsTimer = 1 + (UnityEngine.Random.value * 1);
            else if (_difficulty > 3)
                _extendingObsTimer = 1.5f + (UnityEngine.Random.value * 1);
            else if (_difficulty > 2)
                _extendingObsTimer = 1.5f + (UnityEngine.Random.value * 2);
            else if (_difficulty > 1)
                _extendingObsTimer = 1.5f + (UnityEngine.Random.value * 3);
            else
                _extendingObsTimer = 2 + (UnityEngine.Random.value * 4);

            if(_tileGenerator.inGap)
            {
                makeExtendingObstacle(_tileGenerator.gapEndY - 100);
            }
            else
            {
                makeExtendingObstacle(_tileGenerator.getFloor(_tileGenerator.rightEdge - 200, _tileGenerator.playerCeiling));
            }
        }
    }

    // <summary>
    // Make an extending obs
    // </summary>
    public void makeExtendingObstacle(float floor)
    {
        // Places the obstacle within ±50 of the right edge and 250 less than floor; unlike
        // makeJunk, it sets neither type nor scale.
        float pos = _tileGenerator.rightEdge;

        Obstacle obs = _extendingObs.getNext() as Obstacle;
        
        obs.pos.x = pos + (UnityEngine.Random.value * 100) - 50;
        obs.pos.y = floor - 250;

        addObstacle(obs);
    }


    // <summary>
    // Make Junk
    // </summary>
    public void makeJunk(float floor)
    {
        float pos = _tileGenerator.rightEdge;

        // Each reuse sets type, onGround and scale again, so destroyObstacle always takes the JUNK
        // branch for these.
        Obstacle obs = _junkObs.getNext() as Obstacle;
        
        obs.pos.x = pos + (UnityEngine.Random.value * 100) - 50;
        // Height varies randomly between floor and 450 less than floor.
        obs.pos.y = floor - (UnityEngine.Random.value * 450);
        obs.type = OBSTACLE_TYPE.JUNK;
        obs.onGround = false;
        obs.renderable.scaleX = obs.renderable.scaleY = .75f;
       
        addObstacle(obs);
    }



    public override void buildEntities(Transform worldTransform)
    {
        // Does not call the base version; every pool used here is built in this method, with
        // elements parked at leftEdge minus 100.
        _airObstacles = new ElementPool();
        _airObstacles.buildPool(typeof(AirObstacle), worldTransform, 20, "sim_air_obstacle_", 2, _tileGenerator.leftEdge - 100, 0f, 10f, .01f);

		_junkObs = new ElementPool();
        _junkObs.buildPool(typeof(AirObstacle), worldTransform, 20, "debris_", 5, _tileGenerator.leftEdge - 100, 0f, 10f, .01f);

        _iceGroundSpikes = new ElementPool();
        _iceGroundSpikes.buildPool(typeof(Obstacle), worldTransform, 10, "sim_obstacle_", 3, _tileGenerator.leftEdge - 100, 0f, 5f, .01f);

        _meteors = new ElementPool();
        _meteors.buildPool(typeof(Meteor), worldTransform, 5, "sim_meteor", 0, _tileGenerator.leftEdge - 100, 0f, 5f, .01f);

        _extendingObs = new ElementPool();
        _extendingObs.buildPool(typeof(SimExtendObs), worldTransform, 5, string.Empty, 0, _tileGenerator.leftEdge - 100, 0f, 5f, .01f);

		// The tutorial obstacle is parented to the world and rendered once while hidden.
		_tutorialObstacle = new TutorialObstacle(ASSET.thurio_ice_obstacle_1, string.Empty, 0f, 0f, 10f, 0f, 0f, 0f, 1f, 0f, 0f, 0f);
		_tutorialObstacle.root.transform.parent = worldTransform;

		_tutorialObstacle.renderable.visible = false;
		_tutorialObstacle.render();
    }

    protected override void destroyObstacle(Obstacle obs)
    {
        // Every listed type gets the ice-chunk poof, a screen shake and a type-specific particle
        // and sound; meteors use a longer shake value (0.25 against 0.1) and play their clip at
        // default volume.
        switch (obs.type)
        {
            case OBSTACLE_TYPE.JUNK:
                {
                    RalnoTec.instance.sound.playClip("sim_junk_hit", .75f);
                    RalnoTec.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.EVENT_SCREEN_SHAKE, new object[] { "time", .1f }));
                    ConstantsApp.spawnSimpleParticle(obs.pos.x, obs.pos.y, 5, SIMPLE_PARTICLE_TYPE.ICE_CHUNK_POOF, 2);
                    ConstantsApp.spawnSimpleParticle(obs.pos.x, obs.pos.y, 5, SIMPLE_PARTICLE_TYPE.SIM_DEBRIS, 4);
                }
                break;
            case OBSTACLE_TYPE.GROUND:
                {
                    RalnoTec.instance.sound.playClip("sim_hologram_hit", .75f);
                    RalnoTec.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.EVENT_SCREEN_SHAKE, new object[] { "time", .1f }));
                    ConstantsApp.spawnSimpleParticle(obs.pos.x, obs.pos.y, 5, SIMPLE_PARTICLE_TYPE.ICE_CHUNK_POOF, 2);
                    ConstantsApp.spawnSimpleParticle(obs.pos.x, obs.pos.y, 5, SIMPLE_PARTICLE_TYPE.SIM_OBSTACLE_ORANGE, 4);
                }
                break;
            case OBSTACLE_TYPE.EXTENDING_OBS:
                {
                    RalnoTec.instance.sound.playClip("sim_hologram_hit", .75f);
                    RalnoTec.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.EVENT_SCREEN_SHAKE, new object[] { "time", .1f }));
                    ConstantsApp.spawnSimpleParticle(obs.pos.x, obs.pos.y, 5, SIMPLE_PARTICLE_TYPE.ICE_CHUNK_POOF, 2);
                    ConstantsApp.spawnSimpleParticle(obs.pos.x, obs.pos.y, 5, SIMPLE_PARTICLE_TYPE.PICKUP_RING, 1, 0, 1, .5f, 0);
                }
                break;
            case OBSTACLE_TYPE.AIR:
                {
                    RalnoTec.instance.sound.playClip("sim_hologram_hit", .75f);
                    RalnoTec.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.EVENT_SCREEN_SHAKE, new object[] { "time", .1f }));
                    ConstantsApp.spawnSimpleParticle(obs.pos.x, obs.pos.y, 5, SIMPLE_PARTICLE_TYPE.ICE_CHUNK_POOF, 2);
                    ConstantsApp.spawnSimpleParticle(obs.pos.x, obs.pos.y, 5, SIMPLE_PARTICLE_TYPE.SIM_OBSTACLE_ORANGE, 4);
                }
                break;
            case OBSTACLE_TYPE.METEOR:
                {
                    RalnoTec.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.EVENT_SCREEN_SHAKE, new object[] { "time", .25f }));
		
                    RalnoTec.instance.sound.playClip("meteor_hit");
                    ConstantsApp.spawnSimpleParticle(obs.pos.x, obs.pos.y, 5, SIMPLE_PARTICLE_TYPE.ICE_CHUNK_POOF, 2);
                    ConstantsApp.spawnSimpleParticle(obs.pos.x, obs.pos.y, 5, SIMPLE_PARTICLE_TYPE.SIM_OBSTACLE_ORANGE, 5);
                }
                break;
        }

        // Whatever its type, the obstacle is then moved to the left edge; a type with no case gets
        // no effects but is still moved.
        obs.pos.x = _tileGenerator.leftEdge;
    }
}
