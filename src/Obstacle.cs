/*
 * Base for obstacles that holds the hit radius, type and flags read by collision code. The
 * defaults are a 75-unit range, no ground collision and boomerang kills on. Subclasses set
 * specialCollision and override customCollision and hitByRang.
 */
using UnityEngine;

public class Obstacle : PooledWorldElement
{
  public float hitRange;
  public OBSTACLE_TYPE type;
  public bool collideWithGround;
  public bool killWithBoomerang;
  public bool specialCollision;

  public Obstacle ( ASSET asset = ASSET.NONE, string id = "", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0 )
    : base( asset, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ )
  {
    hitRange = 75;

    collideWithGround = false;
    killWithBoomerang = true;

    specialCollision = false;
  }

  /// <summary>
  /// By default no hit is reported. workPoint is passed in so subclasses can reuse it as scratch
  /// space.
  /// </summary>
  public virtual bool customCollision ( WMPoint targetPos, WMPoint workPoint )
  {
    return false;
  }
  public virtual void hitByRang ()
  {
  }

  public override void reset ()
  {
    base.reset();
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
