/*
 * A pooled floating text element that a cache reuses. init resets its state and shows it, update
 * moves it by velocity, gravity and world scroll and flags it for removal when its lifetime ends,
 * and dispose hides it and hands it back through the return function. setReturnFunction must be
 * called before dispose, because dispose calls that function without a check.
 */
using UnityEngine;

public class PooledTextElement : TextElement, ICacheableElement
{
    private bool useWorldSpeed;
    private bool useGravity;
    private float _gravityY;
    private CacheReturn<ICacheableElement> _returnFunction;
    private float _lifetime;
    private WMPoint _worldSpeed;
    private float worldSpeedMult;

    public PooledTextElement ()
        : base( string.Empty, FONT.MilesFontYellow, TextAnchor.MiddleCenter, 0, 0, 0, 0, 0, 0, 0, 0, 0, 1, 0, 0, 0 )
    {
    }

    UnityEngine.Transform ICacheableElement.rootTransform
    {
        get { return rootTransform; }
    }

    public override void dispose()
    {
        _worldSpeed = null;
        _root.SetActive( false );
        // base.dispose is not called, so the element stays intact for reuse; it is only
        // deactivated and returned.
        _returnFunction( this );
    }

    public void setReturnFunction( CacheReturn<ICacheableElement> pReturnFunction )
    {
        _returnFunction = pReturnFunction;
    }

    public virtual void init( string pText, float pX, float pY, float pZ, float rotation, float scaleX, float scaleY, WMPoint pWorldSpeed )
    {
        useWorldSpeed = true;
        useGravity = false;
        worldSpeedMult = 1;
        _gravityY = 500;
        _root.SetActive( true );
        doDelete = false;
        _worldSpeed = pWorldSpeed;

        setText( pText );
        _pos.to( pX, pY, pZ );
        _velocity.to( 0, 0, 0 );
        // This -1 is overwritten a few lines below, so every init gives a 2-second lifetime.
        _lifetime = -1;
        renderable.scaleX = scaleX;
        renderable.scaleY = scaleY;
        renderable.alpha = 1;
        renderable.rotationZ = rotation;
        _lifetime = 2;
    }

    public override void update( float dt )
    {
        base.update( dt );

        if ( useGravity )
        {
            _velocity.y += _gravityY * dt;
        }

        _updatePosFromVelocity( dt );

        // A lifetime of zero or below never expires. After 2 seconds doDelete is set once.
        if ( _lifetime > 0 )
        {
            _lifetime -= dt;
            if ( _lifetime <= 0 )
            {
                doDelete = true;
            }
        }

        if ( _worldSpeed != null && useWorldSpeed )
        {
            _pos.x -= _worldSpeed.x * dt * worldSpeedMult;
            _pos.y -= _worldSpeed.y * dt * worldSpeedMult;
        }
    }

    private void _onTweenComplete( params object[] pParams )
    {
        doDelete = true;
    }
}
