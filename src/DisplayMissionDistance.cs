/*
 * Distance bar whose marker moves along the track in proportion to the mission distance stored in
 * the cloud, refreshed on update-display events.
 */
using UnityEngine;

public class DisplayMissionDistance : DisplayBase
{
	private Element _arrow;
	private float _maxDist;
	private float _arrowDist;
	private float _arrowStartX;

	public DisplayMissionDistance(WMTweener pTween, float maxDist) : base(pTween, ASSET.NONE, "DisplayMission", 0, -ConstantsApp.STAGE_CENTER_Y +35, 0,0,0,0,0.75f,0,0,0) 
	{
		_root.layer = 8;
		_maxDist = maxDist;
		
		addElement(new Element(ASSET.mm_hud_distance));
		_arrow = addElement(new Element(ASSET.mm_hud_distance_marker));
		_arrowStartX = -120;
		_arrowDist = 245;

		_refresh();
	}

	protected override void _initData ()
	{
	}

	public override void dispose ()
	{
		_arrow = null;

		base.dispose ();
	}

	protected override void _refresh ()
	{
		float currDist = RalnoTec.instance.getFloat(_updateValue());
		// Marker x runs from -120 to 125. With maxDist 1000 and distance 500, it sits at -120 +
		// 245 * 0.5 = 2.5, and distances past maxDist stay at 125.
		_arrow.pos.x = _arrowStartX + _arrowDist * Mathf.Min (currDist / _maxDist, 1);
	}

	protected override CLOUD _updateValue ()
	{
		return CLOUD.FLOAT_MISSION_DISTANCE;
	}
}
