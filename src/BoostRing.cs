/*
 * A pooled ring made of back and front hoop halves placed 35 units either side of centre. reset
 * makes it active at full size and alpha. explode grows it to double size and fades it out over
 * half a second, then marks it inactive.
 */
using UnityEngine;

public class BoostRing : PooledWorldElement
{
	public float hitRange;
	protected Element _hoopBack;
	protected Element _hoopFront;

	public BoostRing(ASSET asset = ASSET.NONE, string id = "", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0)
		: base(asset,id,x,y,z,rotX,rotY,rotZ,scale,scaleX,scaleY,scaleZ)
	{
		sin = Random.value * Mathf.PI * 2;
		goToPlayer = false;
		onGround = false;
		spawnX = spawnY = 0;
		timer = 0;
		active = false;
		renderable.visible = false;
		render();
		hitRange = 100;

		_hoopBack = addElement(new Element(ASSET.sim_hoop_back));
		_hoopBack.pos.x = -35;
		_hoopBack.pos.z = 20;

		_hoopFront = addElement(new Element(ASSET.sim_hoop_front));
		_hoopFront.pos.x = 35;
		_hoopFront.pos.z = -10;
	}

	override public void dispose()
	{
		base.dispose();
	}

	public void explode()
	{
		World.tweener.tween(
			renderable,
			0.5f,
			WMTweener.dict(PROPERTY.scaleX, 2f, PROPERTY.scaleY, 2f, PROPERTY.alpha, 0),
			true,
			"",
			0,
			"def"
		).ease("expoOut").onComplete((object[] args) => { active = false;});
	}


	override public void reset()
	{
		base.reset();

		// This restores the scale and alpha that explode changed, since pooled rings are reused
		// after exploding.
		active = true;
		renderable.scaleX = renderable.scaleY = 1;
		renderable.alpha = 1;
	}

	override public void update(float dt)
	{
		base.update(dt);
	}

}
