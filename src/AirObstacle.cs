/*
 * A floating obstacle that the boomerang can destroy and that bobs up and down on top of the base
 * update.
 */
using UnityEngine;

public class AirObstacle : Obstacle
{
	protected float _bobSpeed;

	public AirObstacle(ASSET asset = ASSET.NONE, string id = "", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0)
		: base(asset,id,x,y,z,rotX,rotY,rotZ,scale,scaleX,scaleY,scaleZ)
	{
		hitRange = 75f;
		collideWithGround = false;
		killWithBoomerang = true;
		_bobSpeed = 30 + Random.value * 30;
	}

	override public void reset()
	{
		base.reset();
	}

	override public void dispose()
	{
		base.dispose();
	}

	override public void update(float dt)
	{
		base.update(dt);
		sin += dt * 3;
		if (sin > Mathf.PI * 2)
		{
			sin -= Mathf.PI * 2;
		}

		// The sine acts as a vertical speed, so height swings around a midpoint. Each instance's
		// speed is between 30 and 60, and one cycle at 3 radians per second takes about 2.1
		// seconds.
		pos.y += Mathf.Sin(sin) * _bobSpeed * dt;
	}
}
