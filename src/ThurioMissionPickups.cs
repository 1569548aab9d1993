/*
 * Defines the Thurio set pieces that each carry exactly one mission pickup. Every constructor
 * passes its spawn distance and mission asset to PickupSetpiece, lays out ground tiles and
 * decorative elements at fixed offsets, and then adds a single SetpiecePickupData with that asset.
 * The two water variants also animate their water strip and icebergs in update, using one phase
 * value that wraps each cycle. Their specialUpdate tests the player against a water hitbox and
 * calls hitRiver. Their dispose methods drop these references before calling the base dispose.
 */
using UnityEngine;

public class ThurioMissionPickup3:PickupSetpiece
{
	/// <summary>
	/// Both parameters have defaults (distance 0, asset NONE), and missionAsset goes both to the
	/// base class and into the pickup below. Every class in this file follows the same pattern.
	/// </summary>
	public ThurioMissionPickup3(float spawnDistance = 0, ASSET missionAsset = ASSET.NONE):base(spawnDistance, missionAsset)
	{
		// Ice slope into game
		addWorldTile(new WorldTile(TILE_TYPE.FLAT,TILE_COLLISION.GROUND,510,0,1,1000,ASSET.thurio_snow_ice_blend_in,"",0,1));
		// Stone to ice
		addWorldTile(new WorldTile(TILE_TYPE.FLAT,TILE_COLLISION.GROUND,510,0,1,25,ASSET.thurio_snow_ground_end,"",318,1));
		// Ice to stone
		addWorldTile(new WorldTile(TILE_TYPE.FLAT,TILE_COLLISION.GROUND,510,0,1,25,ASSET.thurio_snow_ground_start,"",1430,1));
		// Ice slope out of game
		addWorldTile(new WorldTile(TILE_TYPE.FLAT,TILE_COLLISION.GROUND,510,0,1,1000,ASSET.thurio_snow_ice_blend_out,"",1816,1));

		// Elements
		addElement(new Element(ASSET.thurio_ice_tower,"",880,79,0));

		// The pickup's first value, 880, equals the ice tower element's first coordinate, so
		// shifting one without the other separates them.
		_pickups.Add(new SetpiecePickupData(880, 0, PICKUP_TYPE.MISSION, missionAsset));
	}

	public override void dispose ()
	{
		base.dispose ();
	}
}

public class ThurioMissionPickup4:PickupSetpiece
{
	public ThurioMissionPickup4(float spawnDistance = 0, ASSET missionAsset = ASSET.NONE):base(spawnDistance, missionAsset)
	{
		// Snow ramp
		addWorldTile(new WorldTile(TILE_TYPE.FLAT,TILE_COLLISION.GROUND,510,0,1,100,ASSET.thurio_snow_ice_blend_in,"",0,1));
		addWorldTile(new WorldTile(TILE_TYPE.FLAT,TILE_COLLISION.GROUND,510,0,1,100,ASSET.thurio_snow_ground_1,"",510,1));
		addWorldTile(new WorldTile(TILE_TYPE.FLAT,TILE_COLLISION.GROUND,510,0,1,100,ASSET.thurio_snow_ice_blend_out,"",980,1));

		// This piece adds no elements, only three ground tiles and the pickup.
		_pickups.Add(new SetpiecePickupData(300, -270, PICKUP_TYPE.MISSION, missionAsset));
	}

	public override void dispose ()
	{
		base.dispose ();
	}
}

public class ThurioMissionPickup5:PickupSetpiece
{
	public ThurioMissionPickup5(float spawnDistance = 0, ASSET missionAsset = ASSET.NONE):base(spawnDistance, missionAsset)
	{
		// Snow ramp
		addWorldTile(new WorldTile(TILE_TYPE.FLAT,TILE_COLLISION.GROUND,241,0,5,1000,ASSET.thurio_end_piece_left,"",0,5));
		// Unlike the flat tile before it, this tile is a downward slope.
		addWorldTile(new WorldTile(TILE_TYPE.SLOPE_DOWN,TILE_COLLISION.GROUND,241,35,0,1000,ASSET.thurio_end_piece_ramp_right,"",503,0));
		_pickups.Add(new SetpiecePickupData(50, -200, PICKUP_TYPE.MISSION, missionAsset));
	}

