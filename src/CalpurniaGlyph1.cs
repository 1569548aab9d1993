/*
 * Builds a glyph setpiece from three flat Calpurnia ground tiles at offsets 0, 255 and 510 and one
 * glyph pickup at (300, -153). ASSET.NONE goes to both the base and the pickup.
 */
using UnityEngine;

public class CalpurniaGlyph1 : PickupSetpiece
{
    public CalpurniaGlyph1(float spawnDistance = 0) : base(spawnDistance, ASSET.NONE)
    {
        this.addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 255f, 0, 30, 100, ASSET.calpurnia_ground_flat_1, string.Empty, 0, 30));
        this.addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 255f, 0, 30, 100, ASSET.calpurnia_ground_flat_2, string.Empty, 255f, 30));
        this.addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 255f, 0, 30, 100, ASSET.calpurnia_ground_flat_3, string.Empty, 510f, 30));
        _pickups.Add(new SetpiecePickupData(300f, -153f, PICKUP_TYPE.GLYPH, ASSET.NONE));
    }

    public override void dispose()
    {
        base.dispose();
    }
}
