/*
 * A speed-line particle that fades in at 2 per second while world speed.x exceeds 700 and fades
 * out otherwise, so a full fade takes half a second. It turns off the base world scroll and
 * instead moves at 1.75 times world speed, plus a small fixed shift each frame from its random
 * factor.
 */
using UnityEngine;


public class SpeedLineParticle : PooledParticle
{
    protected float _random;

    public SpeedLineParticle(ASSET asset = ASSET.NONE, string id = "", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0)
        : base(asset, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
    {
        life = 5;
        useGravity = false;
        useWorldSpeed = false;
        rotateBasedOnVel = false;
    }

    public override void dispose()
    {
        base.dispose();
    }

    public override void reset()
    {
        base.reset();

        renderable.alpha = 0;
        life = 5;

        _random = Random.value;

        // _random, between 0 and 1, gives a scale from 0.75 to 1 and an extra shift of up to 0.5
        // units each frame.
        renderable.scaleY = renderable.scaleX = 0.75f + 0.25f * _random;
    }

    public override void update(float dt)
    {
        base.update(dt);

        if (worldSpeed != null && worldSpeed.x > 700)
        {
            renderable.alpha += dt * 2;
        }
        else
        {
            renderable.alpha -= dt * 2;
        }

        if (renderable.alpha < 0) renderable.alpha = 0;
        if (renderable.alpha > 1) renderable.alpha = 1;

        if (worldSpeed != null)
        {
            pos.x -= (worldSpeed.x * dt * 1.75f + 0.5f * _random);
            pos.y -= (worldSpeed.y * dt * 1.75f + 0.5f * _random);
        }
    }
}
