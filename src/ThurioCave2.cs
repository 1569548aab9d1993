/*
 * Builds a Thurio ice tunnel with a raised ice floor near the start and flat sections after it,
 * between entry ground at -272 and exit ground at 4855. A single ceiling tile spans the whole
 * tunnel, and obstacle fields, three pickups and a glyph sit along it at heights inherited from
 * ThurioCaveBase.
 */
using System.Xml.XPath;
using UnityEngine;


public class ThurioCave2 : ThurioCaveBase
{
    public ThurioCave2(float spawnDistance = 0) : base(spawnDistance)
    {

        // This collision type is shared by seven tiles: the hill and the four middle sections.
        TILE_COLLISION collision = TILE_COLLISION.GROUND;

        this.addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 255f, 0, 0, 1000, ASSET.thurio_ground_flat_1, string.Empty, -272f, 0, 2, 0, 0, 0, 1, 0, 0, 0, true));


        // One invisible ceiling tile, 4482 wide, sits at 2241, exactly half its size, instead of
        // one ceiling tile per section.
        this.addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 4482f, 0, 0, 25, ASSET.NONE, string.Empty, 2241f, ceiling, -1, 0, 0, 0, 1, 0, 0, 0, false));

        this.addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 498f, 0, -212, 1000, ASSET.thurio_tunnel_start, string.Empty, 0, -212));
        this.addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 498f, 0, -233, 1000, ASSET.thurio_tunnel_section_1, string.Empty, 498f, -233));
        this.addWorldTile(new WorldTile(TILE_TYPE.SLOPE_UP, collision, 498f, iceFloor, -233, 1000, ASSET.thurio_tunnel_hill_up, string.Empty, 996f, -233));
        this.addWorldTile(new WorldTile(TILE_TYPE.FLAT, collision, 498f, iceFloor, -238, 1000, ASSET.thurio_tunnel_hill_straight, string.Empty, 1494f, -238));
        // The floor drops back by iceFloor here. The y argument, -233 - iceFloor - 5, starts from
        // the raised straight piece at -238.
        this.addWorldTile(new WorldTile(TILE_TYPE.SLOPE_DOWN, collision, 498f, iceFloor * -1, -233 - iceFloor - 5, 1000, ASSET.thurio_tunnel_hill_down, string.Empty, 1992f, -238));


        _spawnGroundObstacleField(3, 0, 1000, iceFloor);

        _spawnCeilingObstacleField(6, 700, 2500, obstacleCeiling);

        _spawnNormalPickups(3, 800, 1200, -300);


        this.addWorldTile(new WorldTile(TILE_TYPE.FLAT, collision, 498f, 0, -233, 1000, ASSET.thurio_tunnel_section_1, string.Empty, 2490f, -233));
        // Sections 1 and 2 alternate at -233 and -237, every 498 units from 2490 to 3984.
        this.addWorldTile(new WorldTile(TILE_TYPE.FLAT, collision, 498f, 0, -237, 1000, ASSET.thurio_tunnel_section_2, string.Empty, 2988f, -237));
        this.addWorldTile(new WorldTile(TILE_TYPE.FLAT, collision, 498f, 0, -233, 1000, ASSET.thurio_tunnel_section_1, string.Empty, 3486f, -233));
        this.addWorldTile(new WorldTile(TILE_TYPE.FLAT, collision, 498f, 0, -237, 1000, ASSET.thurio_tunnel_section_2, string.Empty, 3984f, -237));

        this.addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 518f, 0, -206, 1000, ASSET.thurio_tunnel_end, string.Empty, 4500, -206));

        _spawnGroundObstacleField(5, 2600, 4000, iceFloor);

        _spawnCeilingObstacleField(3, 3300, 4000, obstacleCeiling);

        this.addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 255f, 0, 0, 1000, ASSET.thurio_ground_flat_1, string.Empty, 4855f, -6, 2, 0, 0, 0, 1, 0, 0, 0, true));

        // The glyph sits at x 4500, where the tunnel end is placed.
        _pickups.Add(new SetpiecePickupData(4500, -200, PICKUP_TYPE.GLYPH, ASSET.NONE));

    }

    public override void dispose()
    {
        base.dispose();
    }

}
