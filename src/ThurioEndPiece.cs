/*
 * Builds an end setpiece from four identical flat Thurio ground tiles at offsets 0, 255, 510 and
 * 765. It sets no _landmark.
 */
using UnityEngine;

public class ThurioEndPiece : BaseEndSetPiece
{
    public ThurioEndPiece() : base(0)
    {
      
        // This tile omits the offset and takes the WorldTile default placement.
        this.addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 255f, 0, 0f, 100, ASSET.thurio_ground_flat_1));
        this.addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 255f, 0, 0f, 100, ASSET.thurio_ground_flat_1, string.Empty, 255f));
        this.addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 255f, 0, 0f, 100, ASSET.thurio_ground_flat_1, string.Empty, 510f));
        this.addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 255f, 0, 0f, 100, ASSET.thurio_ground_flat_1, string.Empty, 765f));
    }

    public override void dispose()
    {
        base.dispose();
    }
}
