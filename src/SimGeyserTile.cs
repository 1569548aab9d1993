/// <summary>
/// A tile with a beam sprite and a cap sprite above it. reset collapses both to the tile, then
/// after a timer tweens them back to their constructor pose, so the beam seems to shoot upward.
/// Construction captures the shared tweener that reset needs.
/// </summary>
public class SimGeyserTile : SimWorldTile
{
    protected WMTweener _tween;
    protected Element _cap;
    protected Element _beam;
    public SimGeyserTile( TILE_TYPE pType, TILE_COLLISION pColType, float pWidth, float pHeight, float pOffsetY, float pThickness, ASSET asset=ASSET.NONE, string id="", float x=0, float y=0, float z=0, float rotX=0, float rotY=0, float rotZ=0, float scale=1.0f, float scaleX=0, float scaleY=0, float scaleZ=0, bool groundFill=true) : base( pType, pColType, pWidth, pHeight, pOffsetY, pThickness, asset, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
    {
        _tween = World.tweener;
        // The beam sits at -175, midway to the cap at -350, so at full height it spans from the
        // tile to the cap.
        _beam = addElement<Element>(new Element( ASSET.sim_beam, string.Empty, 0,-175, -10, 0,0,0, 1, 0, 0, 0));
        _cap = addElement<Element>(new Element( ASSET.sim_beam_cap, string.Empty, 0,-350, -10, 0,0,0, 1, 0, 0, 0));
    }

    public override void dispose()
    {
        base.dispose();
        _tween = null;
        _cap = null;
        _beam = null;
    }

    public override void reset()
    {
        // Collapse first: cap and beam at -10 and a zero-height beam. The timer callback then
        // restores all three values together over the same duration. Because it dereferences the
        // fields, reset must not be called after dispose has nulled them.
        _cap.pos.y = -10;
        _beam.pos.y = -10;
        _beam.renderable.scaleY = 0;
        _tween.timer(1,0).onComplete( (args) => {
            _tween.tween(_cap.pos,1,WMTweener.dict( PROPERTY.y, -350f ),true,string.Empty,0,"def");
            _tween.tween(_beam.renderable,1,WMTweener.dict( PROPERTY.scaleY, 1 ),true,string.Empty,0,"def");
            _tween.tween(_beam.pos,1,WMTweener.dict( PROPERTY.y, -175f ),true,string.Empty,0,"def");
        });
    }


    public override void update(float dt)
    {   
        base.update(dt);
    }
}