	public override void dispose ()
	{
		base.dispose ();
	}
}

public class ThurioMissionPickup6:PickupSetpiece
{
	public ThurioMissionPickup6(float spawnDistance = 0, ASSET missionAsset = ASSET.NONE):base(spawnDistance, missionAsset)
	{
		// ice walls
		addElement(new Element(ASSET.thurio_snow_wall_start,"",0,-280,1));
		// All four wall elements share the same second coordinate (-280) and last argument (1), so
		// they stay in one row.
		addElement(new Element(ASSET.thurio_snow_wall_1,"",406,-280,1));
		addElement(new Element(ASSET.thurio_snow_wall_2,"",905,-280,1));
		addElement(new Element(ASSET.thurio_snow_wall_end,"",1319,-280,1));

		// Blend in
		addWorldTile(new WorldTile(TILE_TYPE.FLAT,TILE_COLLISION.GROUND,510,0,5,1000,ASSET.thurio_snow_ice_blend_in,"",-100,5));
		// Main ground
		addWorldTile(new WorldTile(TILE_TYPE.FLAT,TILE_COLLISION.GROUND,510,0,10,1000,ASSET.thurio_snow_ground_1,"",411,10));
		addWorldTile(new WorldTile(TILE_TYPE.FLAT,TILE_COLLISION.GROUND,510,0,5,1000,ASSET.thurio_snow_ground_2,"",923,5));
		// Blend out
		addWorldTile(new WorldTile(TILE_TYPE.FLAT,TILE_COLLISION.GROUND,510,0,5,1000,ASSET.thurio_snow_ice_blend_out,"",1433,5));

		// Platform
		addWorldTile(new WorldTile(TILE_TYPE.FLAT,TILE_COLLISION.PLATFORM,510,0,-2,100,ASSET.thurio_snow_ground_start,"",661,-300,-2));
		addWorldTile(new WorldTile(TILE_TYPE.FLAT,TILE_COLLISION.PLATFORM,510,0,-2,100,ASSET.thurio_snow_ground_end,"",1169,-297,-2));

		_pickups.Add(new SetpiecePickupData(900, -450, PICKUP_TYPE.MISSION, missionAsset));
	}

	public override void dispose ()
	{
		base.dispose ();
	}
}

public class ThurioMissionPickup7:PickupSetpiece
{
	public ThurioMissionPickup7(float spawnDistance = 0, ASSET missionAsset = ASSET.NONE):base(spawnDistance, missionAsset)
	{
		// Left end
		addWorldTile(new WorldTile(TILE_TYPE.FLAT,TILE_COLLISION.GROUND,241,0,5,1000,ASSET.thurio_end_piece_left,"",0,5));

		// Slope up and cliff
		addWorldTile(new WorldTile(TILE_TYPE.GAP_PLATFORM_SLOPE_UP,TILE_COLLISION.PLATFORM,340,-100,100,50,ASSET.thurio_ice_floater_2,"",410,-100));

		// Floaters
		addWorldTile(new WorldTile(TILE_TYPE.GAP_PLATFORM,TILE_COLLISION.PLATFORM,440,0,50,50,ASSET.thurio_ice_floater,"",850,50));
		addWorldTile(new WorldTile(TILE_TYPE.GAP_PLATFORM,TILE_COLLISION.PLATFORM,440,0,100,50,ASSET.thurio_ice_floater,"",1090,-290));

		// Right end
		addWorldTile(new WorldTile(TILE_TYPE.FLAT,TILE_COLLISION.GROUND,241,0,5,1000,ASSET.thurio_end_piece_right,"",1600,5));


		// The pickup's 850 matches the first floater's position argument, so the two should move
		// together.
		_pickups.Add(new SetpiecePickupData(850, -150, PICKUP_TYPE.MISSION, missionAsset));
	}

