using UnityEngine;

public class ThurioGlyph2 : PickupSetpiece {	
	public ThurioGlyph2(float spawnDistance = 0) : base(spawnDistance){
		//this one will be generated with several farme of tiles together
		addWorldTile(new WorldTile(TILE_TYPE.FLAT,  TILE_COLLISION.GROUND,  255, 0, 0, 1000, ASSET.thurio_ground_flat_1, string.Empty, 0, 0 ));
		addWorldTile(new WorldTile(TILE_TYPE.FLAT,  TILE_COLLISION.GROUND,  255, 0, 0, 1000, ASSET.thurio_ground_flat_1, string.Empty, 255, 0 ));
		addWorldTile(new WorldTile(TILE_TYPE.FLAT,  TILE_COLLISION.GROUND,  255, 0, 0, 1000, ASSET.thurio_ground_flat_1, string.Empty, 510, 0 ));
		
		// The glyph shares the pillar's x of 460 and sits 250 above it, so it is reached from the
		// pillar top.
		addElement(new Element(ASSET.thurio_ice_pillar_1, string.Empty, 460, -200, 	5));
	
		_pickups.Add(new SetpiecePickupData(		460 ,  	-450	,	PICKUP_TYPE.GLYPH));

	}
	
	//Because this is big enough to demand its own dispose
	public override void dispose(){ base.dispose(); }
}
