/*
 * Builds a mission pickup set piece with end-piece ground tiles at x 0 and 1500. A row of three
 * snow platform tiles lies between them, at x 250, 758 and 1266 and y -210 to -206. One MISSION
 * pickup at (600, 0) carries the mission asset, which is also passed to the base.
 */
using UnityEngine;

public class ThurioMissionPickup10 : PickupSetpiece {	
	public ThurioMissionPickup10(float spawnDistance = 0, ASSET missionAsset = ASSET.NONE) : base(spawnDistance, missionAsset){
		//FLAT base
		addWorldTile(new WorldTile(TILE_TYPE.FLAT,  TILE_COLLISION.GROUND,  241, 0, 6,			1000, ASSET.thurio_end_piece_left, string.Empty, 0, 6));
		addWorldTile(new WorldTile(TILE_TYPE.FLAT,  TILE_COLLISION.GROUND,  241, 0, 6,			1000, ASSET.thurio_end_piece_right, string.Empty, 1500, 6	));
		
		addWorldTile(new WorldTile(TILE_TYPE.FLAT,  TILE_COLLISION.PLATFORM,  505, 0, 0,			100, ASSET.thurio_snow_ground_start,	string.Empty,	250 ,  	-210));
		addWorldTile(new WorldTile(TILE_TYPE.FLAT,  TILE_COLLISION.PLATFORM,  505, 0, 0,			100, ASSET.thurio_snow_ground_1,		string.Empty,	758,  	-206));
		addWorldTile(new WorldTile(TILE_TYPE.FLAT,  TILE_COLLISION.PLATFORM,  505, 0, 0,			100, ASSET.thurio_snow_ground_end,		string.Empty,	1266,  	-208));
		
		_pickups.Add(new SetpiecePickupData(		600 ,  0	,	PICKUP_TYPE.MISSION, missionAsset));
	}
	
	//Because this is big enough to demand its own dispose
	public override void dispose(){ base.dispose(); }
}