	public override void dispose ()
	{
		base.dispose ();
	}
}

public class ThurioMissionPickup8:PickupSetpiece
{
	public ThurioMissionPickup8(float spawnDistance = 0, ASSET missionAsset = ASSET.NONE):base(spawnDistance, missionAsset)
	{
		// cliffs
		addElement(new Element(ASSET.thurio_cliff_1,"",14,-205,1));
		addElement(new Element(ASSET.thurio_cliff_2,"",232,-220,1));

		// Flat ground
		addWorldTile(new WorldTile(TILE_TYPE.FLAT,TILE_COLLISION.GROUND,255,0,0,1000,ASSET.thurio_ground_flat_2,"",0,0));
		// The second ground tile is a SLOPE_DOWN type, while the first is FLAT.
		addWorldTile(new WorldTile(TILE_TYPE.SLOPE_DOWN,TILE_COLLISION.GROUND,255,0,0,1000,ASSET.thurio_ground_flat_3,"",255,0));


		_pickups.Add(new SetpiecePickupData(135, -170, PICKUP_TYPE.MISSION, missionAsset));
	}

	public override void dispose ()
	{
		base.dispose ();
	}
}

public class ThurioMissionPickup9:PickupSetpiece
{
	public ThurioMissionPickup9(float spawnDistance = 0, ASSET missionAsset = ASSET.NONE):base(spawnDistance, missionAsset)
	{
		// Element
		addElement(new Element(ASSET.thurio_ice_pole,"",525,-210,1,0,0,0,1,2,2));

		// Snow ramp
		addWorldTile(new WorldTile(TILE_TYPE.FLAT,TILE_COLLISION.GROUND,512,0,0,1000,ASSET.thurio_snow_ice_blend_in,"",0,0));
		addWorldTile(new WorldTile(TILE_TYPE.FLAT,TILE_COLLISION.GROUND,512,0,5,1000,ASSET.thurio_snow_ground_1,"",510,5));
		addWorldTile(new WorldTile(TILE_TYPE.FLAT,TILE_COLLISION.GROUND,512,0,0,1000,ASSET.thurio_snow_ice_blend_out,"",1020,0));

		// The pickup's first value, 525, equals the ice pole element's first coordinate.
		_pickups.Add(new SetpiecePickupData(525, -250, PICKUP_TYPE.MISSION, missionAsset));
	}

	public override void dispose ()
	{
		base.dispose ();
	}
}

public class ThurioMissionPickupCave:PickupSetpiece
{
	public ThurioMissionPickupCave(float spawnDistance = 0, ASSET missionAsset = ASSET.NONE):base(spawnDistance, missionAsset)
	{
		// Cave entrance
		addElement(new Element(ASSET.tunnel_start,"",0,-280,-1));
		addElement(new Element(ASSET.tunnel_section_1,"",510,-303,-1));
		addElement(new Element(ASSET.tunnel_end,"",1030,-275,-1));

		// Floor
		addWorldTile(new WorldTile(TILE_TYPE.FLAT,TILE_COLLISION.GROUND,255,0,0,1000,ASSET.thurio_ground_flat_1,"",0,0));
		// Five identical floor tiles whose position arguments step by 255: 0, 255, 510, 765, 1020.
		addWorldTile(new WorldTile(TILE_TYPE.FLAT,TILE_COLLISION.GROUND,255,0,0,1000,ASSET.thurio_ground_flat_1,"",255,0));
		addWorldTile(new WorldTile(TILE_TYPE.FLAT,TILE_COLLISION.GROUND,255,0,0,1000,ASSET.thurio_ground_flat_1,"",510,0));
		addWorldTile(new WorldTile(TILE_TYPE.FLAT,TILE_COLLISION.GROUND,255,0,0,1000,ASSET.thurio_ground_flat_1,"",765,0));
		addWorldTile(new WorldTile(TILE_TYPE.FLAT,TILE_COLLISION.GROUND,255,0,0,1000,ASSET.thurio_ground_flat_1,"",1020,0));

		_pickups.Add(new SetpiecePickupData(512, -300, PICKUP_TYPE.MISSION, missionAsset));

	}

