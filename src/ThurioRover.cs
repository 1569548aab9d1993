/*
 * Builds an end setpiece with a rover landmark at (460, -153) over four flat Thurio ground tiles
 * placed every 255 units from 0 to 765.
 */
using UnityEngine;

public class ThurioRover : BaseEndSetPiece
{
    public ThurioRover() : base(0)
    {
        // The rover's y of -153 matches the pickup height in the mission and glyph setpieces.
        _landmark = addElement<Element>(new Element(ASSET.rover, string.Empty, 460f, -153f, -1, 0, 0, 0, 1));

        this.addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 255f, 0, 0, 100, ASSET.thurio_ground_flat_1, string.Empty, 0));
        this.addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 255f, 0, 0, 100, ASSET.thurio_ground_flat_1, string.Empty, 255f));
        this.addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 255f, 0, 0, 100, ASSET.thurio_ground_flat_1, string.Empty, 510f));
        this.addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 255f, 0, 0, 100, ASSET.thurio_ground_flat_1, string.Empty, 765f));
    }

    public override void dispose()
    {
        base.dispose();
    }
}
