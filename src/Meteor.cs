/*
 * A falling obstacle that waits half a second after each reset, then emits a trail particle every
 * 0.1 seconds while the base movement runs. A Calpurnia planet setting, read once in the
 * constructor, switches the trail from smoke to fire, doubles the scale and stops the spin.
 */
using UnityEngine;


public class Meteor : Obstacle
{
    public static float SPEED = 800;

    protected float _smokeTimer;
    protected bool calpurnia;

    public Meteor ( ASSET asset = ASSET.NONE, string id = "", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0 )
        : base( asset, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ )
    {
        hitRange = 100;

        type = OBSTACLE_TYPE.METEOR;

        _smokeTimer = 0;

        calpurnia = false;
        if ( RalnoTec.instance.getInt( CLOUD.INT_PLANET ) == (int)PLANET.CALPURNIA )
        {
            calpurnia = true;
        }
    }

    public override void reset ()
    {
        base.reset();

        if ( !calpurnia )
        {
            renderable.rotationZ = UnityEngine.Random.value * Mathf.PI * 2;
            renderable.scaleY = renderable.scaleX = 0.75f;
        }
        else
        {
            renderable.rotationZ = 0;
            renderable.scaleY = renderable.scaleX = 1.5f;
        }
        renderable.visible = true;
        // While this delay runs, update returns early, so the meteor neither moves nor emits. With
        // useWorldSpeed false, only its own velocity moves it afterwards.
        timer = 0.5f;
        useWorldSpeed = false;
        collideWithGround = true;
        killWithBoomerang = true;
    }

    public override void dispose ()
    {
        base.dispose();
    }

    public override void update ( float dt )
    {
        if ( timer > 0 )
        {
            timer -= dt;
            return;
        }

        // _smokeTimer starts at 0, so the first particle appears on the first frame after the
        // delay. It is then reset to 0.1, which at 60 frames per second fires about every sixth
        // frame.
        if ( _smokeTimer >= 0 )
        {
            _smokeTimer -= dt;
            if ( _smokeTimer <= 0 )
            {
                _smokeTimer = 0.1f;
                if ( calpurnia )
                {
                    ConstantsApp.spawnSimpleParticle( pos.x, pos.y, pos.z - 1, SIMPLE_PARTICLE_TYPE.METEOR_FIRE, 1, 0, 1, 1, 1, 1, 1, null );
                }
                else
                {
                    ConstantsApp.spawnSimpleParticle( pos.x, pos.y, pos.z - 1, SIMPLE_PARTICLE_TYPE.METEOR_SMOKE, 1, 0, 1, 1, 1, 1, 1, null );
                }
            }
        }

        base.update( dt );

        if ( !calpurnia )
        {
            // This runs after base.update, so the spin follows the current horizontal velocity: at
            // _velocity.x 400, rotationZ grows by 100 per second.
            renderable.rotationZ += _velocity.x * dt * 0.25f;
        }
    }
}
