/*
 * A pooled particle with a countdown life, optional gravity added to y velocity and spin from
 * horizontal velocity. Base movement runs first, so gravity and spin applied here take effect from
 * the next frame.
 */
using UnityEngine;


public class PooledParticle : PooledWorldElement
{
	public float life;
	public bool useGravity;
	public float gravityY;
	public bool rotateBasedOnVel;

	public PooledParticle ( ASSET asset = ASSET.NONE, string id = "", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0 )
		: base( asset, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ )
	{
		life = 1;
		gravityY = 500;
		rotateBasedOnVel = true;
		useGravity = false;
	}

	public override void dispose ()
	{
		base.dispose();
	}

	public override void reset ()
	{
		base.reset();
	}

	public override void update ( float dt )
	{
		base.update( dt );

		// life counts down only while it is positive, so it can end slightly below zero and then
		// stays there.
		if ( life > 0 )
		{
			life -= dt;
		}

		if ( useGravity )
		{
			_velocity.y += gravityY * dt;
		}

		if ( rotateBasedOnVel )
		{
			renderable.rotationZ += _velocity.x * dt * 0.25f;
		}
	}
}
