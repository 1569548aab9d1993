/*
 * Keeps the mission asset given at construction in a public field and passes the spawn distance to
 * SetPiece.
 */
using UnityEngine;

public class MissionPickupSetpiece : SetPiece {
	public ASSET missionPickupAsset;
	
	public MissionPickupSetpiece(float spawnDistance = 0, ASSET missionAsset = ASSET.NONE) : base(spawnDistance){
		missionPickupAsset = missionAsset;
	}
	
	public override void dispose(){ base.dispose(); }
}
