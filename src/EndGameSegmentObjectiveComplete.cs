/*
 * Shows how much of the mission objective was met, either as a row of collectible pips or as a
 * marker on a distance bar, chosen from the cloud mission type. The constructor builds hidden pip
 * icons, or the bar and its marker, into _icons. start then reveals the earned pips one after
 * another or slides the marker along the bar. The final tween leads through _onTweenComplete to a
 * half-second pause and then _onComplete.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EndGameSegmentObjectiveComplete : EndGameSegment
{
	private enum DISPLAY_TYPE
	{
		COLLECTIBLE,
		DISTANCE
	}
	
	private List<Element> _icons;
	private DISPLAY_TYPE _type;
	private float _arrowDist;
	
	public EndGameSegmentObjectiveComplete(int pState, WMTweener pTween, EndGameSegment.EndGameSegmentComplete pComplete) : base("ObjectiveComplete", pState, pTween, pComplete)
	{
		_root.layer = 8;
		_icons = new List<Element>();
		
		// This default holds when the mission type matches none of the cases below; ENDLESS shares
		// the distance bar.
		_type = DISPLAY_TYPE.COLLECTIBLE;
		
		MISSION_TYPE type = (MISSION_TYPE)RalnoTec.instance.getInt(CLOUD.INT_MISSION_TYPE);
		
		switch(type)
		{
		case MISSION_TYPE.COLLECT_ITEMS:
			_type = DISPLAY_TYPE.COLLECTIBLE;
			break;
			
		case MISSION_TYPE.DISTANCE:
			_type = DISPLAY_TYPE.DISTANCE;
			break;
		  
		case MISSION_TYPE.ENDLESS:
			_type = DISPLAY_TYPE.DISTANCE;
			break;
		}
		
		switch(_type)
		{
		case DISPLAY_TYPE.COLLECTIBLE:
			float xPos = 0;
			int collectablesMax = RalnoTec.instance.getInt(CLOUD.INT_MISSION_COLLECTABLES_MAX);
			float spacing = 100;
			string pips = RalnoTec.instance.getString(CLOUD.STRING_MISSION_COLLECTABLES);
			string[] pipsArray = pips.Split(';');
			
			for (int i = 0; i < collectablesMax; ++i)
			{
				// Centres the row on x 0: with three pips and spacing 100, they sit at -100, 0 and
				// 100.
				xPos = -((collectablesMax - 1)*spacing)*0.5f + (i*spacing);
				// The "_empty" outline sits behind (z -1) and the filled pip in front (z -2) at
				// alpha 0, so revealing a pip fills its slot. pipsArray must hold at least
				// collectablesMax names.
				addElement(new Element(WMManifest.stringToAsset(pipsArray[i] + "_empty"), "", xPos, 0, -1, 0, 0, 0, 1));
				Element icon = addElement(new Element(WMManifest.stringToAsset(pipsArray[i]), "", xPos, 0, -2, 0, 0, 0, 1));
				_icons.Add(icon);
				icon.renderable.alpha = 0;
			}
			break;
		  
		case DISPLAY_TYPE.DISTANCE:
			addElement(new Element(ASSET.mm_hud_distance));
			_icons.Add(addElement(new Element(ASSET.mm_hud_distance_marker, "", -120, 0, -2, 0, 0, 0, 1)));
			// The length of bar the marker can travel from its start at x -120.
			_arrowDist = 246;
			break;
		}
	}
	
	public override void dispose()
	{
		_icons = null;
		
		base.dispose();
	}
	
	public override void start()
	{
		WMTweenDef tween = null;
		switch (_type)
		{
		case DISPLAY_TYPE.COLLECTIBLE:
			int pipiCount = RalnoTec.instance.getInt(CLOUD.INT_MISSION_COLLECTABLES);
			// Clamps the earned count to the number of pips; if none were earned, it skips
			// straight to a short pause.
			if (pipiCount > _icons.Count)
			{
				pipiCount = _icons.Count;
			}
			if (pipiCount <= 0)
			{
				_tween.timer(0.5f).onComplete(_onComplete);
				return;
			}
			
			for (int i = 0; i < pipiCount; ++i)
			{
				// Delays grow by 0.1 s per pip, so the last pip finishes last and its tween
				// carries the completion callback.
				tween = WMTweenUtils.easeBounceIn(_icons[i], _tween, true, 0.4f + i*0.1f);
			}
			
			if (tween != null)
			{
				tween.onComplete(_onTweenComplete);
			}
			break;
		  
		case DISPLAY_TYPE.DISTANCE:
			float xPos = Mathf.Clamp(RalnoTec.instance.getFloat(CLOUD.FLOAT_MISSION_DISTANCE) / RalnoTec.instance.getFloat(CLOUD.FLOAT_MISSION_DISTANCE_MAX), 0f, 1f);
			// The ratio is clamped to 0..1; half the distance moves the marker to -120 + 246 * 0.5
			// = 3.
			_tween.tween(_icons[0].pos, 0.5f, WMTweener.dict(new object[] { PROPERTY.x, -120 + (_arrowDist*xPos) }), true, "easeOut", 0.4f).onComplete(_onTweenComplete);
			break;
		}
	}
	
	private void _onTweenComplete(params object[] pParams)
	{
		_tween.timer(0.5f).onComplete(_onComplete);
	}
}
