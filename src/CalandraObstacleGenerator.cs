/*
 * Sets up the air, ground, ceiling and meteor obstacle pools for Calandra levels and plays the
 * break effects when an obstacle is destroyed. buildEntities must run first, because it fills the
 * protected ElementPool fields of ObstacleGenerator and creates a hidden tutorial obstacle under
 * the world transform. destroyObstacle picks a sound, a screen shake event and particle bursts by
 * obstacle type, then moves the obstacle to the tile generator's left edge.
 */
using System;
using Random = UnityEngine.Random;
using UnityEngine;

public class CalandraObstacleGenerator : ObstacleGenerator {
    public CalandraObstacleGenerator(TileGenerator tileGenerator, ElementManager elementManager, WMPoint worldSpeed, Mission mission)
        : base(tileGenerator, elementManager, worldSpeed, mission) {
	}
	
	public override void dispose() {
		base.dispose();
	}

    public override void buildEntities(Transform worldTransform) {
        _worldTransform = worldTransform;
        _airObstacles = new ElementPool();
        // Every pool is passed leftEdge - 100f, a position 100 units left of the tile generator's
        // left edge; the air pool uses the floating rock asset prefix.
        _airObstacles.buildPool(typeof(AirObstacle), worldTransform, 10, "calandra_floating_rock_obstacle_", 3, _tileGenerator.leftEdge - 100f, 0f, 10f, 0.01f);
        _iceGroundSpikes = new ElementPool();
        _iceGroundSpikes.buildPool(typeof(Obstacle), worldTransform, 25, "calandra_rock_obstacle_", 3, _tileGenerator.leftEdge - 100f, 0f, 10f, 0.01f);
        _stalactites = new ElementPool();
        _stalactites.buildPool(typeof(Obstacle), worldTransform, 25, "calandra_ceiling_rock_", 3, _tileGenerator.leftEdge - 100f, 0f, 10f, 0.01f);
        _meteors = new ElementPool();
        // Meteors name one full asset and pass 0 where the other pools pass 3 after their name
        // prefixes.
        _meteors.buildPool(typeof(Meteor), worldTransform, 5, "meteorite_1", 0, _tileGenerator.leftEdge - 100f, 0f, 10f, 0.01f);
        
        
        
        // The tutorial obstacle is built once, parented to the world, hidden and rendered, so it
        // is ready without being seen until its renderable is made visible.
        _tutorialObstacle = new TutorialObstacle(ASSET.thurio_ice_obstacle_1, string.Empty, 0f, 0f,  10f, 0f, 0f, 0f, 1f, 0f, 0f, 0f);
		_tutorialObstacle.root.transform.parent = worldTransform;
		_tutorialObstacle.renderable.visible = false;
		_tutorialObstacle.render();
    }

    protected override void destroyObstacle(Obstacle obs) {
        switch (obs.type) {
        case OBSTACLE_TYPE.GROUND:
            // Random.value lies in [0, 1], so 1 + value rounds to 1 or 2: 0.3 gives 1.3 and the
            // clip thurio_break_ice_1, while 0.7 gives 1.7 and thurio_break_ice_2.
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
        // Ceiling breaks skip the ice chunk puff and spawn three rock particles instead of four.
        case OBSTACLE_TYPE.CEILING:
            RalnoTec.instance.sound.playClip("thurio_break_ice_" + Mathf.Round(1 + (UnityEngine.Random.value * 1)), 0.75f, true, false);
            RalnoTec.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.EVENT_SCREEN_SHAKE, "time", 0.1f));
            ConstantsApp.spawnSimpleParticle(obs.pos.x, obs.pos.y, 5f, SIMPLE_PARTICLE_TYPE.CALANDRA_ROCK, 3, 0f, 1f, 1f, 1f, 1f, 1f);
            break;
        // Meteors shake the screen longer, 0.25 against 0.1, and use their own clip and particle
        // type.
        case OBSTACLE_TYPE.METEOR:
            RalnoTec.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.EVENT_SCREEN_SHAKE, "time", 0.25f));
            RalnoTec.instance.sound.playClip("meteor_hit", 1f, true, false);
            ConstantsApp.spawnSimpleParticle(obs.pos.x, obs.pos.y, 5f, SIMPLE_PARTICLE_TYPE.THURIO_METEOR, 8, 0f, 1f, 1f, 1f, 1f, 1f);
            break;
        }
        // This runs after every case, and also for a type that matches none of them, so the
        // obstacle always ends at leftEdge.
        obs.pos.x = _tileGenerator.leftEdge;
    }
}
