/*
 * A pickup that adds a tutorial arrow child offset −100 on y and otherwise behaves as its base
 * Pickup. dispose drops its reference to the arrow before the base cleanup.
 */
using UnityEngine;

public class TutorialPowerup : Pickup
{
	protected Element _arrow;

	public TutorialPowerup ( ASSET asset = ASSET.NONE, string id = "", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0 )
		: base( asset, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ )
	{
		_arrow = this.addElement( new Element( ASSET.tutorial_arrow, string.Empty, 0, -100, -10, 0, 0, 0, 1, 0, 0, 0 ) );
	}

	public override void dispose ()
	{
		_arrow = null;


		base.dispose();
	}

	public override void reset ()
	{
		base.reset();
	}

	public override void update ( float dt )
	{
		base.update( dt );
	}
}
