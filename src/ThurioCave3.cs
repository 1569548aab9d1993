/*
 * Builds a fixed tunnel run in its constructor, using helpers and height fields inherited from
 * ThurioCaveBase. Each tunnel art tile is paired with an invisible ceiling collision tile at the
 * same x. Obstacle fields, rows of normal pickups and one glyph are then placed by hand inside
 * those segments. The counter i advances once per 498-wide segment, so tile positions stay
 * contiguous.
 */
using UnityEngine;

public class ThurioCave3 : ThurioCaveBase {
	//EVERYTHING IS IMPORTED from ThurioCaveBase, but there is a ground obstacle too.
	
	public ThurioCave3(float spawnDistance = 0) : base(spawnDistance){
		// Starts at -1 so the first ++i gives segment 0 at x 0.
		float i = -1;

		TILE_COLLISION GS = TILE_COLLISION.GROUND;
		
		addWorldTile(new WorldTile(TILE_TYPE.FLAT, GS,  255, 0, 0,	1000,	ASSET.thurio_ground_flat_1, string.Empty, -272, 0, 2));
		
			float x, y;
			// tunnel 1 (intro)
			float xx = 498 * ++i, AA = -212;
			addWorldTile(new WorldTile(TILE_TYPE.FLAT,		GS,  498, 0,	    AA,		1000,	ASSET.thurio_tunnel_start,		string.Empty,	xx, AA	));
				xx = 498 * i;
				// Invisible ASSET.NONE tile giving ceiling collision at y ceiling (-545). Every
				// visual tunnel tile below gets one of these, and xx is recomputed from i without
				// incrementing it, so both tiles share an x.
				addWorldTile(new WorldTile(TILE_TYPE.FLAT,  GS,  498, 0,			0,		25,	ASSET.NONE, string.Empty, xx, ceiling, -1, 0, 0, 0, 1, 0, 0, 0, false));
					xx = 498 * ++i;
				addWorldTile(new WorldTile(TILE_TYPE.FLAT,		GS,  498, 0,    	-233,	1000,	ASSET.thurio_tunnel_ceiling_drop,	string.Empty,		xx,	-233	));
				xx = 498 * i;
				// Segment 1 (x 498): this slope takes the invisible ceiling from -545 by
				// iceCeiling (135) to -410, the ceiling+iceCeiling height that the straight
				// segments use.
				addWorldTile(new WorldTile(TILE_TYPE.SLOPE_DOWN,GS,  498, iceCeiling,		0,		25,	ASSET.NONE, string.Empty, xx, ceiling, -1, 0, 0, 0, 1, 0, 0, 0, false));
					xx = 498 * ++i;
				addWorldTile(new WorldTile(TILE_TYPE.FLAT,		GS,  498, 0,	-236,	1000,	ASSET.thurio_tunnel_ceiling_straight,	string.Empty, xx, -236 	));
				xx = 498 * i;
				addWorldTile(new WorldTile(TILE_TYPE.FLAT,		GS,  498, 0,		0,		25,	ASSET.NONE, string.Empty, xx, ceiling+iceCeiling, -1, 0, 0, 0, 1, 0, 0, 0, false));
					xx = 498 * ++i;
				addWorldTile(new WorldTile(TILE_TYPE.FLAT,		GS,  498, 0,			-236,	1000,	ASSET.thurio_tunnel_ceiling_straight,	string.Empty,	xx, -236	));
				xx = 498 * i;
				addWorldTile(new WorldTile(TILE_TYPE.FLAT,		GS,  498, 0,		0,		25,	ASSET.NONE, string.Empty, xx, ceiling+iceCeiling, -1, 0, 0, 0, 1, 0, 0, 0, false));
					xx = 498 * ++i;	
				addWorldTile(new WorldTile(TILE_TYPE.FLAT,		GS,  498, 0,			-236,	1000,	ASSET.thurio_tunnel_ceiling_straight,	string.Empty,	xx, -236	));
				xx = 498 * i;
				addWorldTile(new WorldTile(TILE_TYPE.FLAT,		GS,  498, 0,		0,		25,	ASSET.NONE, string.Empty, xx, ceiling+iceCeiling, -1, 0, 0, 0, 1, 0, 0, 0, false));
					xx = 498 * ++i;
				addWorldTile(new WorldTile(TILE_TYPE.FLAT,		GS,  498, 0,	  -233,		1000,	ASSET.thurio_tunnel_ceiling_dropout,	string.Empty,	xx,	-233	));
				xx = 498 * i;
				// Segment 5 (x 2490): the rise of -135 brings the invisible ceiling back from -410
				// to -545.
				addWorldTile(new WorldTile(TILE_TYPE.SLOPE_UP,	GS,  498, iceCeiling*-1,	0,	25,	ASSET.NONE, string.Empty, xx, ceiling+iceCeiling, -1, 0, 0, 0, 1, 0, 0, 0, false));
			// Field starts step by y from x, giving 500, 1000, 1500 and 2000, each 300 long, all
			// inside segments 1 to 5.
			x = 500;
			y = 500;

			// Three obstacles over 300 units sit 150 apart: 500, 650, 800.
			_spawnCeilingObstacleField(3,	x+(y*0),	x+(y*0)+300,	obstacleCeilingLow);
			_spawnGroundObstacleField(3,	x+(y*1),	x+(y*1)+300,	iceFloor);
			_spawnCeilingObstacleField(3,	x+(y*2),	x+(y*2)+300,	obstacleCeilingLow);
			_spawnGroundObstacleField(3,	x+(y*3),	x+(y*3)+300,	iceFloor);
			// Four pickups over the same range sit 100 apart, at -75 beside ceiling obstacles or
			// -250 beside ground obstacles, each jittered by up to 20.
			_spawnNormalPickups(4,			x+(y*0),	x+(y*0)+300,	obstacleCeilingLow+200);
			_spawnNormalPickups(4,			x+(y*1),	x+(y*1)+300,	iceFloor-150);
			_spawnNormalPickups(4,			x+(y*2),	x+(y*2)+300,	obstacleCeilingLow+200);
			_spawnNormalPickups(4,			x+(y*3),	x+(y*3)+300,	iceFloor-150);
			
			// The glyph at x 2750 lies in segment 5, after the last field.
			_pickups.Add(new SetpiecePickupData(2750, 		-320,	PICKUP_TYPE.GLYPH));


			// Second stretch: segment 6 (x 2988) drops the invisible ceiling, segment 7 (3486)
			// runs straight and segment 8 (3984) brings it back.
			xx = 498 * ++i;
			addWorldTile(new WorldTile(TILE_TYPE.FLAT,		GS,  498, 0,	    -233,		1000,	ASSET.thurio_tunnel_ceiling_drop,		string.Empty,		xx,	-233	));
			
			xx = 498 * i;
			addWorldTile(new WorldTile(TILE_TYPE.SLOPE_DOWN,GS,  498, iceCeiling,		0,		25,	ASSET.NONE, string.Empty, xx, ceiling, -1, 0, 0, 0, 1, 0, 0, 0, false));
			
				xx = 498 * ++i;
			addWorldTile(new WorldTile(TILE_TYPE.FLAT,		GS,  498, 0,	-236,	1000,	ASSET.thurio_tunnel_ceiling_straight,		string.Empty,		xx,	-236	));
				xx = 498 * i;
			addWorldTile(new WorldTile(TILE_TYPE.FLAT,		GS,  498, 0,		0,		25,	ASSET.NONE, string.Empty, xx, ceiling+iceCeiling, -1, 0, 0, 0, 1, 0, 0, 0, false));
				xx = 498 * ++i;
			addWorldTile(new WorldTile(TILE_TYPE.FLAT,		GS,  498, 0,	  -233,		1000,	ASSET.thurio_tunnel_ceiling_dropout,		string.Empty,		xx,	-233	));
			
				xx = 498 * i;				
			addWorldTile(new WorldTile(TILE_TYPE.SLOPE_UP,	GS,  498, iceCeiling*-1,		0,	25,	ASSET.NONE, string.Empty, xx, ceiling+iceCeiling, -1, 0, 0, 0, 1, 0, 0, 0, false));
			
			x = 3000;
			y = 500;
			
			_spawnCeilingObstacleField(3,	x+(y*0),	x+(y*0)+300,	obstacleCeilingLow);
			_spawnGroundObstacleField(3,	x+(y*1),	x+(y*1)+300,	iceFloor);
			_spawnNormalPickups(4,			x+(y*0),	x+(y*0)+300,	obstacleCeilingLow+200);
			_spawnNormalPickups(4,			x+(y*1),	x+(y*1)+300,	iceFloor-150);
			// The third pickup row (4000 to 4300) has no obstacle field.
			_spawnNormalPickups(4,			x+(y*2),	x+(y*2)+300,	obstacleCeilingLow+200);	
		
		
			// i becomes 9, so the 517-wide end art sits at 4482 + 19 = 4501. The invisible tile
			// below stays at 4482, with its ceiling offset by the same 19, to -526.
			xx = 498 * ++i + 19; AA = -208;
				addWorldTile(new WorldTile(TILE_TYPE.FLAT,		GS,  517, 0,	  AA,		1000,	ASSET.thurio_tunnel_end,	string.Empty,		xx,	AA	));
		
			xx = 498 * i;
				addWorldTile(new WorldTile(TILE_TYPE.FLAT,	GS,  517, 0,	  0,		25,	ASSET.NONE, string.Empty, xx, ceiling+19, -1, 0, 0, 0, 1, 0, 0, 0, false));
		
			// Ground after the tunnel uses a literal x of 4855 rather than one derived from i.
			addWorldTile(new WorldTile(TILE_TYPE.FLAT,		GS,  255, 0,	0,	1000,	ASSET.thurio_ground_flat_1,			string.Empty,		4855,		-6, 2	));
	}
	
	
	//Because this is big enough to demand its own dispose
	public override void dispose(){ base.dispose();}
}
