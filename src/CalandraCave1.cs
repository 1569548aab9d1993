/// <summary>
/// Builds a cave set piece entirely in its constructor. It first sets the ice and obstacle heights.
/// It then adds a row of 498-wide tunnel pieces, each paired with an asset-less tile at the ceiling
/// height, and places obstacle fields, pickup rows and one glyph along the row. Near the start a
/// raised floor section rises and falls. Later, a run where the ceiling tiles are shifted by
/// iceCeiling alternates ceiling and ground obstacles with matching pickups. dispose only defers to
/// the base.
/// </summary>
public class CalandraCave1 : ThurioCaveBase
{
    //Constructor
    public CalandraCave1(float spawnDistance = 0)
        : base(spawnDistance)
    {
        // offset shifts most tunnel tiles and several pickup and obstacle heights by 20; e.g. the
        // raised sections use -233 + 20 = -213 as both their offset and y arguments.
        float offset = 20.0f;

        //Ice heights
        iceCeiling = 100.0f;
        // These replace inherited values and are read by the tiles and spawn calls below, so they
        // must be set before the first addWorldTile that uses them; e.g. iceFloor -200 gives the
        // ground field line -275 through iceFloor - 75.
        iceFloor = -200.0f;
        obstacleCeiling = -400.0f;
        obstacleCeilingLow = -275.0f;

        //Start
        addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 255.0f, 0.0f, 0.0f, 1000.0f, ASSET.calandra_ground_flat_1, string.Empty, -272.0f, 0.0f, 2.0f));
        // The start tunnel piece uses -212 + 20 - 24 = -216 both as its offset argument and as its
        // y argument.
        addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 498.0f, 0.0f, -212.0f + offset - 24.0f, 1000.0f, ASSET.calandra_rock_tunnel_start, string.Empty, 0.0f, -212.0f + offset - 24.0f));
        // Asset-less 498-wide tile at y = ceiling with the same x as the tunnel piece above; every
        // tunnel section in this row gets one of these.
        addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 498.0f, 0.0f, 0.0f, 25.0f, ASSET.NONE, string.Empty, 0, ceiling, -1.0f, 0, 0, 0, 1.0f, 0, 0, 0, false));

        //Razing ramp up
        addWorldTile(new WorldTile(TILE_TYPE.SLOPE_UP, TILE_COLLISION.GROUND, 498.0f, iceFloor, -233.0f + offset, 1000.0f, ASSET.calandra_rock_tunnel_raised_ramp_up, string.Empty, 498.0f, -233.0f + offset));
        addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 498.0f, 0.0f, 0.0f, 25.0f, ASSET.NONE, string.Empty, 498.0f, ceiling, -1.0f, 0, 0, 0, 1.0f, 0, 0, 0, false));

        //Razing section
        addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 498.0f, iceFloor, -233.0f + offset, 1000.0f, ASSET.calandra_rock_tunnel_raised_section, string.Empty, 996.0f, -233.0f + offset));
        addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 498.0f, 0.0f, 0.0f, 25.0f, ASSET.NONE, string.Empty, 996.0f, ceiling, -1.0f, 0, 0, 0, 1.0f, 0, 0, 0, false));

        //Razing ramp down
        addWorldTile(new WorldTile(TILE_TYPE.SLOPE_DOWN, TILE_COLLISION.GROUND, 498.0f, iceFloor * -1.0f, -233.0f - iceFloor + offset, 1000.0f, ASSET.calandra_rock_tunnel_raised_ramp_down, string.Empty, 1494.0f, -233.0f + offset));
        // The ramp down mirrors the ramp up: height -iceFloor = 200 and offset -233 + 200 + 20 =
        // -13. The second section then continues the row at 1494 + 498 = 1992.
        addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 498.0f, 0.0f, 0.0f, 25.0f, ASSET.NONE, string.Empty, 1494.0f, ceiling, -1.0f, 0, 0, 0, 1.0f, 0, 0, 0, false));

        //Obstacles after Razing
        _spawnCeilingObstacleField(2, 0.0f, 600.0f, obstacleCeiling - offset);

        //Lower ramp
        _spawnGroundObstacleField(3, 750.0f, 1500.0f, iceFloor - 75.0f);

        //Glyph[0]
        _pickups.Add(new SetpiecePickupData(2050.0f, -300.0f + offset, PICKUP_TYPE.GLYPH));

        //Second section
        addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 498.0f, 0.0f, -233.0f + offset, 1000.0f, ASSET.calandra_rock_tunnel_section_1, string.Empty, 1992.0f, -233.0f + offset));
        // From here on, every visible tunnel piece uses -233 + offset; only the asset-less ceiling
        // tiles change height.
        addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 498.0f, 0.0f, 0.0f, 25.0f, ASSET.NONE, string.Empty,  1992.0f, ceiling, -1.0f, 0, 0, 0, 1.0f, 0, 0, 0, false));

        //Ceiling Ice start
        addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 498.0f, 0.0f, -233.0f + offset, 1000.0f, ASSET.calandra_rock_tunnel_ceiling_start,  string.Empty, 2490.0f, -233.0f + offset));
        // SLOPE_DOWN with height iceCeiling (100) starts from y = ceiling, and the next two
        // ceiling tiles sit at ceiling + iceCeiling, so this slope bridges the two levels.
        addWorldTile(new WorldTile(TILE_TYPE.SLOPE_DOWN, TILE_COLLISION.GROUND, 498.0f, iceCeiling, 0.0f, 25.0f, ASSET.NONE, string.Empty, 2490.0f, ceiling, -1.0f, 0, 0, 0, 1.0f, 0, 0, 0, false));

        //Ceiling Ice2
        addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 498.0f, 0.0f, -233.0f + offset, 1000.0f, ASSET.calandra_rock_tunnel_ceiling_section, string.Empty, 2988.0f, -233.0f + offset));
        addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 498.0f, 0.0f, 0.0f, 25.0f, ASSET.NONE, string.Empty, 2988.0f, ceiling + iceCeiling, -1.0f, 0, 0, 0, 1.0f, 0, 0, 0, false));

        //Ceiling Ice3
        addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 498.0f, 0.0f, -233.0f + offset, 1000.0f, ASSET.calandra_rock_tunnel_ceiling_section, string.Empty, 3486.0f, -233.0f + offset));
        addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 498.0f, 0.0f, 0.0f, 25.0f, ASSET.NONE, string.Empty, 3486.0f, ceiling + iceCeiling, -1.0f, 0, 0, 0, 1.0f, 0, 0, 0, false));

        //Ceiling Ice end
        addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 498.0f, 0.0f, -233.0f + offset, 1000.0f, ASSET.calandra_rock_tunnel_ceiling_end, string.Empty, 3984.0f, -233.0f + offset));
        // SLOPE_UP with height -iceCeiling starts at ceiling + iceCeiling and mirrors the slope at
        // 2490, bringing the ceiling tile line back to the plain ceiling height used by the end
        // strip.
        addWorldTile(new WorldTile(TILE_TYPE.SLOPE_UP, TILE_COLLISION.GROUND, 498.0f, iceCeiling * -1.0f, 0.0f, 25.0f, ASSET.NONE, string.Empty, 3984.0f, ceiling + iceCeiling, -1.0f, 0, 0, 0, 1.0f, 0, 0, 0, false));

        // Ceiling fields at obstacleCeilingLow - 65 = -340 alternate with ground fields at -115.
        // Each range is 250 to 300 wide and starts just after a tile x: 2490, 2988, 3486 and 3984.
        _spawnCeilingObstacleField(2, 2550.0f, 2800.0f, obstacleCeilingLow - 65.0f);
        _spawnGroundObstacleField(2, 3000.0f, 3300.0f, -115.0f);
        _spawnCeilingObstacleField(2, 3500.0f, 3800.0f, obstacleCeilingLow - 65.0f);
        _spawnGroundObstacleField(2, 4000.0f, 4300.0f, -115.0f);
        // Rows next to ceiling fields sit at obstacleCeilingLow + 200 = -75, and rows next to
        // ground fields sit at iceFloor - 150 = -350. Each row shares its field's range, except
        // the first row, which starts at 2500.
        _spawnNormalPickups(4, 2500.0f, 2800.0f, obstacleCeilingLow + 200.0f);
        _spawnNormalPickups(4, 3000.0f, 3300.0f, iceFloor - 150.0f);
        _spawnNormalPickups(4, 3500.0f, 3800.0f, obstacleCeilingLow + 200.0f);
        _spawnNormalPickups(4, 4000.0f, 4300.0f, iceFloor - 150.0f);

        //End section
        addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 518.0f, 0.0f, -206.0f + offset - 24.0f, 1000.0f, ASSET.calandra_rock_tunnel_end, string.Empty, 4482.0f, -208.0f + offset - 24.0f));
        // The end strip is 518 wide like the end piece, 20 wider than the 498 sections.
        addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 518.0f, 0.0f, 0.0f, 25.0f, ASSET.NONE, string.Empty, 4500.0f + 1, ceiling, -1.0f, 0, 0, 0, 1.0f, 0, 0, 0, false));

        // The closing ground tile matches the opening one at -272 in width, asset and trailing z
        // argument, placed at 4855 with y -6.
        addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 255.0f, 0.0f, 0.0f, 1000.0f, ASSET.calandra_ground_flat_1, string.Empty, 4855.0f, -6.0f, 2.0f));
    }

    //Destructor
    public override void dispose()
    {
        // Adds nothing of its own; the tiles, pickups and obstacles are left to the base cleanup.
        base.dispose();
    }
}
