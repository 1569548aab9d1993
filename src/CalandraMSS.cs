/// <summary>
/// Builds an end set piece at distance 0 whose landmark, kept in _landmark, uses the
/// calandra_MSS_damaged asset at y -197. It also lays four 255-wide ground tiles stepping 255 apart
/// over flat_1, 2, 3 and 1.
/// </summary>
public class CalandraMSS : BaseEndSetPiece
{
    //Constructor
    public CalandraMSS()
        : base(0)
    {
        //Landmark
        _landmark = addElement(new Element(ASSET.calandra_MSS_damaged, string.Empty, 460.0f, -197.0f, -1.0f));

        //World Tiles
        addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 255.0f, 0.0f, 0.0f, 100.0f, ASSET.calandra_ground_flat_1));
        // Same tile run as the other Calandra end pieces: x steps by 255 up to 765.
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
