/*
 * A tether obstacle made of two spheres and a beam under a rotating holder. reset tweens the ends
 * out to ±_shaftDist and the beam scale to match after a delay, then sets a random spin or a fixed
 * angle of 0 or 90. customCollision samples points along the tether while it is extended.
 * hitByRang collapses it, plays a sound and disables those hits.
 */
using UnityEngine;
using System;


public class SimExtendObs : Obstacle
{
	protected Element _holder;
	protected Element _end1;
	protected Element _end2;
	protected Element _shaft;

	protected float _shaftDist;
	protected WMRect _collisionRect;

	protected bool _extended;

	protected float _rotSpeed;

	public SimExtendObs ( ASSET asset = ASSET.NONE, string id = "", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0 )
		: base( asset, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ )
	{
        specialCollision = true;
		hitRange = 100;

		type = OBSTACLE_TYPE.EXTENDING_OBS;

		_holder = this.addElement( new Element() );
		_end1 = _holder.addElement( new Element( ASSET.tether_sphere ) );
		_end2 = _holder.addElement( new Element( ASSET.tether_sphere ) );
		_shaft = _holder.addElement( new Element( ASSET.tether_beam ) );
		_shaft.renderable.scaleY = 0;
		_collisionRect = new WMRect( 0, 0, 100, 100 );
		_extended = false;
	}

	public override void reset ()
	{
		base.reset();

		renderable.visible = true;

		float time = 0.5f;
		float delay = 1.5f;

		// The half length falls between 75 and 175 units, and the beam's scaleY target is
		// _shaftDist / 100, e.g. 1.5 for 150.
		_shaftDist = 75 + UnityEngine.Random.value * 100;

		_end1.pos.y = 0;
		_end2.pos.y = 0;
		_shaft.renderable.scaleY = 0;

		World.tweener.tween( _end1.pos, time, WMTweener.dict( new object[] { PROPERTY.y, -_shaftDist } ), true, "expoOut", delay, "def" );
		World.tweener.tween( _end2.pos, time, WMTweener.dict( new object[] { PROPERTY.y, _shaftDist } ), true, "expoOut", delay, "def" );
		World.tweener.tween( _shaft.renderable, time, WMTweener.dict( new object[] { PROPERTY.scaleY, _shaftDist / 100 } ), true, "expoOut", delay, "def" );
		// _extended turns true at once, before the 1.5-second delay and 0.5-second tween, so
		// collision uses the full length while the ends are still collapsed.
		_extended = true;

		useWorldSpeed = true;
		collideWithGround = false;
		killWithBoomerang = false;

		// Half the time the holder spins at 30 to 50 per second from a random angle; otherwise it
		// stays fixed at 0 or 90.
		if ( UnityEngine.Random.value < 0.5f )
		{
			_rotSpeed = 30 + UnityEngine.Random.value * 20;
			_holder.renderable.rotationZ = UnityEngine.Random.value * 360;
		}
		else
		{
			_rotSpeed = 0;
			if ( UnityEngine.Random.value < 0.5f )
			{
				_holder.renderable.rotationZ = 0;
			}
			else
			{
				_holder.renderable.rotationZ = 90;
			}
		}
	}

	public override bool customCollision ( WMPoint targetPos, WMPoint workPoint )
	{
		if ( !_extended )
		{
			return false;
		}

		float radius = 50;

        // Adding π/2 makes rotation 0 give the direction (0, 1), which matches the ends' placement
        // along the holder's local y axis.
        float sin = Mathf.Sin( ( _holder.renderable.rotationZ * Mathf.PI / 180 ) + Mathf.PI / 2 );
        float cos = Mathf.Cos( ( _holder.renderable.rotationZ * Mathf.PI / 180 ) + Mathf.PI / 2 );

		float checks = 5;

		float xoff = cos * _shaftDist;
		float yoff = sin * _shaftDist;

		float xoff2 = cos * -_shaftDist * 2;
		float yoff2 = sin * -_shaftDist * 2;

		float ratio = 0;
		// Six samples run from +_shaftDist and step to -_shaftDist, from ratio 0 up to 1.
		// Each sample hits within 50 units. For example, with a distance of 100 the points lie at
		// +100, +60, +20, -20, -60 and -100.
		for ( float i = 0; i <= checks; i++ )
		{
			ratio = i / checks;

			// workPoint is overwritten on each pass and ends as the sample point minus the target,
			// so its length is their distance.
			workPoint.toPoint( pos );
			workPoint.addTo( xoff + xoff2 * ratio, yoff + yoff2 * ratio, 0 );
			workPoint.subtractPoint( targetPos );
			if ( workPoint.length < radius )
			{
				return true;
			}
		}

		return false;
	}

	public override void hitByRang ()
	{
		if ( _extended )
		{
			RalnoTec.instance.sound.playClip( "sim_hologram_hit", 0.75f, true, false );

			_extended = false;
			// _shaftDist is zeroed before the tweens, so all three pull the ends and beam back to
			// 0 over 0.25 seconds with no delay.
			_shaftDist = 0;

			float time = 0.25f;

			World.tweener.tween( _end1.pos, time, WMTweener.dict( new object[] { PROPERTY.y, -_shaftDist } ), true, "expoOut", 0, "def" );
			World.tweener.tween( _end2.pos, time, WMTweener.dict( new object[] { PROPERTY.y, _shaftDist } ), true, "expoOut", 0, "def" );
			World.tweener.tween( _shaft.renderable, time, WMTweener.dict( new object[] { PROPERTY.scaleY, _shaftDist / 100 } ), true, "expoOut", 0, "def" );
		}
	}

	public override void dispose ()
	{
		base.dispose();
		_end1 = null;
		_end2 = null;
		_shaft = null;
		_holder = null;
	}

	public override void update ( float dt )
	{
		// Spin is applied before base movement. A _rotSpeed of 0 keeps the fixed angle set in
		// reset.
		_holder.renderable.rotationZ += dt * _rotSpeed;

		base.update( dt );
	}
}
