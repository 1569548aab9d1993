/*
 * Sets up obstacles for Calpurnia levels. buildEntities creates the air, ground, ceiling and
 * meteor ElementPools and a hidden tutorial obstacle under the world transform. destroyObstacle
 * plays a sound, a screen shake and particles chosen by obstacle type, then moves the obstacle to
 * the left edge. buildEntities has to run first, as it fills the protected pool fields kept by
 * ObstacleGenerator. Ground, air and meteor pools use Calpurnia asset prefixes, while the ceiling
 * pool reuses the Calandra ceiling rock assets.
 */
using System;
using Random = UnityEngine.Random;
using UnityEngine;

public class CalpurniaObstacleGenerator : ObstacleGenerator {
    public CalpurniaObstacleGenerator(TileGenerator tileGenerator, ElementManager elementManager, WMPoint worldSpeed, Mission mission)
        : base(tileGenerator, elementManager, worldSpeed, mission) {
	}
	
	public override void dispose() {
		base.dispose();
	}

    public override void buildEntities(Transform worldTransform) {
        _worldTransform = worldTransform;
        _airObstacles = new ElementPool();
        _airObstacles.buildPool(typeof(AirObstacle), worldTransform, 10, "calpurnia_air_obstacle_", 2, _tileGenerator.leftEdge - 100f, 0f, 10f, 0.01f);
        _iceGroundSpikes = new ElementPool();
        _iceGroundSpikes.buildPool(typeof(Obstacle), worldTransform, 25, "calpurnia_ground_obstacle_", 3, _tileGenerator.leftEdge - 100f, 0f, 10f, 0.01f);
        _stalactites = new ElementPool();
        _stalactites.buildPool(typeof(Obstacle), worldTransform, 25, "calandra_ceiling_rock_", 3, _tileGenerator.leftEdge - 100f, 0f, 10f, 0.01f);
        _meteors = new ElementPool();
        // The meteor pool passes 5f where every other pool passes 10f, and it takes a name prefix
        // with 2 after it rather than a single asset name.
        _meteors.buildPool(typeof(Meteor), worldTransform, 5, "calpurnia_firey_meteor_", 2, _tileGenerator.leftEdge - 100f, 0f, 5f, 0.01f);
        
        // The tutorial obstacle is created once, parented to the world, hidden and then rendered,
        // so it is ready without being seen.
        _tutorialObstacle = new TutorialObstacle(ASSET.thurio_ice_obstacle_1, string.Empty, 0f, 0f,  10f, 0f, 0f, 0f, 1f, 0f, 0f, 0f);
		_tutorialObstacle.root.transform.parent = worldTransform;
		_tutorialObstacle.renderable.visible = false;
		_tutorialObstacle.render();
    }

    protected override void destroyObstacle(Obstacle obs) {
        switch (obs.type) {
        case OBSTACLE_TYPE.GROUND:
            // Round(1 + Random.value) gives 1 or 2, so the clip is thurio_break_ice_1 or
            // thurio_break_ice_2: 1.4 rounds to 1 and 1.6 rounds to 2.
            RalnoTec.instance.sound.playClip("thurio_break_ice_" + Mathf.Round(1 + (Random.value * 1)), 0.75f, true, false);
            RalnoTec.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.EVENT_SCREEN_SHAKE, "time", 0.1f));
            ConstantsApp.spawnSimpleParticle(obs.pos.x, obs.pos.y, 5f, SIMPLE_PARTICLE_TYPE.ICE_CHUNK_POOF, 3, 0f, 0.4f, 0.17f, 0.16f, 1f, 1f);
            ConstantsApp.spawnSimpleParticle(obs.pos.x, obs.pos.y, 5f, SIMPLE_PARTICLE_TYPE.CALANDRA_ROCK, 4, 0f, 1f, 1f, 1f, 1f, 1f);
            break;
        case OBSTACLE_TYPE.AIR:
            RalnoTec.instance.sound.playClip("thurio_break_ice_" + Mathf.Round(1 + (UnityEngine.Random.value * 1)), 0.75f, true, false);
            RalnoTec.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.EVENT_SCREEN_SHAKE, "time", 0.1f));
            ConstantsApp.spawnSimpleParticle(obs.pos.x, obs.pos.y, 5f, SIMPLE_PARTICLE_TYPE.ICE_CHUNK_POOF, 3, 0f, 0.4f, 0.17f, 0.16f, 1f, 1f);
            ConstantsApp.spawnSimpleParticle(obs.pos.x, obs.pos.y, 5f, SIMPLE_PARTICLE_TYPE.CALANDRA_ROCK, 4, 0f, 1f, 1f, 1f, 1f, 1f);
            break;
        // Ceiling breaks skip the ice chunk puff and spawn three rock particles.
        case OBSTACLE_TYPE.CEILING:
            RalnoTec.instance.sound.playClip("thurio_break_ice_" + Mathf.Round(1 + (UnityEngine.Random.value * 1)), 0.75f, true, false);
            RalnoTec.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.EVENT_SCREEN_SHAKE, "time", 0.1f));
            ConstantsApp.spawnSimpleParticle(obs.pos.x, obs.pos.y, 5f, SIMPLE_PARTICLE_TYPE.CALANDRA_ROCK, 3, 0f, 1f, 1f, 1f, 1f, 1f);
            break;
        // Meteors shake the screen for 0.25 instead of 0.1 and burst into eight rock particles.
        case OBSTACLE_TYPE.METEOR:
            RalnoTec.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.EVENT_SCREEN_SHAKE, "time", 0.25f));
            RalnoTec.instance.sound.playClip("meteor_hit", 1f, true, false);
            ConstantsApp.spawnSimpleParticle(obs.pos.x, obs.pos.y, 5f, SIMPLE_PARTICLE_TYPE.CALANDRA_ROCK, 8, 0f, 1f, 1f, 1f, 1f, 1f);
            break;
        }
        // This applies after every case, and also to a type that matches none, so the obstacle
        // always ends at leftEdge.
        obs.pos.x = _tileGenerator.leftEdge;
    }
}
