/*
 * Reveals one hieroglyph icon for each collected glyph. The constructor builds INT_GLYPHS_MAX
 * icons, each with a star child, spaced 125 apart and centred on 0, all starting transparent.
 * start clamps the collected count to the number of icons and animates that many stars and icons.
 * It then finishes through a 0.5 s timer and _onComplete.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class EndGameSegmentHeiroglyph : EndGameSegment
{
	// elements
	private List<Element> _icons;
	private List<Element> _stars;
	
	public EndGameSegmentHeiroglyph(int pState, WMTweener pTween, EndGameSegmentComplete pComplete)
	: base("Heiroglyph", pState, pTween, pComplete)
	{
		_root.layer = 8;
		
		_icons = new List<Element>();
		_stars = new List<Element>();
		
		float textOffset = 0;
		int totalGlyphs = RalnoTec.instance.getInt(CLOUD.INT_GLYPHS_MAX);
		float spacing = 125;
		
		Element container;
		ASSET icon = ASSET.NONE;
		
		for (int i = 0; i < totalGlyphs; i++)
		{

			// Only indices 0 to 2 have a case, so any higher index keeps the icon chosen in the
			// previous pass.
			switch(i)
			{
				case 0:
					icon = ASSET.hieroglyph_1;
					break;
					
				case 1:
					icon = ASSET.hieroglyph_2;
					break;
					
				case 2:
					icon = ASSET.hieroglyph_3;
					break;
			}
			
			// Centres the row: with 3 glyphs the x values are -125, 0 and 125.
			textOffset = -(totalGlyphs - 1) * spacing * 0.5f + (i * spacing);

			if (!WMUtils.isLowQualityDevice())
			{
				// The black-tinted copy is not made transparent, so it stays visible while the
				// coloured icon above the same x is hidden.
				container = addElement(new Element(icon, string.Empty, textOffset, 0, -1, 0, 0, 0, .75f, 0f, 0f, 0f));
				container.setColor(0f, 0f, 0f);
			}

			container = addElement(new Element(icon, string.Empty, textOffset, 0, -2, 0, 0, 0, .75f, 0f, 0f, 0f));
			
			_stars.Add(container.addElement(new Element(ASSET.mm_missions_star_full, string.Empty, 0, 0, -1, 0, 0, -30, 2f, 0f, 0f, 0f)));
			
			_icons.Add(container);
			
			container.renderable.alpha = 0;

			if (WMUtils.isLowQualityDevice())
			{
				// On low-quality devices the icon is also shrunk to 0 scale; start tweens it to
				// 0.75.
				container.renderable.scaleX = 0;
				container.renderable.scaleY = 0;
			}
		}
	}
	
	override public void dispose()
	{
		_icons = null;
		_stars = null;
		
		base.dispose();
	}
	
	
	override public void start()
	{
		int glyphs = RalnoTec.instance.getInt(CLOUD.INT_GLYPHS_COLLECTED);
		
		// A count above the number of icons is clamped: 5 collected with 3 icons reveals 3.
		if (glyphs > _icons.Count){ glyphs = _icons.Count; }
		
		// exit if you don't have any
		if (glyphs <= 0)
		{
			_tween.timer(.5f, 0f)
				.onComplete( _onComplete );
		}
		else
		{
		
			WMTweenDef lastTween = null;
			// Star i waits 0.4 + 0.1·i s, and icon i runs for 0.4 + 0.1·i s, so each later icon
			// takes longer and the last one finishes last.
			for (int i = 0; i < glyphs; i++)
			{
				_tween.tween(_stars[i].renderable, 0.5f, WMTweener.dict(PROPERTY.rotationZ, 0, PROPERTY.scaleX, 1.5f, PROPERTY.scaleY, 1.5f), true, "ease", 0.4f + (i * 0.1f), "def");
				lastTween = _tween.tween(_icons[i].renderable, 0.4f + (i * 0.1f), WMTweener.dict(PROPERTY.rotationZ, 0, PROPERTY.scaleX, 0.75f, PROPERTY.scaleY, 0.75f, PROPERTY.alpha, 1f), true, "bounceIn", 0f, "def");
			}
			
			// if there was at least one tween, add delegate so you end
			if (lastTween != null)
			{
				// The end is tied to the last icon's tween, the one that finishes last.
				lastTween.onComplete((object[] pParams ) => _onTweenComplete(pParams));
			}
		}
	}

	void _onTweenComplete(params object[] pParams)
	{
		// ends a moment after last text is finished animating
		_tween.timer(.5f, 0f)
			.onComplete( _onComplete );
	}
}
