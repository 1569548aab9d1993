/*
 * A tutorial obstacle with a child marker that blinks, shown for a quarter second and hidden for
 * the next. In the laser-boomerang tutorial setting the marker is a target sprite, and otherwise
 * an X sprite; the choice is made once in the constructor.
 */
using UnityEngine;

public class TutorialObstacle : Obstacle
{
	protected Element _arrow;
    protected float _blinkTimer;

	public TutorialObstacle ( ASSET asset = ASSET.NONE, string id = "", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0 )
		: base( asset, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ )
	{
		hitRange = 75;

		collideWithGround = false;
		killWithBoomerang = true;

		active = false;

		type = OBSTACLE_TYPE.GROUND;

        _blinkTimer = 0;

        if ( RalnoTec.instance.getInt( CLOUD.INT_TUTORIAL_TYPE ) == (int)TUTORIAL_TYPE.LASER_RANG )
        { 
		    _arrow = this.addElement( new Element( ASSET.tutorial_target, string.Empty, 0, -50, -10, 0, 0, 0, 1, 0, 0, 0 ) );
        }
        else
        {
		    _arrow = this.addElement( new Element( ASSET.tutorial_x, string.Empty, 0, -50, -10, 0, 0, 0, 1, 0, 0, 0 ) );
        }
	}

	public override void reset ()
	{
		base.reset();

		active = true;
	}

	public override void dispose ()
	{
		_arrow = null;

		base.dispose();
	}

	public override void update ( float dt )
	{
		base.update( dt );

		// sin advances 8 radians per second and wraps at 2π; nothing in this class reads it.
		sin += dt * 8;
		if ( sin > Mathf.PI * 2 )
		{
			sin -= Mathf.PI * 2;
		}

        // The timer cycles from 0 to just over 0.5. For example, at 0.3 the alpha is 0, and at 0.1
        // it is 1.
        _blinkTimer += dt;
        if ( _blinkTimer > 0.5f )
        {
            _blinkTimer = 0;
        }

        if ( _blinkTimer > 0.25f )
        {
            _arrow.renderable.alpha = 0;
        }
        else
        {
            _arrow.renderable.alpha = 1;
        }
	}
}
