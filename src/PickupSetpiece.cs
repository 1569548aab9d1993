/*
 * A set piece that also stores an ASSET for its pickup, set only by the constructor.
 */
#region Using Statements

using UnityEngine;

#endregion

public class PickupSetpiece : SetPiece
{
	public ASSET pickupAsset;

	/** Constructor */
	public PickupSetpiece(float spawnDistance = 0, ASSET pAsset = ASSET.NONE) : base(spawnDistance)
	{
		this.pickupAsset = pAsset;
	}

	public override void dispose()
	{
		base.dispose();
	}
}