	public override void dispose ()
	{
		base.dispose ();
	}
}

public class ThurioMissionPickupWater1:PickupSetpiece
{
	/// <summary>
	/// Kept as a field so update can bob the tile after it has been added.
	/// </summary>
	protected WorldTile _iceBerg;
	protected Element _water;
	/// <summary>
	/// Separate from the tiles and elements, and tested only in specialUpdate.
	/// </summary>
	protected WMRect _waterHitbox;
	/// <summary>
	/// Animation phase in radians, shared by the water and the iceberg so they move in step.
	/// </summary>
	protected float waterSin;

	public ThurioMissionPickupWater1(float spawnDistance = 0, ASSET missionAsset = ASSET.NONE):base(spawnDistance, missionAsset)
	{
		// The water is an empty container element. update moves and rotates only this container,
		// so the strips added under it are driven through it.
		_water = addElement(new Element(ASSET.NONE,"",0,-140,2));
		// The width argument, 980, equals the x of the end strip added below. update repositions
		// this rect every frame.
		_waterHitbox = new WMRect(0,-140,980,50);
		_water.addElement(new Element(ASSET.thurio_river_water_start_back,"",0,0,0));
		_water.addElement(new Element(ASSET.thurio_river_water_back,"",510,0,0));
		_water.addElement(new Element(ASSET.thurio_river_water_end_back,"",980,0,0));

		// River bed
		addWorldTile(new WorldTile(TILE_TYPE.FLAT,TILE_COLLISION.GROUND,510,0,-14,1000,ASSET.thurio_river_water_start,"",0,-14));
		addWorldTile(new WorldTile(TILE_TYPE.FLAT,TILE_COLLISION.GROUND,510,0,51,1000,ASSET.thurio_river_water_section_1,"",510,51));
		addWorldTile(new WorldTile(TILE_TYPE.FLAT,TILE_COLLISION.GROUND,510,0,-3,1000,ASSET.thurio_river_water_end,"",1020,-3));

		_iceBerg = new WorldTile(TILE_TYPE.PLATEAU_LARGE,TILE_COLLISION.PLATFORM,390,0,-225,0,ASSET.thurio_plateau_tall,"",510,-225,1);
		addWorldTile(_iceBerg);

		_pickups.Add(new SetpiecePickupData(512, -515, PICKUP_TYPE.MISSION, missionAsset));

		waterSin = 0;
	}

	override public void update(float dt){
		// update our water
		base.update(dt);
		// The phase advances 3 radians per second. At dt 0.016 that is 0.048 per frame, so a full
		// cycle takes 2π / 3, about 2.1 seconds.
		waterSin += dt * 3;
		// Subtracting 2π leaves sine and cosine unchanged but keeps the value small instead of
		// growing for as long as the piece lives.
		if(waterSin > 2*Mathf.PI)
		{
			waterSin -= 2*Mathf.PI;
		}
		// The water container moves between y -135 and -125, and its rotation moves between -0.1
		// and 0.1 a quarter cycle ahead of the height.
		_water.pos.y = -130 + Mathf.Sin(waterSin) * 5;
		_water.renderable.rotationZ = Mathf.Cos(waterSin) * .1f;

		// Update tilehit
		_waterHitbox.toXY(pos.x, pos.y - 119);

		// Update iceberg
		_iceBerg.pos.y = -225 + Mathf.Sin(waterSin)*7;
	}

	/// <summary>
	/// Relies on the hitbox position last set by update.
	/// </summary>
	override public void specialUpdate(Player pPlayer){
		base.specialUpdate (pPlayer);

		if (_waterHitbox.contains(pPlayer.pos.x, pPlayer.pos.y)) {
			// Logs on every call while the player is inside, even when no hit follows.
			Debug.Log ("Hitting");
			// A hit needs the player to be both not invurnable and on the ground. A player in the
			// air above the water is ignored.
			if (!pPlayer.invurnable && pPlayer.onGround)
			{
				pPlayer.hitRiver();
			}
		}
	}

