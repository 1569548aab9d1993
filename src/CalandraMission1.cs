/*
 * Builds a mission setpiece from three flat Calandra ground tiles and one mission pickup, which
 * carries the asset passed in (ASSET.NONE by default).
 */
using UnityEngine;

public class CalandraMission1 : PickupSetpiece
{
    public CalandraMission1(float spawnDistance = 0, ASSET missionAsset = ASSET.NONE) : base(spawnDistance, missionAsset)
    {
        this.addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 255f, 0, 0, 100, ASSET.calandra_ground_flat_1));
        // The later tiles sit at offsets 255 and 510, stepping by the same 255 as their first size
        // argument.
        this.addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 255f, 0, 0, 100, ASSET.calandra_ground_flat_2, string.Empty, 255f));
        this.addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 255f, 0, 0, 100, ASSET.calandra_ground_flat_3, string.Empty, 510f));

        // The pickup sits at (300, -153) and carries missionAsset, the same value given to the
        // base constructor.
        _pickups.Add(new SetpiecePickupData(300f, -153f, PICKUP_TYPE.MISSION, missionAsset));
    }

    public override void dispose()
    {
        base.dispose();
    }
}
