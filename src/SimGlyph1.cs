/*
 * Builds a setpiece from two platform-collision sim tiles, each sized 210, at offsets 0 and 210
 * and height -10. It adds no pickups.
 */
using System.Xml.XPath;
using UnityEngine;


public class SimGlyph1 : SetPiece
{
    public SimGlyph1(float spawnDistance = 0) : base(spawnDistance)
    {
        this.addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.PLATFORM, 210f, 0, -10, 1000, ASSET.sim_ground_short_1, string.Empty, 0, -10));
        this.addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.PLATFORM, 210f, 0, -10, 1000, ASSET.sim_ground_short_1, string.Empty, 210f, -10));
    }

    public override void dispose()
    {
        base.dispose();
    }
}
