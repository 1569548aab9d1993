/// <summary>
/// A tile that adds nothing of its own to SimWorldTile: construction, dispose and update all go
/// straight to the base class.
/// </summary>
public class CalandraGeyser : SimWorldTile
{
    public CalandraGeyser( TILE_TYPE pType, TILE_COLLISION pColType, float pWidth, float pHeight, float pOffsetY, float pThickness, ASSET asset=ASSET.NONE, string id="", float x=0, float y=0, float z=0, float rotX=0, float rotY=0, float rotZ=0, float scale=1.0f, float scaleX=0, float scaleY=0, float scaleZ=0, bool groundFill=true) : base( pType, pColType, pWidth, pHeight, pOffsetY, pThickness, asset, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
    {

    }

    public override void dispose()
    {
        base.dispose();
    }

    /// <summary>
    /// This override is empty, so the base reset is not run for this tile.
    /// </summary>
    public override void reset()
    {
    }

    public override void update(float dt)
    {   
        base.update(dt);
    }
}
