/*
 * Builds an end-piece set piece from a left ramp tile at x 0 and a flat right tile at x 320. The
 * single glyph sits at (235, -80), above the ramp.
 */
using UnityEngine;

public class ThurioGlyph4 : PickupSetpiece {	
	public ThurioGlyph4(float spawnDistance = 0) : base(spawnDistance){
		addWorldTile(new WorldTile(TILE_TYPE.SLOPE_UP,  TILE_COLLISION.GROUND,  254, -105, -35, 1000, ASSET.thurio_end_piece_ramp_left, string.Empty, 0, -35 ));
		addWorldTile(new WorldTile(TILE_TYPE.FLAT,  TILE_COLLISION.GROUND,  241, 0, 6, 1000,  ASSET.thurio_end_piece_right, string.Empty, 320, 6  ));
			
		_pickups.Add(new SetpiecePickupData(		  235,	-80	,	PICKUP_TYPE.GLYPH));
	}
	
	//Because this is big enough to demand its own dispose
	public override void dispose(){ base.dispose(); }
}
