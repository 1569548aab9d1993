using UnityEngine;

public class ThurioGlyph1 : PickupSetpiece {	
	public ThurioGlyph1(float spawnDistance = 0) : base(spawnDistance){
		//FLAT base
		addWorldTile(new WorldTile(TILE_TYPE.FLAT,  TILE_COLLISION.GROUND,  510, 0, 1, 1000,  ASSET.thurio_snow_ice_blend_in, string.Empty, 0, 1 ));
		// Blend-in and blend-out tiles are each 510 wide, so the second one starts at x = 510.
		addWorldTile(new WorldTile(TILE_TYPE.FLAT,  TILE_COLLISION.GROUND,  510, 0, 1, 1000,  ASSET.thurio_snow_ice_blend_out , string.Empty, 510, 1 ));
		
		_pickups.Add(new SetpiecePickupData(		  300,	-153	,	PICKUP_TYPE.GLYPH));
	}
	
	//Because this is big enough to demand its own dispose
	public override void dispose(){ base.dispose(); }
}
