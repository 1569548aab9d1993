/*
 * A geyser mist particle. reset gives it a random upward speed, sideways drift, size and
 * mirroring, and update fades it and spins it by its horizontal velocity.
 */
using UnityEngine;

public class GeyserMist : PooledParticle
{
	public GeyserMist(ASSET asset = ASSET.NONE, string id = "", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0)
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
		// The y speed falls between -250 and -200, and x falls between -100 and 100.
		velocity.y = -200 - Random.value * 50;
		velocity.x = Random.value * 200 - 100;
		life = 1;
		renderable.scaleX = renderable.scaleY = .75f + Random.value * .25f;
		if (Random.value < 0.5f)
		{
			renderable.scaleX *= -1;
		}
	}

	override public void update(float dt)
	{
		base.update(dt);
		if (!WMUtils.isLowQualityDevice())
		{
			if (life < 0.5f)
			{
				// At life 1 alpha is 0, and at 0.75 it is 1. Below 0.5 it is life times 2, so a
				// life of 0.25 gives 0.5.
				renderable.alpha = life * 2;
			}
			else
			{
				renderable.alpha = (1 - life) * 4;
			}
		}
		else
		{
			renderable.alpha = 1;
		}
		renderable.rotationZ += _velocity.x * dt * 1;

	}
	
}
