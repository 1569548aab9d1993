/*
 * Builds a small ramp set piece from an up-ramp tile and a down-ramp tile, both 255 wide, at x 0
 * and 255. The glyph at x 230 sits just before the join.
 */
using UnityEngine;

public class ThurioGlyph3 : PickupSetpiece {	
	public ThurioGlyph3(float spawnDistance = 0) : base(spawnDistance){
		addWorldTile(new WorldTile(TILE_TYPE.SLOPE_UP,  TILE_COLLISION.GROUND,  255, -170, -78, 1000, ASSET.thurio_ramp_up, string.Empty, 0, -77 ));
		addWorldTile(new WorldTile(TILE_TYPE.SLOPE_DOWN,  TILE_COLLISION.GROUND,  255, 170, 102, 1000, ASSET.thurio_ramp_down, string.Empty, 255, -68 ));
			 
		_pickups.Add(new SetpiecePickupData(		  230,	-180	,	PICKUP_TYPE.GLYPH));

	}
	
	//Because this is big enough to demand its own dispose
	public override void dispose(){ base.dispose(); }
}