	public override void dispose ()
	{
		// Clears the animated references before the base dispose runs.
		_iceBerg = null;
		_water = null;
		base.dispose ();
	}
}

public class ThurioMissionPickupWater2:PickupSetpiece
{
	protected WorldTile _iceBerg1;
	protected WorldTile _iceBerg2;
	protected Element _water;
	protected WMRect _waterHitbox;
	protected float waterSin;

	public ThurioMissionPickupWater2(float spawnDistance = 0, ASSET missionAsset = ASSET.NONE):base(spawnDistance, missionAsset)
	{
		_water = addElement(new Element(ASSET.NONE,"",0,-140,2));
		// Wider than Water1's hitbox, and equal to the x of the last strip (1481), to cover the
		// extra water section.
		_waterHitbox = new WMRect(0,-140,1481,50);
		_water.addElement(new Element(ASSET.thurio_river_water_start_back,"",0,0,0));
		_water.addElement(new Element(ASSET.thurio_river_water_back,"",510,0,0));
		_water.addElement(new Element(ASSET.thurio_river_water_back,"",1006,0,0));
		_water.addElement(new Element(ASSET.thurio_river_water_end_back,"",1481,0,0));

		// River bed
		addWorldTile(new WorldTile(TILE_TYPE.FLAT,TILE_COLLISION.GROUND,510,0,-14,1000,ASSET.thurio_river_water_start,"",0,-14));
		addWorldTile(new WorldTile(TILE_TYPE.FLAT,TILE_COLLISION.GROUND,510,0,51,1000,ASSET.thurio_river_water_section_2,"",510,51));
		addWorldTile(new WorldTile(TILE_TYPE.FLAT,TILE_COLLISION.GROUND,510,0,59,1000,ASSET.thurio_river_water_section_3,"",1020,59));
		addWorldTile(new WorldTile(TILE_TYPE.FLAT,TILE_COLLISION.GROUND,510,0,-3,1000,ASSET.thurio_river_water_end,"",1530,-3));

		// icebergs
		_iceBerg1 = new WorldTile(TILE_TYPE.FLAT,TILE_COLLISION.PLATFORM,390,0,0,100,ASSET.thurio_ice_berg,"",450,-120,1);
		addWorldTile(_iceBerg1);
		_iceBerg2 = new WorldTile(TILE_TYPE.FLAT,TILE_COLLISION.PLATFORM,390,0,0,100,ASSET.thurio_ice_berg,"",1100,-120,1);
		addWorldTile(_iceBerg2);

		_pickups.Add(new SetpiecePickupData(1000, -300, PICKUP_TYPE.MISSION, missionAsset));

		waterSin = 0;
	}

	override public void update(float dt){
		// update our water
		base.update(dt);
		waterSin += dt * 3;
		if(waterSin > 2*Mathf.PI)
		{
			waterSin -= 2*Mathf.PI;
		}
		// The water rests 5 units lower than in Water1, moving between -130 and -120.
		_water.pos.y = -125 + Mathf.Sin(waterSin) * 5;
		_water.renderable.rotationZ = Mathf.Cos(waterSin) * .1f;

		// Update tilehit
		_waterHitbox.toXY(pos.x, pos.y - 119);

		// Update icebergs
		_iceBerg1.pos.y = -120 + Mathf.Sin(waterSin)*7;
		_iceBerg2.pos.y = -120 + Mathf.Cos(waterSin)*7;
	}

	override public void specialUpdate(Player pPlayer){
		base.specialUpdate (pPlayer);

		if (_waterHitbox.contains(pPlayer.pos.x, pPlayer.pos.y)) {
			Debug.Log ("Hitting");
			if (!pPlayer.invurnable && pPlayer.onGround)
			{
				pPlayer.hitRiver();
			}
		}
	}

	public override void dispose ()
	{
		// Both icebergs and the water are released before the base dispose.
		_iceBerg1 = null;
		_iceBerg2 = null;
		_water = null;
		base.dispose ();
	}
}
