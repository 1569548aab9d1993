/*
 * Builds a river glyph set piece on the water support inherited from PickupWaterSetpiece. Back
 * water layers are added to the inherited _water element, three RIVER tiles form the riverbed, and
 * a floating iceberg platform lies beneath the glyph at (512, -300).
 */
using UnityEngine;

public class ThurioGlyphWater1 : PickupWaterSetpiece {	
	protected WorldTile _iceBerg;


	public ThurioGlyphWater1(float spawnDistance = 0) : base(spawnDistance){
		_initWater(980);
		//WATER
			_water.addElement(new Element(ASSET.thurio_river_water_start_back,	string.Empty,	0,		0,		0));
			_water.addElement(new Element(ASSET.thurio_river_water_back,		string.Empty,	510,	0,		0));
			_water.addElement(new Element(ASSET.thurio_river_water_end_back,	string.Empty,	980,	0,		0));
			
			addWorldTile(new WorldTile(TILE_TYPE.RIVER,	TILE_COLLISION.GROUND,		510, 		0, -14, 	1000,	ASSET.thurio_river_water_start, string.Empty, 0, -14		));
			addWorldTile(new WorldTile(TILE_TYPE.RIVER,	TILE_COLLISION.GROUND,		510, 		0, 51, 		1000,	ASSET.thurio_river_water_section_1, string.Empty, 510, 51	));			
			addWorldTile(new WorldTile(TILE_TYPE.RIVER,	TILE_COLLISION.GROUND,		510, 		0, -3, 		1000,	ASSET.thurio_river_water_end, string.Empty, 1020, -3		));
			
			// Kept in _iceBerg so update can move it each frame.
			addWorldTile(_iceBerg = new WorldTile(TILE_TYPE.FLAT,	TILE_COLLISION.PLATFORM,	390, 	0, 0, 		100,	ASSET.thurio_ice_berg, string.Empty, 510, -120, 1));
			
		//Glyph!
		_pickups.Add(new SetpiecePickupData(	512 ,		-300,	PICKUP_TYPE.GLYPH));
	}
	
	/// <summary>
	/// The base update runs first. The iceberg then bobs between y -127 and -113 around its start
	/// of -120, driven by the inherited _waterSin phase.
	/// </summary>
	public override void update(float dt){
		base.update(dt);
		///iceberg iceberg iceberg
		_iceBerg.pos.y = -120+Mathf.Sin(_waterSin)*7;
	}
	
	//Because this is big enough to demand its own dispose
	public override void dispose(){ _iceBerg = null; base.dispose(); }
}
