/*
 * A mission pickup that bobs, sways on a sine wave and emits a glow particle every 0.1 seconds.
 * Its constructor sets the same fields as Pickup's, with type MISSION. Because of that, the
 * MISSION branch of Pickup.update also runs through base.update. The bob, glow and sway written
 * here are applied on top of it and share the same sin phase.
 */
using UnityEngine;

public class MissionPickup : Pickup
{
	public MissionPickup ( ASSET asset = ASSET.NONE, string id = "", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0 )
		: base( asset, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ )
	{
        type = PICKUP_TYPE.MISSION;

		sin = UnityEngine.Random.value * Mathf.PI * 2;
		goToPlayer = false;
		onGround = false;
		spawnX = spawnY = 0;
		timer = 0;
		pickupRange = 75;
		_glowTimer = _glowTimerMax = 0.1f;

		renderable.visible = false;
		render();
	}

	public override void dispose ()
	{
		base.dispose();
        worldSpeed = null;
	}

	public override void reset ()
	{
		base.reset();

		goToPlayer = false;
	}

	public override void update ( float dt )
	{
		base.update( dt );

		_glowTimer -= dt;
		if ( _glowTimer <= 0 )
		{
			_glowTimer = _glowTimerMax;
            ConstantsApp.spawnSimpleParticle( pos.x, pos.y, pos.z + 1, SIMPLE_PARTICLE_TYPE.MISSION_PICKUP_GLOW, 1, 0, 1, 1, 1, 1, 1, null );
		}

		sin += dt * 1.5f;
		if ( sin > Mathf.PI * 2 )
		{
			sin -= Mathf.PI * 2;
		}
		pos.y += Mathf.Sin( sin ) * 50 * dt;
		renderable.rotationZ = Mathf.Sin( sin ) * 5;
	}
}
