/*
 * Builds a cave glyph set piece. Three tunnel elements make up the cave art, and five flat
 * 255-wide ground tiles at x 0 to 1020 make up the floor. A glyph sits at (512, -300) under the
 * middle tunnel section.
 */
using UnityEngine;

public class ThurioGlyphCave1 : PickupSetpiece {	
	public ThurioGlyphCave1(float spawnDistance = 0) : base(spawnDistance){
		
		//The cave
		addElement(new Element(ASSET.tunnel_start, string.Empty, 0,	-480 + 200, 	-1));
		// The shared base y is -480 + 200 = -280. The section is shifted by -23 to -303 and the
		// end by +5 to -275.
		addElement(new Element(ASSET.tunnel_section_1, string.Empty, 510,	-480 + 200 -23, 	-1));
		addElement(new Element(ASSET.tunnel_end, string.Empty, 1030,	-480 + 200 + 5, 	-1));
		
		//FLAT base
		addWorldTile(new WorldTile(TILE_TYPE.FLAT,  TILE_COLLISION.GROUND,  255, 0, 0, 1000,  ASSET.thurio_ground_flat_1, string.Empty, 0, 0 ));
		addWorldTile(new WorldTile(TILE_TYPE.FLAT,  TILE_COLLISION.GROUND,  255, 0, 0, 1000,  ASSET.thurio_ground_flat_1, string.Empty, 255, 0 ));
		addWorldTile(new WorldTile(TILE_TYPE.FLAT,  TILE_COLLISION.GROUND,  255, 0, 0, 1000,  ASSET.thurio_ground_flat_1, string.Empty, 510, 0 ));
		addWorldTile(new WorldTile(TILE_TYPE.FLAT,  TILE_COLLISION.GROUND,  255, 0, 0, 1000,  ASSET.thurio_ground_flat_1, string.Empty, 765, 0 ));
		addWorldTile(new WorldTile(TILE_TYPE.FLAT,  TILE_COLLISION.GROUND,  255, 0, 0, 1000,  ASSET.thurio_ground_flat_1, string.Empty, 1020, 0 ));
		
		_pickups.Add(new SetpiecePickupData(		512,  	-300,	PICKUP_TYPE.GLYPH));

	}
	
	//Because this is big enough to demand its own dispose
	public override void dispose(){ base.dispose(); }
}
