/*
 * Builds a river glyph set piece that runs its own water. An empty _water parent holds the back
 * layers, four flat tiles form the riverbed, two iceberg platforms float on it, and a WMRect
 * covers the river surface. update advances the single phase waterSin, which drives the water, the
 * icebergs and the hitbox. specialUpdate tests the player against that hitbox.
 */
using UnityEngine;

public class ThurioGlyphWater2 : PickupSetpiece {	
	protected WorldTile _iceBerg1;
	protected WorldTile _iceBerg2;
	protected Element _water;
	protected WMRect _waterHitbox;

	protected float waterSin;

	public ThurioGlyphWater2(float spawnDistance = 0) : base(spawnDistance){
		//WATERR!
		_water = addElement(new Element(ASSET.NONE, string.Empty, 0, -140, 2));
			
			// 1481 wide, matching the x of the last back water layer.
			_waterHitbox = new WMRect(0,-140,1481,50);

			_water.addElement(new Element(ASSET.thurio_river_water_start_back,	string.Empty,	0,		0,		0));
			_water.addElement(new Element(ASSET.thurio_river_water_back,		string.Empty,	510,	0,		0));
			_water.addElement(new Element(ASSET.thurio_river_water_back,		string.Empty,	1006,	0,		0));
			_water.addElement(new Element(ASSET.thurio_river_water_end_back,	string.Empty,	1481,	0,		0));
			
			addWorldTile(new WorldTile(TILE_TYPE.FLAT,  TILE_COLLISION.GROUND,  510, 0, -14, 1000, ASSET.thurio_river_water_start, string.Empty, 0, -14 ));
			addWorldTile(new WorldTile(TILE_TYPE.FLAT,  TILE_COLLISION.GROUND,  510, 0, 51, 1000,  ASSET.thurio_river_water_section_2 , string.Empty, 510, 51));
			addWorldTile(new WorldTile(TILE_TYPE.FLAT,  TILE_COLLISION.GROUND,  510, 0, 59, 1000,  ASSET.thurio_river_water_section_3 , string.Empty, 1020, 59));
			addWorldTile(new WorldTile(TILE_TYPE.FLAT,  TILE_COLLISION.GROUND,  510, 0, -3, 1000,  ASSET.thurio_river_water_end , string.Empty, 1530, -3));

			addWorldTile(_iceBerg1 = new WorldTile(TILE_TYPE.FLAT,  TILE_COLLISION.PLATFORM,  390,  0, 0, 100, ASSET.thurio_ice_berg, string.Empty, 450, -120, 1 ));
			addWorldTile(_iceBerg2 = new WorldTile(TILE_TYPE.FLAT,  TILE_COLLISION.PLATFORM,  390,  0, 0, 100, ASSET.thurio_ice_berg, string.Empty, 1100, -120, 1 ));
	
		//Glyph!
		_pickups.Add(new SetpiecePickupData(	1000,		-300,	PICKUP_TYPE.GLYPH));
		
		waterSin = 0;
	}
	
	public override void update(float dt){
		base.update(dt);
		
		// Advances 3 radians per second and wraps below 2π, so one cycle takes about 2.1 seconds.
		waterSin +=dt*3;
		if(waterSin > Mathf.PI*2)waterSin -= Mathf.PI*2;
		
		// Water y swings between -130 and -120, and its tilt reaches at most 0.1.
		_water.pos.y = -125+Mathf.Sin(waterSin)*5;
		_water.renderable.rotationZ = Mathf.Cos(waterSin)*0.1f;
		
		// Recomputed from pos every frame so the hitbox follows the set piece, offset -119 in y.
		_waterHitbox.toXY(pos.x, pos.y -119);
		
		_iceBerg1.pos.y = -120+Mathf.Sin(waterSin)*7;
		// Cosine keeps the second iceberg a quarter cycle out of step with the first; both stay
		// within -127 to -113.
		_iceBerg2.pos.y = -120+Mathf.Cos(waterSin)*7;
	}
	
	public override void specialUpdate(Player pPlayer){
		base.specialUpdate(pPlayer);
		if(_waterHitbox.contains(pPlayer.pos.x, pPlayer.pos.y)){
			Debug.Log("Hitting");
			if(!pPlayer.invurnable && pPlayer.onGround)pPlayer.hitRiver();
		}
	}
	
	//Because this is big enough to demand its own dispose
	public override void dispose(){_iceBerg1 = null; _iceBerg2 = null; _water = null; base.dispose(); }
}
