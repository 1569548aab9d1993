/*
 * A collectible whose motion each frame depends on its type. The constructor starts it hidden, and
 * reset shows it and decides whether world scrolling moves it. The four powerup types turn
 * scrolling off and drift at half world speed in update instead. Powerup, mission and glyph
 * pickups bob on the sin phase and emit a glow particle every _glowTimerMax seconds; normal
 * pickups get only the base movement.
 */
using UnityEngine;

public class Pickup : AnimatedPooledWorldElement
{
	public PICKUP_TYPE type;
	public float pickupRange;
	public float score;
	public float particleR, particleG, particleB;
    protected float _glowTimer, _glowTimerMax;

	public Pickup ( ASSET asset = ASSET.NONE, string id = "", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0 )
        : base( asset, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ )
	{
        type = PICKUP_TYPE.NORMAL;

		sin = UnityEngine.Random.value * Mathf.PI * 2;
		goToPlayer = false;
		onGround = false;
		spawnX = spawnY = 0;
		timer = 0;
		pickupRange = 75;
		score = 0;
        particleR = 1;
        particleG = 1;
        particleB = 1;
        _glowTimer = _glowTimerMax = 0.1f;

		renderable.visible = false;
		render();
	}

	public override void dispose ()
	{
		base.dispose();
        worldSpeed = null;
	}

    public override void reset()
    {
        base.reset();

        renderable.visible = true;
        render();
        // Scrolling is switched on first and turned off below only for powerups; update clears it
        // again every frame for them.
        useWorldSpeed = true;
        goToPlayer = false;
        renderable.rotationZ = 0;

        switch( type )
        {
            case PICKUP_TYPE.NORMAL:

                break;
            case PICKUP_TYPE.POWERUP_BOOST:
            case PICKUP_TYPE.POWERUP_HEATRAY:
            case PICKUP_TYPE.POWERUP_SHIELD:
            case PICKUP_TYPE.POWERUP_GLOW:
                useWorldSpeed = false;
                break;

            case PICKUP_TYPE.MISSION:

                break;

			case PICKUP_TYPE.GLYPH:

				break;
        }
    }

	public override void update ( float dt )
	{
		base.update( dt );

        switch( type )
        {
            case PICKUP_TYPE.NORMAL:
                break;
            case PICKUP_TYPE.POWERUP_BOOST:
            case PICKUP_TYPE.POWERUP_HEATRAY:
            case PICKUP_TYPE.POWERUP_SHIELD:
            case PICKUP_TYPE.POWERUP_GLOW:
                useWorldSpeed = false;
                _glowTimer -= dt;
				if ( _glowTimer <= 0 )
				{
				    _glowTimer = _glowTimerMax;
				    ConstantsApp.spawnSimpleParticle( pos.x, pos.y, pos.z + 1, SIMPLE_PARTICLE_TYPE.POWERUP_GLOW, 1, 0, 1, 1, 1, 1, 1, null );
				    ConstantsApp.spawnSimpleParticle( pos.x, pos.y, pos.z + 1, SIMPLE_PARTICLE_TYPE.SPARKLE, 2, 0, 1, 0.92941177f, 0.39215687f, 1, 1, null );
				}
                
				// The phase advances 3 radians per second and wraps at 2π. The vertical speed is
				// sin × 100, so the bob reaches about ±33 units (100 / 3).
				sin += dt * 3;
				if ( sin > Mathf.PI * 2 ) 
					sin -= Mathf.PI * 2;
				pos.y += Mathf.Sin( sin ) * 100 * dt;

				// With useWorldSpeed off for powerups, this line alone scrolls them, at half world
				// speed: a worldSpeed.x of 800 moves them left 400 units per second.
				if ( worldSpeed != null )
					pos.x -= worldSpeed.x * dt * 0.5f;

				break;

            case PICKUP_TYPE.MISSION:
				_glowTimer -= dt;
				if ( _glowTimer <= 0 )
				{
				    _glowTimer = _glowTimerMax;
				    ConstantsApp.spawnSimpleParticle( pos.x, pos.y, pos.z + 1, SIMPLE_PARTICLE_TYPE.MISSION_PICKUP_GLOW, 1, 0, 1, 1, 1, 1, 1, null );
				}
                
				// Half the rate and amplitude of the powerup bob, about ±33 units (50 / 1.5), with
				// a tilt of up to 5 either way.
				sin += dt * 1.5f;
				if ( sin > Mathf.PI * 2 ) 
					sin -= Mathf.PI * 2;
				pos.y += Mathf.Sin( sin ) * 50 * dt;
				renderable.rotationZ = Mathf.Sin( sin ) * 5;

				break;

			case PICKUP_TYPE.GLYPH:
				_glowTimer -= dt;
				if ( _glowTimer <= 0 )
				{
					_glowTimer = _glowTimerMax;
					ConstantsApp.spawnSimpleParticle( pos.x, pos.y, pos.z + 1, SIMPLE_PARTICLE_TYPE.GLYPH_GLOW, 1, 0, 1, 1, 1, 1, 1, null );
				}
                
				sin += dt * 1.5f;
				if ( sin > Mathf.PI * 2 ) 
					sin -= Mathf.PI * 2;
				pos.y += Mathf.Sin( sin ) * 50 * dt;
				renderable.rotationZ = Mathf.Sin( sin ) * 5;

				break;
        }
	}
}
