/*
 * Builds a mission pickup set piece on three ground tiles at x 0, 510 and 980, with an ice rover
 * element at (426, -172). The MISSION pickup carrying the given asset shares the rover's x and
 * sits at y -162, 10 past the rover.
 */
using UnityEngine;

public class ThurioMissionPickup2 : PickupSetpiece {	
	public ThurioMissionPickup2(float spawnDistance = 0, ASSET missionAsset = ASSET.NONE) : base(spawnDistance, missionAsset){
		//FLAT base
		
		addWorldTile(new WorldTile(TILE_TYPE.FLAT,  TILE_COLLISION.GROUND,  510, 0, 1,	100,	ASSET.thurio_snow_ice_blend_in, string.Empty, 0, 1 ));
		addWorldTile(new WorldTile(TILE_TYPE.FLAT,  TILE_COLLISION.GROUND,  510, 0, 6,	100,	ASSET.thurio_snow_ground_1, string.Empty, 510, 6 ));
		addWorldTile(new WorldTile(TILE_TYPE.FLAT,  TILE_COLLISION.GROUND,  510, 0, 1,	100,	ASSET.thurio_snow_ice_blend_out, string.Empty, 980, 1 ));

		addElement(new Element(ASSET.thurio_rover_ice, string.Empty,  426, -172 ));
		
		_pickups.Add(new SetpiecePickupData( 	426,  -162	,	PICKUP_TYPE.MISSION,missionAsset));
	}
	
	//Because this is big enough to demand its own dispose
	public override void dispose(){ base.dispose(); }
}
