/// <summary>
/// Builds a simpler cave set piece in the constructor and uses the inherited ice and obstacle
/// heights instead of setting its own. A single asset-less ceiling tile spans the run instead of
/// one per section. Ten tunnel pieces follow at 498 steps, including a hill built from a slope up,
/// a straight and a slope down. Obstacle fields, a pickup row and a glyph at the exit are placed
/// along it.
/// </summary>
public class CalandraCave2 : ThurioCaveBase
{
    //Constructor
    public CalandraCave2(float spawnDistance = 0)
        : base(spawnDistance)
    {
        //Start
        TILE_COLLISION tempCol = TILE_COLLISION.GROUND;
        addWorldTile(new WorldTile(TILE_TYPE.FLAT, tempCol, 255.0f, 0.0f, 0.0f, 1000.0f, ASSET.thurio_ground_flat_1, string.Empty, -272.0f, 0.0f, 2.0f));
        // 4482 is nine 498 sections, and 2241 is half of that; this single tile stands in for the
        // per-section ceiling tiles used by the other caves.
        addWorldTile(new WorldTile(TILE_TYPE.FLAT, tempCol, 4482.0f, 0.0f, 0.0f, 25.0f, ASSET.NONE, string.Empty, 2241.0f, ceiling, -1.0f, 0, 0, 0, 1.0f, 0, 0, 0, false));
        addWorldTile(new WorldTile(TILE_TYPE.FLAT, tempCol, 498.0f, 0.0f, -212.0f, 1000.0f, ASSET.thurio_tunnel_start, string.Empty, 0.0f, -212.0f));
        addWorldTile(new WorldTile(TILE_TYPE.FLAT, tempCol, 498.0f, 0.0f, -233.0f, 1000.0f, ASSET.thurio_tunnel_section_1, string.Empty, 498.0f, -233.0f));
        addWorldTile(new WorldTile(TILE_TYPE.SLOPE_UP, tempCol, 498.0f, iceFloor, -233.0f, 1000.0f, ASSET.thurio_tunnel_hill_up, string.Empty, 996.0f, -233.0f));
        addWorldTile(new WorldTile(TILE_TYPE.FLAT, tempCol, 498.0f, iceFloor, -238.0f, 1000.0f, ASSET.thurio_tunnel_hill_straight, string.Empty, 1494.0f, -238.0f));
        // The extra -5 in the slope down's offset matches the hill straight's -238 instead of the
        // usual -233.
        addWorldTile(new WorldTile(TILE_TYPE.SLOPE_DOWN, tempCol, 498.0f, iceFloor * -1.0f, (-233.0f - iceFloor) - 5.0f, 1000.0f, ASSET.thurio_tunnel_hill_down, string.Empty, 1992.0f, -238.0f));
        // These spawn calls read inherited iceFloor and obstacleCeiling values, so their heights
        // follow whatever the base sets.
        _spawnGroundObstacleField(3, 0.0f, 1000.0f, iceFloor);
        _spawnCeilingObstacleField(6, 700.0f, 2500.0f, obstacleCeiling);
        _spawnNormalPickups(3, 800.0f, 1200.0f, -300.0f);
        addWorldTile(new WorldTile(TILE_TYPE.FLAT, tempCol, 498.0f, 0.0f, -233.0f, 1000.0f, ASSET.thurio_tunnel_section_1, string.Empty, 2490.0f, -233.0f));
        // Sections alternate from 2490 to 3984 between section_1 at -233 and section_2 at -237.
        addWorldTile(new WorldTile(TILE_TYPE.FLAT, tempCol, 498.0f, 0.0f, -237.0f, 1000.0f, ASSET.thurio_tunnel_section_2, string.Empty, 2988.0f, -237.0f));
        addWorldTile(new WorldTile(TILE_TYPE.FLAT, tempCol, 498.0f, 0.0f, -233.0f, 1000.0f, ASSET.thurio_tunnel_section_1, string.Empty, 3486.0f, -233.0f));
        addWorldTile(new WorldTile(TILE_TYPE.FLAT, tempCol, 498.0f, 0.0f, -237.0f, 1000.0f, ASSET.thurio_tunnel_section_2, string.Empty, 3984.0f, -237.0f));
        addWorldTile(new WorldTile(TILE_TYPE.FLAT, tempCol, 518.0f, 0.0f, -206.0f, 1000.0f, ASSET.thurio_tunnel_end, string.Empty, 4500.0f, -206.0f));
        _spawnGroundObstacleField(5, 2600.0f, 4000.0f, iceFloor);
        _spawnCeilingObstacleField(3, 3300.0f, 4000.0f, obstacleCeiling);
        addWorldTile(new WorldTile(TILE_TYPE.FLAT, tempCol, 255.0f, 0.0f, 0.0f, 1000.0f, ASSET.thurio_ground_flat_1, string.Empty, 4855.0f, -6.0f, 2.0f));

        // The glyph sits at x 4500, the same x as the end piece.
        _pickups.Add(new SetpiecePickupData(4500.0f, -200.0f, PICKUP_TYPE.GLYPH));
    }

    //Destructor
    public override void dispose()
    {
        base.dispose();
    }
}
