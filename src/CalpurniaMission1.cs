/*
 * Builds a mission setpiece from three flat Calpurnia ground tiles at offsets 0, 255 and 510 and
 * one mission pickup at (300, -153).
 */
using UnityEngine;

public class CalpurniaMission1 : PickupSetpiece
{
    public CalpurniaMission1(float spawnDistance = 0, ASSET missionAsset = ASSET.NONE) : base(spawnDistance, missionAsset)
    {
        this.addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 255f, 0, 30, 100, ASSET.calpurnia_ground_flat_1, string.Empty, 0, 30));
        this.addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 255f, 0, 30, 100, ASSET.calpurnia_ground_flat_2, string.Empty, 255f, 30));
        this.addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 255f, 0, 30, 100, ASSET.calpurnia_ground_flat_3, string.Empty, 510f, 30));


        // missionAsset is both handed to the base constructor and carried by the pickup. It
        // defaults to ASSET.NONE.
        _pickups.Add(new SetpiecePickupData(300f, -153f, PICKUP_TYPE.MISSION, missionAsset));
    }

    public override void dispose()
    {
        base.dispose();
    }
}
