/*
 * Holds one loop sprite chosen by the current planet setting and tracks whether a loop is under
 * way. The constructor starts the element hidden and inactive, adds that planet's child sprite and
 * sets the circle (radius, centerX, centerY) for the loop. startLoop and reset then move it
 * between depth layers.
 */
using UnityEngine;


public class Loop : PooledWorldElement
{
	public float hitRange;
	public bool looping;
	public float radius, centerX, centerY;

	public Loop ( ASSET asset = ASSET.NONE, string id = "", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0 )
		: base( asset, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ )
	{
		pos.z = 10;

		active = false;
		renderable.visible = false;
		render();

		hitRange = 150;
		looping = false;

		// The planet is read once here, so a later planet change does not alter an existing
		// instance. Any value without its own case falls into the THURIO branch through default.
		PLANET planet = (PLANET)RalnoTec.instance.getInt( CLOUD.INT_PLANET );
		switch ( planet )
		{
			case PLANET.THURIO:
			default:
				this.addElement( new Element( ASSET.thurio_ice_loop, string.Empty, 0,-257, 0,  0,0,0, 1, 0,0,0 ) ); 
				radius = 175;
				centerX = -100;
				centerY = -275;
				break;

			case PLANET.CALANDRA:
				this.addElement( new Element( ASSET.calandra_rock_loop, string.Empty, 0,-257, 0,  0,0,0, 1, 0,0,0 ) );
				radius = 175;
				centerX = -100;
				centerY = -275;
				break;

			case PLANET.CALPURNIA:
				this.addElement( new Element( ASSET.calpurnia_ground_loop, string.Empty, 0,-257, 0,  0,0,0, 1, 0,0,0 ) );
				radius = 175;
				centerX = -150;
				centerY = -300;
				break;

			case PLANET.SPACE_SIM:
				this.addElement( new Element( ASSET.sim_loop, string.Empty, -32,-290, 0,  0,0,0, 1, 0,0,0 ) );
				radius = 225;
				centerX = -100;
				centerY = -275;
				break;
		}
	}

	public override void reset ()
	{
		base.reset();

		looping = false;

		pos.z = 19;
	}

	public void startLoop ()
	{
		looping = true;
		pos.z = 8;
	}

	public override void dispose ()
	{
		base.dispose();
	}

	public override void update ( float dt )
	{
		base.update( dt );
	}
}
