/*
 * Animates a wave that sways, pulses in scale, sheds splash particles and shifts by up to 400
 * units as the player's HP falls. The constructor builds a child _wave holding an animated flow
 * layer, the wave art and three tiles laid out leftwards. update moves and scales only that child.
 * It reads the level progress and world speed stored by updateLevelPercent, which stay zero until
 * that call.
 */
using UnityEngine;

public class TidalWave : Element {
	protected float _worldSpeedX;
	protected float _levelPercent;
	protected Element _wave;
	protected AnimatedElement _flow1, _flow2;
	protected float _sin1, _sin2;
	protected float _particleTimer;
	protected float _hpOffset, _hpOffsetMax;

	public TidalWave(ASSET asset = ASSET.NONE, string id = "tidal_wave", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0,
	float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0, bool groundFill = true) : base (asset, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ) {
		_particleTimer = 0.0f;
		_sin1 = 0.0f;
		_sin2 = 0.0f;

		_hpOffset = 0.0f;
		_hpOffsetMax = 0.0f;
			
		_wave = addElement<Element>(new Element(ASSET.NONE));
		_flow1 = _wave.addElement<AnimatedElement>(new AnimatedElement(ASSET.calandra_flow, string.Empty, 0.0f, -40.0f, -2.0f, 0.0f, 0.0f, 0.0f, 1.0f, 4.0f, 4.0f, 0.0f));
		_flow1.animate("wave");

		_wave.addElement<Element>(new Element(ASSET.calandra_tidal_wave, string.Empty, -77.0f));
		// Three tiles spaced 1020 units apart extend the wave body leftwards.
		_wave.addElement<Element>(new Element(ASSET.calandra_wave_tile, string.Empty, -765.0f, 70.0f, 0.0f, 0.0f, 0.0f, 0.0f, 1.0f, 2.0f, 0.0f, 0.0f));
		_wave.addElement<Element>(new Element(ASSET.calandra_wave_tile, string.Empty, -1785.0f, 70.0f, 0.0f, 0.0f, 0.0f, 0.0f, 1.0f, 2.0f, 0.0f, 0.0f));
		_wave.addElement<Element>(new Element(ASSET.calandra_wave_tile, string.Empty, -2805.0f, 70.0f, 0.0f, 0.0f, 0.0f, 0.0f, 1.0f, 2.0f, 0.0f, 0.0f));
	}

	public void updateLevelPercent(float p, float worldSpeedX) {
		_levelPercent = p;
		_worldSpeedX = worldSpeedX;
	}

	public override void update(float dt) {
		base.update(dt);

		// Two phases advance at 3 and 10 radians per second and wrap at 2π, driving the sway and
		// the scale pulse.
		_sin1 += dt * 3.0f;
		if (_sin1 > Mathf.PI * 2) {
			_sin1 -= Mathf.PI * 2;
		}
		_sin2 += dt * 10.0f;
		if (_sin2 > Mathf.PI * 2) {
			_sin2 -= Mathf.PI * 2;
		}

		// Zero at a world speed of 450. At 550 it is -35, shifting every particle spawn 35 units
		// left.
		float speedOffset = (_worldSpeedX - 450.0f) * -0.35f;

		_particleTimer -= dt;
		if (_particleTimer <= 0.0f) {
			// Four splash particles every 0.05 seconds, at fixed offsets from the wave plus random
			// jitter.
			_particleTimer = 0.05f;
			//drip
			ConstantsApp.spawnSimpleParticle(pos.x + 50.0f + speedOffset + 90.0f + (Random.value * 50.0f), pos.y - 350.0f + (Random.value * 100.0f) - 40.0f, 
				1.0f, SIMPLE_PARTICLE_TYPE.CALANDRA_SPLASH, 1, 0.0f, 1.0f, 1.0f, 1.0f, 1.0f, 1.0f, null);
			ConstantsApp.spawnSimpleParticle(pos.x + 50.0f + speedOffset - 43.0f, pos.y - 73.0f + (Random.value * 200.0f) - 100.0f, 
				1.0f, SIMPLE_PARTICLE_TYPE.CALANDRA_SPLASH, 1, 0.0f, 1.0f, 1.0f, 1.0f, 1.0f, 1.0f, null);
			ConstantsApp.spawnSimpleParticle(pos.x + 50.0f + speedOffset - 132.0f, pos.y - 50.0f + (Random.value * 200.0f) - 100.0f, 
				1.0f, SIMPLE_PARTICLE_TYPE.CALANDRA_SPLASH, 1, 0.0f, 1.0f, 1.0f, 1.0f, 1.0f, 1.0f, null);
			ConstantsApp.spawnSimpleParticle(pos.x + 75.0f + speedOffset + 29.0f + (Random.value * 100.0f), pos.y + 353.0f, 
				1.0f, SIMPLE_PARTICLE_TYPE.CALANDRA_SPLASH, 1, 0.0f, 1.0f, 1.0f, 1.0f, 1.0f, 1.0f, null);
		}

		// HP is divided by 4, so the target offset is 0 at HP 4, 200 at HP 2 and 400 at HP 0.
		float hpProgress = RalnoTec.instance.getInt(CLOUD.INT_PLAYER_HP) / (float)4;
		_hpOffsetMax = 400.0f * (1.0f - hpProgress);
		// The offset climbs toward the target at 30 units per second but drops to it at once when
		// the target falls.
		if (_hpOffset < _hpOffsetMax) {
			_hpOffset += dt * 30.0f;
		} else {
			_hpOffset = _hpOffsetMax;
		}
		// Sway adds up to ±10 units, and each unit of _levelPercent moves the wave 100 units left.
		_wave.pos.x = _hpOffset + Mathf.Sin(_sin1) * 10.0f - _levelPercent * 100.0f;
		_wave.renderable.scaleX = 1.30f + 0.025f * Mathf.Sin(_sin2);
		_wave.renderable.scaleY = 1.65f + 0.05f * Mathf.Cos(_sin2);
	}

	public override void dispose() {
		base.dispose();
		_flow1 = null;
		_flow2 = null;
		_wave = null;
	}
}
