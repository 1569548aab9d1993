/// <summary>
/// Lays three 255-wide ground tiles stepping 255 apart and one glyph pickup at x 300, y -153. The
/// base receives ASSET.NONE rather than an asset.
/// </summary>
public class CalandraGlyph1 : PickupSetpiece
{
    //Constructor
    public CalandraGlyph1(float spawnDistance = 0)
        : base(spawnDistance, ASSET.NONE)
    {
        //World Tiles
        addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 255.0f, 0.0f, 0.0f, 100.0f, ASSET.calandra_ground_flat_1));
        // Each x is a multiple of the 255 width; the first tile leaves x at its default.
        addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 255.0f, 0.0f, 0.0f, 100.0f, ASSET.calandra_ground_flat_2, string.Empty, 255.0f));
        addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 255.0f, 0.0f, 0.0f, 100.0f, ASSET.calandra_ground_flat_3, string.Empty,  510.0f));

        //Pickups
        _pickups.Add(new SetpiecePickupData(300.0f, -153.0f, PICKUP_TYPE.GLYPH));        
    }

    //Destructor
    public override void dispose()
    {
        base.dispose();
    }
}
