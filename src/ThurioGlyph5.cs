/*
 * Builds a glyph set piece on two flat 255-wide ground tiles at x 0 and 255, with a cliff element
 * behind them. A PLATFORM tile at (110, -100) lies over the ground, and the glyph at (210, -370)
 * lies over that platform.
 */
using UnityEngine;

public class ThurioGlyph5 : PickupSetpiece {	
	public ThurioGlyph5(float spawnDistance = 0) : base(spawnDistance){
		//Environment
		addElement(new Element(ASSET.thurio_cliff_2, string.Empty, 205, -320, 	2, 0, 0, 0, 1, -1));
	
		addWorldTile(new WorldTile(TILE_TYPE.FLAT,  TILE_COLLISION.PLATFORM,  400, -150, -100, 1000, ASSET.thurio_plateau_short, string.Empty, 110, -100, 1 ));
		addWorldTile(new WorldTile(TILE_TYPE.FLAT,  TILE_COLLISION.GROUND,  255, 0, 0, 1000,  ASSET.thurio_ground_flat_1, string.Empty, 0, 0 ));
		addWorldTile(new WorldTile(TILE_TYPE.FLAT,  TILE_COLLISION.GROUND,  255, 0, 0, 1000,  ASSET.thurio_ground_flat_2, string.Empty, 255, 0 ));
		
		_pickups.Add(new SetpiecePickupData(		  210 ,	-370	,	PICKUP_TYPE.GLYPH));
	}
	
	//Because this is big enough to demand its own dispose
	public override void dispose(){ base.dispose(); }
}
