/*
 * A pooled grab point built from two children: a pole whose asset depends on the current planet,
 * and an icon that pulses. grab marks the pole as taken and hides the icon, and reset undoes both.
 */
using UnityEngine;

public class BeakTweakPole : PooledWorldElement
{

	protected Element _icon;
	protected Element _pole;
	public float hitRange;

	public bool grabbed;

	public BeakTweakPole(ASSET asset = ASSET.NONE, string id = "", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0)
		: base(asset,id,x,y,z,rotX,rotY,rotZ,scale,scaleX,scaleY,scaleZ)
	{
		pos.z = 10;
		active = false;
		renderable.visible = false;
		render();
		hitRange = 100;
		grabbed = false;

		_icon = addElement(new Element(ASSET.beaktweak_icon));
		_icon.pos.z = -10;



		// The planet picks which pole asset is added.
		PLANET currentPlanet = (PLANET)RalnoTec.instance.getInt(CLOUD.INT_PLANET);
		switch (currentPlanet)
		{
			case PLANET.THURIO:
			case PLANET.CALPURNIA:
			case PLANET.CALANDRA:
			default:
				_pole = addElement(new Element(ASSET.thurio_lamp_post));
				_pole.pos.y = 80;
				_pole.pos.z = 20;
				break;
			case PLANET.SPACE_SIM:
				_pole = addElement(new Element(ASSET.sim_space_pole));
				_pole.pos.y = 80;
				_pole.pos.z = 20;
				break;
		}
	}

	override public void reset()
	{
		base.reset();
		grabbed = false;
		_icon.renderable.alpha = 1;
	}

	public void grab()
	{
		grabbed = true;
		// Alpha 0 hides the icon without removing it, so reset can show it again by setting alpha
		// back to 1.
		_icon.renderable.alpha = 0;
	}


	override public void dispose()
	{
		base.dispose();
	}

	override public void update(float dt)
	{
		base.update(dt);

		sin += dt * 10;
		if (sin > Mathf.PI * 2)
		{
			sin -= Mathf.PI * 2;
		}
		// The scale pulses between 0.8 and 1.0. At 10 radians per second, one pulse lasts about
		// 0.63 seconds.
		_icon.renderable.scaleX = _icon.renderable.scaleY = .9f + Mathf.Sin(sin) * .1f;
	}

}
