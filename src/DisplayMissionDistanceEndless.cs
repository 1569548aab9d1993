/*
 * Endless version of the distance bar: the marker loops across the track every 200 units of
 * mission distance, and a text label counts completed laps. The font is yellow on CALANDRA and
 * green otherwise.
 */
using UnityEngine;

public class DisplayMissionDistanceEndless : DisplayBase
{
	private const float DIST_METER_LAP = 200;

	private Element _arrow;
	private TextElement _text;
	private float _arrowDist;
	private float _arrowStartX;

	public DisplayMissionDistanceEndless(WMTweener pTween) : base(pTween, ASSET.NONE, "DisplayMission", 0, -ConstantsApp.STAGE_CENTER_Y +35, 0,0,0,0,0.75f,0,0,0) 
	{
		_root.layer = 8;
		
		FONT font = FONT.MilesFontGreen;
		if(RalnoTec.instance.getInt(CLOUD.INT_PLANET) == (int) PLANET.CALANDRA)
		{
			font = FONT.MilesFontYellow;
		}

		addElement(new Element(ASSET.mm_hud_distance));
		_arrow = addElement(new Element(ASSET.mm_hud_distance_marker));
		_text = addElement(new TextElement(string.Empty, font, TextAnchor.MiddleLeft, 0, 0, 0, 155, 0,0,0,0,0,0.35f));
		_arrowStartX = -120;
		_arrowDist = 225;
		
		_refresh();
	}

	protected override void _initData ()
	{
	}
	
	public override void dispose ()
	{
		_arrow = null;
		_text = null;
		
		base.dispose ();
	}
	
	protected override void _refresh ()
	{
		float currDist = RalnoTec.instance.getFloat(_updateValue());

		// Distance 450 gives 450 % 200 = 50, so the marker sits at -120 + 225 * 0.25 = -63.75 and
		// the label reads 2.
		_arrow.pos.x = _arrowStartX + _arrowDist * ((currDist % DIST_METER_LAP) / DIST_METER_LAP);
		_text.setText(string.Empty+(Mathf.Floor(currDist/DIST_METER_LAP)));
	}

	protected override CLOUD _updateValue ()
	{
		return CLOUD.FLOAT_MISSION_DISTANCE;
	}
}
