/*
 * Builds a mission pickup set piece on two 510-wide snow and ice blend tiles at x 0 and 510. One
 * MISSION pickup at (300, -153) carries the mission asset, which is also passed to the base.
 */
using UnityEngine;

public class ThurioMissionPickup1 : PickupSetpiece  {	
	public ThurioMissionPickup1(float spawnDistance = 0, ASSET missionAsset = ASSET.NONE) : base(spawnDistance, missionAsset){
		//FLAT base
		addWorldTile(new WorldTile(TILE_TYPE.FLAT,  TILE_COLLISION.GROUND,  510, 0, 1, 1000,  ASSET.thurio_snow_ice_blend_in, string.Empty, 0, 1 ));
		addWorldTile(new WorldTile(TILE_TYPE.FLAT,  TILE_COLLISION.GROUND,  510, 0, 1, 1000,  ASSET.thurio_snow_ice_blend_out , string.Empty, 510, 1 ));

		_pickups.Add(new SetpiecePickupData(		  300,	-153	,	PICKUP_TYPE.MISSION,missionAsset));
	}
	
	//Because this is big enough to demand its own dispose
	public override void dispose(){ base.dispose(); }
}
