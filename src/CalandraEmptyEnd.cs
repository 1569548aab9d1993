/// <summary>
/// Builds an end set piece at distance 0. Its one background landmark is kept in _landmark, and
/// four 255-wide ground tiles cycle through ground_flat_1, 2, 3 and back to 1.
/// </summary>
public class CalandraEmptyEnd : BaseEndSetPiece
{
    //Constructor
    public CalandraEmptyEnd()
        : base(0)
    {
        //Landmark
        _landmark = addElement(new Element(ASSET.calandra_bg_rock_1, string.Empty, 460.0f, -190.0f, 3.0f));

        //World Tiles
        addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 255.0f, 0.0f, 0.0f, 100.0f, ASSET.calandra_ground_flat_1));
        // x steps by the tile width, 255, so the four tiles run on to 765.
        addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 255.0f, 0.0f, 0.0f, 100.0f, ASSET.calandra_ground_flat_2, string.Empty, 255.0f));
        addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 255.0f, 0.0f, 0.0f, 100.0f, ASSET.calandra_ground_flat_3, string.Empty,  510.0f));
        addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 255.0f, 0.0f, 0.0f, 100.0f, ASSET.calandra_ground_flat_1, string.Empty, 765.0f));
    }

    //Destructor
    public override void dispose()
    {
        base.dispose();
    }
}
