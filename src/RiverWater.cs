/*
 * A falling water particle with a 2-second life, no spin and a fade over its last quarter second.
 */
using UnityEngine;

public class RiverWater : PooledParticle
{
    public RiverWater(ASSET asset = ASSET.NONE, string id = "", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0)
        : base(asset, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
    {
        life = 2;
        useGravity = false;
        rotateBasedOnVel = false;
    }

    public override void dispose()
    {
        base.dispose();
    }

    public override void reset()
    {
        base.reset();

        velocity.y = 300;
        velocity.x = 0;
        life = 2;
        // Half of all resets mirror the sprite. Because this multiplies, a flip carries over from
        // the previous use.
        if (Random.value < 0.5f) renderable.scaleX *= -1;
    }

    public override void update(float dt)
    {
        base.update(dt);
        // Alpha stays at 1 until life drops below 0.25; for example, a life of 0.1 gives alpha
        // 0.4.
        renderable.alpha = life * 4;
        if (renderable.alpha > 1) renderable.alpha = 1;
    }
}
