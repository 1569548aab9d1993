/*
 * Base class for pooled animated world objects, holding per-instance spawn, motion and activity
 * state. Each update runs the animation base, then scrolls the element against the shared
 * worldSpeed scaled by worldSpeedMult, then applies its own velocity.
 */
using UnityEngine;

public class AnimatedPooledWorldElement : AnimatedElement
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

	public AnimatedPooledWorldElement(ASSET asset = ASSET.NONE, string id = "", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0)
		: base(asset,id,x,y,z,rotX,rotY,rotZ,scale,scaleX,scaleY,scaleZ)
	{
		// A random starting phase keeps elements that use sin out of step with each other.
		sin = Random.value * Mathf.PI * 2;
		goToPlayer = false;
		onGround = false;
		spawnX = spawnY = 0;
		timer = 0;
		active = false;

		useWorldSpeed = true;
		worldSpeedMult = 1;
	}

	/// <summary>
	/// This is an empty hook that the pools call from getNext before handing the element out.
	/// </summary>
	virtual public void reset()
	{

	}

	public WMPoint velocity
	{
		get { return _velocity; }
	}

	override public void dispose()
	{
		base.dispose();
		worldSpeed = null;
	}

	override public void update(float dt)
	{
		base.update(dt);
		if (useWorldSpeed && worldSpeed != null)
		{
			// With worldSpeed.x 400, worldSpeedMult 0.5 and dt 0.1, x drops by 20.
			pos.x -= worldSpeed.x * dt * worldSpeedMult;
			pos.y -= worldSpeed.y * dt * worldSpeedMult;
		}
		_updatePosFromVelocity(dt);
	}

}
