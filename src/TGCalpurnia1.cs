/*
 * Calpurnia variant that sets a darkness multiplier of 0.015 and, once 65% of the mission distance
 * is covered, inserts a special tile into the second parallax layer a single time.
 */
using UnityEngine;
using WMException;

public class TGCalpurnia1 : TGCalpurniaBasic
{
	protected bool		_specialBGSpawned;
	
	/// <summary>
	/// constructor
	/// </summary>
	public TGCalpurnia1():base()
	{
		_specialBGSpawned = false;
		_darknessMult = 0.015f;
	}

	/// <summary>
	/// dispose
	/// </summary>
	override public void dispose()
	{
		base.dispose();
	}
	
	/// <summary>
	/// OVERRIDE update
	/// </summary>
	override public void update(float dt, WMPoint worldSpeed, float distance, Player player, Boomerang boomerang, float difficulty)
	{
		base.update(dt, worldSpeed, distance, player, boomerang, difficulty);

		// Distance is turned into meters and divided by mission length, e.g. 6500 of 10000 gives
		// 0.65.
		if (distance / _unitsToMeters / _mission.distance >= 0.65 && !_specialBGSpawned)
		{
			_specialBGSpawned = true;
			_paralax2.insertSpecialTile(-28.0f);
		}
	}
}
