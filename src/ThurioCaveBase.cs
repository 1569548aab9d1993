using UnityEngine;

/// <summary>
/// Shared cave layout values and helpers that lay out obstacles and pickups in evenly spaced rows.
/// </summary>
public class ThurioCaveBase : SetPiece {
	//Ground base: -233
	
	
	protected const float _S_OFF = -233;
	protected const TILE_TYPE _FLAT = TILE_TYPE.FLAT;
	protected const TILE_TYPE _UP = TILE_TYPE.SLOPE_UP;
	protected const TILE_TYPE _DOWN = TILE_TYPE.SLOPE_DOWN;
	protected const TILE_COLLISION _G = TILE_COLLISION.GROUND;
	
	/// <summary>
	/// y grows downward here: ceiling -545 is above iceFloor -100, and iceCeiling is how far the
	/// lowered ceiling drops.
	/// </summary>
	protected float ceiling = -545;
	protected float iceCeiling = 135;
	protected float iceFloor = -100;
	protected float obstacleCeiling = -400;		//-400
	protected float obstacleCeilingLow = -275;
	protected float slopeLeadIn = 300;

	
	public ThurioCaveBase(float spawnDistance = 0) : base(spawnDistance){}
	
	
	//This is just a gate so all sets need their own dispose on end because of the size of tiles.
	public override void dispose(){ base.dispose(); }
	
	//Helpers!!
	protected void _spawnAirObstacleField(int num, float fromX, float toX, float y, float yDeviation){
		//here we add multiple AIR obstacles in a line, with some random offset to pos.y, aka height
		float spaceBetween = (toX - fromX) / (num - 1);
		// Spacing is (toX - fromX) / (num - 1); num 3 over 500 to 800 gives 500, 650, 800. num 1
		// divides by zero and gives a NaN or infinite spacing.
		for(int i = 0; i < num; ++i){
			_obstacles.Add(new SetpieceObstacleData(
				fromX + (i * spaceBetween), //x
				y + RalnoTec.instance.random.getRandomFloat(-yDeviation, yDeviation), //y
				OBSTACLE_TYPE.AIR
			));
		}
	}
	
	/// <summary>
	/// Places num GROUND obstacles at fixed y, both ends included; spacing is the same as the air
	/// field.
	/// </summary>
	protected void _spawnGroundObstacleField(int num, float fromX, float toX, float y){
		//here we add multiple GROUND obstacles in a line
		float spaceBetween = (toX - fromX) / (num - 1);
		for(int i = 0; i < num; ++i){
			_obstacles.Add(new SetpieceObstacleData(
				fromX + (i * spaceBetween), //x
				y, //y
				OBSTACLE_TYPE.GROUND
			));
		}
	}
	
	/// <summary>
	/// Places num CEILING obstacles at fixed y, both ends included, using the same spacing rule.
	/// </summary>
	protected void _spawnCeilingObstacleField(int num, float fromX, float toX, float y){
		//here we add multiple CEILING obstacles in a line
		float spaceBetween = (toX - fromX) / (num - 1);
		for(int i = 0; i < num; ++i){
			_obstacles.Add(new SetpieceObstacleData(
				fromX + (i * spaceBetween), //x
				y, //y
				OBSTACLE_TYPE.CEILING
			));
		}
	}
	
	/// <summary>
	/// Each pickup gets its own random y jitter of up to 20 either way; num 4 over 300 gives
	/// spacing 100.
	/// </summary>
	protected void _spawnNormalPickups(int num, float fromX, float toX, float y){
		//here we add multiple NORMAL pickups in a line
		float spaceBetween = (toX - fromX) / (num - 1);
		for(int i = 0; i < num; ++i){
			_pickups.Add(new SetpiecePickupData(
				fromX + spaceBetween*i, //x
				y + RalnoTec.instance.random.getRandomFloat(-20,20), //y
				PICKUP_TYPE.NORMAL
			));
		}
	}
}
