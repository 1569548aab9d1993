/// <summary>
/// Builds a cave set piece whose tiles are placed by a running section counter. Each pre-increment
/// of tempSectionIndex moves to the next 498-wide slot, and a visible tunnel piece and an
/// asset-less ceiling tile are both added at that slot's x. Two ceiling dips are built; each is a
/// drop slope, straights at ceiling + iceCeiling, and a dropout slope back. Alternating ceiling and
/// ground obstacle fields come with matching pickup rows. Inherited heights are used throughout,
/// and a glyph sits between the two dips.
/// </summary>
public class CalandraCave3 : ThurioCaveBase
{
    //Constructor
    public CalandraCave3(float spawnDistance = 0)
        : base(spawnDistance)
    {
        // Starts at -1 so the first ++ yields index 0 and x = 0; every slot is 498 × index, e.g.
        // index 5 gives 2490.
        int tempSectionIndex = -1;
        float tempSpawnDistance;

        //Start
        TILE_COLLISION tempCol = TILE_COLLISION.GROUND;
        addWorldTile(new WorldTile(TILE_TYPE.FLAT, tempCol, 255.0f, 0.0f, 0.0f, 1000.0f, ASSET.thurio_ground_flat_1, string.Empty, -272.0f, 0.0f, 2.0f));
        tempSpawnDistance = 498.0f * (++tempSectionIndex);
        addWorldTile(new WorldTile(TILE_TYPE.FLAT, tempCol, 498.0f, 0.0f, -212.0f, 1000.0f, ASSET.thurio_tunnel_start, string.Empty, tempSpawnDistance, -212.0f));
        // Recomputes the same x without incrementing, so the ceiling tile lands on the tunnel
        // piece's slot; only the assignments with ++ advance the counter.
        tempSpawnDistance = 498.0f * tempSectionIndex;
        addWorldTile(new WorldTile(TILE_TYPE.FLAT, tempCol, 498.0f, 0.0f, 0.0f, 25.0f, ASSET.NONE, string.Empty, tempSpawnDistance, ceiling, -1.0f, 0f, 0.0f, 0.0f, 1.0f, 0.0f, 0.0f, 0.0f, false));

        //Sections
        tempSpawnDistance = 498.0f * (++tempSectionIndex);
        addWorldTile(new WorldTile(TILE_TYPE.FLAT, tempCol, 498.0f, 0.0f, -233.0f, 1000.0f, ASSET.thurio_tunnel_ceiling_drop, string.Empty, tempSpawnDistance, -233.0f));
        tempSpawnDistance = 498.0f * tempSectionIndex;
        // SLOPE_DOWN of height iceCeiling leads from y = ceiling to the ceiling + iceCeiling level
        // used by the three straights at indices 2 to 4.
        addWorldTile(new WorldTile(TILE_TYPE.SLOPE_DOWN, tempCol, 498.0f, iceCeiling, 0.0f, 25.0f, ASSET.NONE, string.Empty, tempSpawnDistance, ceiling, -1.0f, 0, 0, 0, 1.0f, 0, 0, 0, false));

        tempSpawnDistance = 498.0f * (++tempSectionIndex);
        addWorldTile(new WorldTile(TILE_TYPE.FLAT, tempCol, 498.0f, 0.0f, -236.0f, 1000.0f, ASSET.thurio_tunnel_ceiling_straight, string.Empty, tempSpawnDistance, -236.0f));
        tempSpawnDistance = 498.0f * tempSectionIndex;
        addWorldTile(new WorldTile(TILE_TYPE.FLAT, tempCol, 498.0f, 0.0f, 0.0f, 25.0f, ASSET.NONE, string.Empty, tempSpawnDistance, ceiling + iceCeiling, -1.0f, 0f, 0.0f, 0.0f, 1.0f, 0.0f, 0.0f, 0.0f, false));

        tempSpawnDistance = 498.0f * (++tempSectionIndex);
        addWorldTile(new WorldTile(TILE_TYPE.FLAT, tempCol, 498.0f, 0.0f, -236.0f, 1000.0f, ASSET.thurio_tunnel_ceiling_straight, string.Empty, tempSpawnDistance, -236.0f));
        tempSpawnDistance = 498.0f * tempSectionIndex;
        addWorldTile(new WorldTile(TILE_TYPE.FLAT, tempCol, 498.0f, 0.0f, 0.0f, 25.0f, ASSET.NONE, string.Empty, tempSpawnDistance, ceiling + iceCeiling, -1.0f, 0, 0, 0, 1.0f, 0, 0, 0, false));

        tempSpawnDistance = 498.0f * (++tempSectionIndex);
        addWorldTile(new WorldTile(TILE_TYPE.FLAT, tempCol, 498.0f, 0.0f, -236.0f, 1000.0f, ASSET.thurio_tunnel_ceiling_straight, string.Empty, tempSpawnDistance, -236.0f));
        tempSpawnDistance = 498.0f * tempSectionIndex;
        addWorldTile(new WorldTile(TILE_TYPE.FLAT, tempCol, 498.0f, 0.0f, 0.0f, 25.0f, ASSET.NONE, string.Empty, tempSpawnDistance, ceiling + iceCeiling, -1.0f, 0f, 0.0f, 0.0f, 1.0f, 0.0f, 0.0f, 0.0f, false));

        tempSpawnDistance = 498.0f * (++tempSectionIndex);
        addWorldTile(new WorldTile(TILE_TYPE.FLAT, tempCol, 498.0f, 0.0f, -233.0f, 1000.0f, ASSET.thurio_tunnel_ceiling_dropout, string.Empty, tempSpawnDistance, -233.0f));
        tempSpawnDistance = 498.0f * tempSectionIndex;
        // SLOPE_UP of height -iceCeiling at index 5 (x 2490) mirrors the drop at index 1 and
        // closes the first dip.
        addWorldTile(new WorldTile(TILE_TYPE.SLOPE_UP, tempCol, 498.0f, iceCeiling * -1.0f, 0.0f, 25.0f, ASSET.NONE, string.Empty, tempSpawnDistance, ceiling + iceCeiling, -1.0f, 0, 0, 0, 1.0f, 0, 0, 0, false));

        // Four fields are placed every 500 starting at 500, each 300 wide: 500–800 ceiling,
        // 1000–1300 ground, 1500–1800 ceiling, 2000–2300 ground.
        float tempSpawn = 500.0f;
        float tempOffset = 500.0f;
        _spawnCeilingObstacleField(3, tempSpawn + (tempOffset * 0), tempSpawn + (tempOffset * 0) + 300.0f, obstacleCeilingLow);
        _spawnGroundObstacleField(3, tempSpawn + (tempOffset * 1), tempSpawn + (tempOffset * 1) + 300.0f, iceFloor);
        _spawnCeilingObstacleField(3, tempSpawn + (tempOffset * 2), tempSpawn + (tempOffset * 2) + 300.0f, obstacleCeilingLow);
        _spawnGroundObstacleField(3, tempSpawn + (tempOffset * 3), tempSpawn + (tempOffset * 3) + 300.0f, iceFloor);
        // Each pickup row reuses its field's range. Rows next to ceiling fields sit at
        // obstacleCeilingLow + 200, and rows next to ground fields sit at iceFloor - 150.
        _spawnNormalPickups(4, tempSpawn + (tempOffset * 0), tempSpawn + (tempOffset * 0) + 300.0f, obstacleCeilingLow + 200.0f);
        _spawnNormalPickups(4, tempSpawn + (tempOffset * 1), tempSpawn + (tempOffset * 1) + 300.0f, iceFloor - 150.0f);
        _spawnNormalPickups(4, tempSpawn + (tempOffset * 2), tempSpawn + (tempOffset * 2) + 300.0f, obstacleCeilingLow + 200.0f);
        _spawnNormalPickups(4, tempSpawn + (tempOffset * 3), tempSpawn + (tempOffset * 3) + 300.0f, iceFloor - 150.0f);

        //Glyph
        _pickups.Add(new SetpiecePickupData(2750.0f, -320.0f, PICKUP_TYPE.GLYPH));

        //Sections
        tempSpawnDistance = 498.0f * (++tempSectionIndex);
        // The second dip begins at index 6 (x 2988), has a single straight at index 7, and ends
        // with the dropout at index 8 (x 3984).
        addWorldTile(new WorldTile(TILE_TYPE.FLAT, tempCol, 498.0f, 0.0f, -233.0f, 1000.0f, ASSET.thurio_tunnel_ceiling_drop, string.Empty, tempSpawnDistance, -233.0f));
        tempSpawnDistance = 498.0f * tempSectionIndex;
        addWorldTile(new WorldTile(TILE_TYPE.SLOPE_DOWN, tempCol, 498.0f, iceCeiling, 0.0f, 25.0f, ASSET.NONE, string.Empty, tempSpawnDistance, ceiling, -1.0f, 0, 0, 0, 1.0f, 0, 0, 0, false));

        tempSpawnDistance = 498.0f * (++tempSectionIndex);
        addWorldTile(new WorldTile(TILE_TYPE.FLAT, tempCol, 498.0f, 0.0f, -236.0f, 1000.0f, ASSET.thurio_tunnel_ceiling_straight, string.Empty, tempSpawnDistance, -236.0f));
        tempSpawnDistance = 498.0f * tempSectionIndex;
        addWorldTile(new WorldTile(TILE_TYPE.FLAT, tempCol, 498.0f, 0.0f, 0.0f, 25.0f, ASSET.NONE, string.Empty, tempSpawnDistance, ceiling + iceCeiling, -1.0f, 0, 0, 0, 1.0f, 0, 0, 0, false));

        tempSpawnDistance = 498.0f * (++tempSectionIndex);
        addWorldTile(new WorldTile(TILE_TYPE.FLAT, tempCol, 498.0f, 0.0f, -233.0f, 1000.0f, ASSET.thurio_tunnel_ceiling_dropout, string.Empty, tempSpawnDistance, -233.0f));
        tempSpawnDistance = 498.0f * tempSectionIndex;
        addWorldTile(new WorldTile(TILE_TYPE.SLOPE_UP, tempCol, 498.0f, iceCeiling * -1.0f, 0.0f, 25.0f, ASSET.NONE, string.Empty, tempSpawnDistance, ceiling + iceCeiling, -1.0f, 0, 0, 0, 1.0f, 0, 0, 0, false));

        // The ranges 3000–3300 and 3500–3800 start just after the slots at 2988 and 3486. The
        // pickup row at 4000–4300 has no obstacle field with it.
        _spawnCeilingObstacleField(3, 3000.0f, 3300.0f, obstacleCeilingLow);
        _spawnGroundObstacleField(3, 3500.0f, 3800.0f, iceFloor);
        _spawnNormalPickups(4, 3000.0f, 3300.0f, obstacleCeilingLow + 200.0f);
        _spawnNormalPickups(4, 3500.0f, 3800.0f, iceFloor - 150.0f);
        _spawnNormalPickups(4, 4000.0f, 4300.0f, obstacleCeilingLow + 200.0f);

        //End
        tempSpawnDistance = (498.0f * (++tempSectionIndex)) + 19.0f;
        // End piece at index 9: x = 498 × 9 + 19 = 4501 and width 517 = 498 + 19, so the extra 19
        // is added to both.
        addWorldTile(new WorldTile(TILE_TYPE.FLAT, tempCol, 517.0f, 0.0f, -208.0f, 1000.0f, ASSET.thurio_tunnel_end, string.Empty, tempSpawnDistance, -208.0f));
        tempSpawnDistance = 498.0f * tempSectionIndex;
        // The ceiling tile keeps the unshifted x 4482 but is 517 wide and raised by 19 to ceiling
        // + 19.
        addWorldTile(new WorldTile(TILE_TYPE.FLAT, tempCol, 517.0f, 0.0f, 0.0f, 25.0f, ASSET.NONE, string.Empty, tempSpawnDistance, ceiling + 19.0f, -1.0f, 0.0f, 0.0f, 0.0f, 1.0f, 0.0f, 0.0f, 0.0f, false));
        // The closing ground tile, at 4855 with y -6, matches the opening one at -272.
        addWorldTile(new WorldTile(TILE_TYPE.FLAT, tempCol, 255.0f, 0.0f, 0.0f, 1000.0f, ASSET.thurio_ground_flat_1, string.Empty, 4855.0f, -6.0f, 2.0f));
    }

    //Destructor
    public override void dispose()
    {
        base.dispose();
    }
}
