/*
 * Base for pooled world objects. It holds state that subclasses use (bob phase, spawn point,
 * timer, flags) and each frame moves by world scroll and then by its own velocity. reset does
 * nothing here; subclasses override it to reinitialise a reused instance.
 */
using System;
using UnityEngine;


public class PooledWorldElement : Element
{
	public float sin;
	public bool goToPlayer;
	public bool onGround;
	public float spawnX;
	public float spawnY;
	public float timer;
	public WMPoint worldSpeed;
	public bool active;
    public bool useWorldSpeed;
    public float worldSpeedMult;
    public float leftEdgeOffset;


	public PooledWorldElement ( ASSET asset = ASSET.NONE, string id = "", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0 )
		: base( asset, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ )
	{
		sin = UnityEngine.Random.value * Mathf.PI * 2;
		goToPlayer = false;
		onGround = false;
		spawnX = spawnY = 0;
		timer = 0;
		active = false;
        useWorldSpeed = true;
        leftEdgeOffset = 0;
        worldSpeedMult = 1;
	}

    public virtual void reset()
    {
    }

	public WMPoint velocity
	{
		get { return _velocity; }
	}

	public override void dispose ()
	{
		base.dispose();
		worldSpeed = null;
	}

	public override void update ( float dt )
	{
		base.update( dt );

        // worldSpeed may be null. The element moves against it, scaled by worldSpeedMult: a speed
        // of 800 with a 0.5 multiplier shifts it 400 units per second.
        if ( useWorldSpeed && worldSpeed != null )
		{
            pos.x -= worldSpeed.x * dt * worldSpeedMult;
            pos.y -= worldSpeed.y * dt * worldSpeedMult;
		}

		_updatePosFromVelocity( dt );
	}
}
