/// <summary>
/// Builds an end set piece whose content after the left cliff is pushed 2000 along by tempSpawn.
/// The left cliff tile sits at x 0 and the right cliff at 2018, and no tile is added between them.
/// Ground tiles follow at 2255, 2510 and 2765, with the landmark at 2500.
/// </summary>
public class CalandraWaveEnd : BaseEndSetPiece
{
    //Constructor
    public CalandraWaveEnd()
        : base(0)
    {
        //Spawn distance
        float tempSpawn = 2000.0f;

        //Landmark
        _landmark = addElement(new Element(ASSET.calandra_bg_rock_1, string.Empty, tempSpawn + 500.0f, -190.0f, 3.0f));

        //World Tiles
        addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 237.0f, 0.0f, 30.0f, 100.0f, ASSET.calandra_cliff_end_left, string.Empty, 0.0f, 30.0f));
        // Both cliff tiles are 237 wide and raised by 30 in offset and y, while the ground tiles
        // use 0.
        addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 237.0f, 0.0f, 30.0f, 100.0f, ASSET.calandra_cliff_end_right, string.Empty, tempSpawn + 18.0f, 30.0f));
        addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 255.0f, 0.0f, 0.0f, 100.0f, ASSET.calandra_ground_flat_2, string.Empty, tempSpawn + 255.0f));
        addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 255.0f, 0.0f, 0.0f, 100.0f, ASSET.calandra_ground_flat_3, string.Empty,  tempSpawn + 510.0f));
        addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 255.0f, 0.0f, 0.0f, 100.0f, ASSET.calandra_ground_flat_1, string.Empty, tempSpawn + 765.0f));
    }

    //Destructor
    public override void dispose()
    {
        base.dispose();
    }
}
