/*
 * Calandra generator variant that breaks obstacles itself as they reach the left edge of the
 * tiles. On each update of an obstacle it checks whether the obstacle's x lies in the 100 units
 * just right of leftEdge. If so, it plays the same kind of sound, screen shake and particle
 * effects as destroyObstacle and then parks the obstacle 100 units left of the edge. Pools and the
 * tutorial obstacle come from the inherited buildEntities.
 */
using System;
using Random = UnityEngine.Random;
using UnityEngine;

public class CalandraObstacleGeneratorWave : CalandraObstacleGenerator {
    public CalandraObstacleGeneratorWave(TileGenerator tileGenerator, ElementManager elementManager, WMPoint worldSpeed, Mission mission)
        : base(tileGenerator, elementManager, worldSpeed, mission) {
	}
	
	public override void dispose() {
		base.dispose();
	}
	
	protected override void _specialObstacleUpdate(Obstacle obs, float dt, Player player, Boomerang boomerang) {
		// The strict x > leftEdge bound keeps this from repeating: after the move below, x is
		// leftEdge - 100 and fails it, so the effects fire only once. With leftEdge at -500, an
		// obstacle at -450 triggers and is moved to -600.
		if (obs.pos.x <= _tileGenerator.leftEdge + 100f && obs.pos.x > _tileGenerator.leftEdge) {
			switch (obs.type) {
		    case OBSTACLE_TYPE.GROUND:
		        RalnoTec.instance.sound.playClip("thurio_break_ice_" + Mathf.Round(1 + (Random.value * 1)), 0.75f, true, false);
		        RalnoTec.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.EVENT_SCREEN_SHAKE, "time", 0.1f));
		        ConstantsApp.spawnSimpleParticle(obs.pos.x, obs.pos.y, 5f, SIMPLE_PARTICLE_TYPE.ICE_CHUNK_POOF, 3, 0f, 0.4f, 0.17f, 0.16f, 1f, 1f);
		        ConstantsApp.spawnSimpleParticle(obs.pos.x, obs.pos.y, 5f, SIMPLE_PARTICLE_TYPE.CALANDRA_ROCK, 4, 0f, 1f, 1f, 1f, 1f, 1f);
		        break;
		    // Air breaks here spawn only rock particles, without the ice chunk puff that
		    // destroyObstacle adds.
		    case OBSTACLE_TYPE.AIR:
		        RalnoTec.instance.sound.playClip("thurio_break_ice_" + Mathf.Round(1 + (UnityEngine.Random.value * 1)), 0.75f, true, false);
		        RalnoTec.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.EVENT_SCREEN_SHAKE, "time", 0.1f));
		        ConstantsApp.spawnSimpleParticle(obs.pos.x, obs.pos.y, 5f, SIMPLE_PARTICLE_TYPE.CALANDRA_ROCK, 4, 0f, 1f, 1f, 1f, 1f, 1f);
		        break;
		    case OBSTACLE_TYPE.CEILING:
		        RalnoTec.instance.sound.playClip("thurio_break_ice_" + Mathf.Round(1 + (UnityEngine.Random.value * 1)), 0.75f, true, false);
		        RalnoTec.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.EVENT_SCREEN_SHAKE, "time", 0.1f));
		        ConstantsApp.spawnSimpleParticle(obs.pos.x, obs.pos.y, 5f, SIMPLE_PARTICLE_TYPE.CALANDRA_ROCK, 3, 0f, 1f, 1f, 1f, 1f, 1f);
		        break;
		    case OBSTACLE_TYPE.METEOR:
		        RalnoTec.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.EVENT_SCREEN_SHAKE, "time", 0.25f));
		        RalnoTec.instance.sound.playClip("meteor_hit", 1f, true, false);
		        ConstantsApp.spawnSimpleParticle(obs.pos.x, obs.pos.y, 5f, SIMPLE_PARTICLE_TYPE.THURIO_METEOR, 8, 0f, 1f, 1f, 1f, 1f, 1f);
		        break;
		    }
		    obs.pos.x = _tileGenerator.leftEdge - 100f;
		}
	}
}
