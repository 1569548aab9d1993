/*
 * Builds a Thurio ice tunnel from tiles placed left to right, most 498 wide at offsets 0, 498, 996
 * and onward. Each visible tunnel piece is paired with an ASSET.NONE tile at the same x and at
 * ceiling height, so floor and ceiling shapes are set apart. The first half runs over a raised ice
 * floor and the second under a lowered ceiling, with obstacle fields, pickups and a glyph along
 * the way, all measured from heights inherited from ThurioCaveBase.
 */
using System.Xml.XPath;
using UnityEngine;


public class ThurioCave1 : ThurioCaveBase
{
public ThurioCave1(float spawnDistance = 0) : base(spawnDistance)
    {
        this.addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 255f, 0, 0, 1000, ASSET.thurio_ground_flat_1, string.Empty, -272f, 0, 2,0,0,0,1,0,0,0,true));
        this.addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 498f, 0, -212, 1000, ASSET.thurio_tunnel_start, string.Empty, 0, -212));


        // Invisible ceiling tile, with 25 in place of 1000 and a false last flag. Every ceiling
        // tile below follows this pattern.
        this.addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 498f, 0, 0, 25, ASSET.NONE, string.Empty, 0, ceiling, -1, 0, 0, 0, 1, 0, 0, 0, false));

        // The floor rises by iceFloor here, stays raised on the straight piece at 996, and drops
        // back by the same amount at 1494.
        this.addWorldTile(new WorldTile(TILE_TYPE.SLOPE_UP, TILE_COLLISION.GROUND, 498f, iceFloor, -233, 1000, ASSET.thurio_tunnel_hill_up, string.Empty, 498f, -233));
     

        this.addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 498f, 0, 0, 25, ASSET.NONE, string.Empty, 498f, ceiling, -1, 0, 0, 0, 1, 0, 0, 0, false));


        this.addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 498f, iceFloor, -238, 1000, ASSET.thurio_tunnel_hill_straight, string.Empty, 996f, -238));


        this.addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 498f, 0, 0, 25, ASSET.NONE, string.Empty, 996f, ceiling, -1, 0, 0, 0, 1, 0, 0, 0, false));

        // The y argument starts from the raised floor, iceFloor plus 4 below the -233 baseline,
        // while the tile itself sits at -237.
        this.addWorldTile(new WorldTile(TILE_TYPE.SLOPE_DOWN, TILE_COLLISION.GROUND, 498f, iceFloor * -1, -233 - iceFloor - 4, 1000, ASSET.thurio_tunnel_hill_down, string.Empty, 1494f, -237));

        this.addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 498f, 0, 0, 25, ASSET.NONE, string.Empty, 1494f, ceiling, -1, 0, 0, 0, 1, 0, 0, 0, false));


        // Ceiling fields cover 0 to 600 and 1650 to 2100, and a ground field at -150 covers the
        // raised floor between them.
        _spawnCeilingObstacleField(2, 0, 600, obstacleCeiling);

        _spawnGroundObstacleField(3, 750, 1500, -150);

        _spawnCeilingObstacleField(2, 1650, 2100, obstacleCeiling);

        _pickups.Add(new SetpiecePickupData(2050, -300, PICKUP_TYPE.GLYPH, ASSET.NONE));

        this.addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 498f, 0, -233, 1000, ASSET.thurio_tunnel_section_1, string.Empty, 1992f, -233));

        this.addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 498f, 0, 0, 25, ASSET.NONE, string.Empty, 1992f, ceiling, -1, 0, 0, 0, 1, 0, 0, 0, false));

        this.addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 498f, 0, -233, 1000, ASSET.thurio_tunnel_ceiling_drop, string.Empty, 2490f, -233));


        // The ceiling drops by iceCeiling here, stays at ceiling + iceCeiling at 2988 and 3486,
        // and climbs back at 3984.
        this.addWorldTile(new WorldTile(TILE_TYPE.SLOPE_DOWN, TILE_COLLISION.GROUND, 498f, iceCeiling, 0, 25, ASSET.NONE, string.Empty, 2490f, ceiling, -1, 0, 0, 0, 1, 0, 0, 0, false));


        this.addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 498f, 0, -236, 1000, ASSET.thurio_tunnel_ceiling_straight, string.Empty, 2988f, -236));


        this.addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 498f, 0, 0, 25, ASSET.NONE, string.Empty, 2988f, ceiling+iceCeiling, -1, 0, 0, 0, 1, 0, 0, 0, false));

        this.addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 498f, 0, -236, 1000, ASSET.thurio_tunnel_ceiling_straight, string.Empty, 3486f, -236));

        this.addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 498f, 0, 0, 25, ASSET.NONE, string.Empty, 3486f, ceiling + iceCeiling, -1, 0, 0, 0, 1, 0, 0, 0, false));

        this.addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 498f, 0, -233, 1000, ASSET.thurio_tunnel_ceiling_dropout, string.Empty, 3984f, -233));


        this.addWorldTile(new WorldTile(TILE_TYPE.SLOPE_UP, TILE_COLLISION.GROUND, 498f, iceCeiling * -1, 0, 25, ASSET.NONE, string.Empty, 3984f, ceiling + iceCeiling, -1, 0, 0, 0, 1, 0, 0, 0, false));


        _spawnCeilingObstacleField(2, 2550, 2800, obstacleCeilingLow);

        _spawnGroundObstacleField(2, 3000, 3300, iceFloor);

        _spawnCeilingObstacleField(2, 3500, 3800, obstacleCeilingLow);

        _spawnGroundObstacleField(2, 4000, 4300, iceFloor);

        // Four pickups go in each 300-wide obstacle band, at obstacleCeilingLow + 200 under
        // ceiling bands and iceFloor - 150 over ground bands.
        _spawnNormalPickups(4, 2500, 2800, obstacleCeilingLow+200);


        _spawnNormalPickups(4, 3000, 3300, iceFloor-150);

        _spawnNormalPickups(4, 3500, 3800, obstacleCeilingLow + 200);


        _spawnNormalPickups(4, 4000, 4300, iceFloor-150);

        // The end piece is 518 wide and sits at 4501 rather than the next 498 step, 4482.
        this.addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 518f, 0, -206, 1000, ASSET.thurio_tunnel_end, string.Empty, 4501f, -208));


        this.addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 518f, 0, 0, 25, ASSET.NONE, string.Empty, 4501f, ceiling, -1, 0, 0, 0, 1, 0, 0, 0, false));


        this.addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 255f, 0, 0, 1000, ASSET.thurio_ground_flat_1, string.Empty, 4855f, -6, 2,0,0,0,1,0,0,0,true));



    }

    public override void dispose()
    {
        base.dispose();
    }

}
