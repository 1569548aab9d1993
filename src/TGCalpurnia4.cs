using UnityEngine;
using WMException;

public class TGCalpurnia4 : TGCalpurniaBasic
{
	/// <summary>
	/// constructor
	/// </summary>
	public TGCalpurnia4():base()
	{
		_darknessMult = 0.015f;
		// Lights off in this cave level; darkness multiplier as in TGCalpurnia1.
		_spawnLights = false;
	}

	/// <summary>
	/// dispose
	/// </summary>
	override public void dispose()
	{
		base.dispose();
	}
}
