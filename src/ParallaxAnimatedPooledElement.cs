/*
 * A background animated element whose scale, speed multiplier and vertical parallax all derive
 * from its depth z. spawn places it and picks or stores an animation, then a zero-length tween
 * plays _anim when it completes. update locks y to the spawn height offset by a share of the
 * camera's y, so camera must be assigned before update runs.
 */
using UnityEngine;
using System;

public class ParallaxAnimatedPooledElement : AnimatedPooledWorldElement
{
	public WMCamera camera;

	protected String _anim;

	public ParallaxAnimatedPooledElement ( ASSET asset = ASSET.NONE, string id = "", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0 )
		: base( asset, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ )
	{
		_anim = "sim_lax_bg_holo1";
	}

	public override void dispose ()
	{
		base.dispose();
		camera = null;
	}

	public override void reset ()
	{
		base.reset();

		renderable.visible = true;
		active = true;
		render();
	}

	public void spawn ( float x, float y, float z, String anim = "", float pWorldSpeedMulti = 0, float pScale= 0 )
	{
		pos.to( x, y, z );
		spawnX = x;
		spawnY = y;

		// Passing zero asks for a value derived from z. For example, z 50 gives scaler 1, so scale
		// 1 and multiplier 1; z 40 gives scaler 0, scale 0.5 and multiplier 0.25.
		float scaler = ( z - 40 ) / 10;

        float finalScale = pScale != 0 ? pScale : scaler * 0.5f + 0.5f;

        renderable.scaleY = renderable.scaleX = finalScale;

        worldSpeedMult = pWorldSpeedMulti != 0 ? pWorldSpeedMulti : scaler * 0.75f + 0.25f;

		if ( anim == string.Empty )
		{
            // Rounding Random.value * 2 gives 0, 1 or 2, with 1 about twice as likely as either
            // end.
            int anim_i = Mathf.RoundToInt( UnityEngine.Random.value * 2 );
			switch ( anim_i )
			{
				case 0:
					animate( "sim_lax_bg_holo1" );
					break;
				case 1:
					animate( "sim_lax_bg_holo2" );
					break;
				case 2:
					animate( "sim_lax_bg_holo3" );
					break;
			}
		}
		else
		{
			_anim = anim;
		}


		World.tweener.tween( pos, 0, WMTweener.dict( new object[] { PROPERTY.x, pos.x } ), true, "easeOut", 0, "def" ).onComplete( _frameDelay );
	}

	void _frameDelay ( params object[] pParams )
	{
		animate( _anim );
	}

	public override void update ( float dt )
	{
		base.update( dt );

		pos.y = spawnY + camera.pos.y * (1 - worldSpeedMult);

	}
}
