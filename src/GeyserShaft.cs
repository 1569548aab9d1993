/*
 * A geyser shaft particle launched with a fixed vertical speed and a random stretched, sometimes
 * mirrored scale. Its alpha follows its remaining life.
 */
using UnityEngine;

public class GeyserShaft : PooledParticle
{
	public GeyserShaft(ASSET asset = ASSET.NONE, string id = "", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0)
		: base(asset,id,x,y,z,rotX,rotY,rotZ,scale,scaleX,scaleY,scaleZ)
	{
		life = 2;
		useGravity = true;
		rotateBasedOnVel = false;
	}

	override public void dispose()
	{
		base.dispose();
	}

	override public void reset()
	{
		base.reset();
		velocity.y = -400;
		life = 1.5f;
		renderable.scaleX = .75f + .25f * Random.value;
		renderable.scaleY = 1.25f + Random.value * .5f;
		if (Random.value < 0.5f)
		{
			renderable.scaleX *= -1;
		}
	}
	
	override public void update(float dt)
	{
		base.update(dt);
		// Alpha is life times 4, capped at 1. So from a life of 1.5 it stays opaque until life
		// drops below 0.25.
		renderable.alpha = life * 4;
		if (renderable.alpha > 1)
		{
			renderable.alpha = 1;
		}
	}
	
}
