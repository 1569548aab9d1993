/*
 * Popup that announces a collected powerup: one of four icons beneath a text line fades in to full
 * size, holds, then fades and shrinks out. It listens only to the four powerup events, each of
 * which swaps the visible icon and sets the text before starting the tweens. The display starts
 * fully transparent.
 */
using UnityEngine;

public class DisplayPowerup : DisplayBase
{
	private Element _currentpowerupIcon; // only one displyed at a time - all powerups are same amount of time, no overlap possible
	private TextLocalized _text;
	private Element _powerupHeatrayIcon;
	private Element _powerupBoostIcon;
	private Element _powerupShieldIcon;
	private Element _powerupGlowIcon;
	
	public DisplayPowerup(float pX, float pY, WMTweener pTween) : base(pTween, ASSET.NONE, "DisplayPowerup", pX, pY) 
	{
		// Locked so the base update-display handler never refreshes this display.
		doLock ();
		
		_root.layer = 8;

		FONT font = FONT.MilesFontGreen;
		if(RalnoTec.instance.getInt(CLOUD.INT_PLANET) == (int) PLANET.CALANDRA)
		{
			font = FONT.MilesFontYellow;
		}
		_text = addElement(new TextLocalized("POWERUP", font, TextAnchor.MiddleCenter, 0, 0, 0, 0, 25,0,0,0,0,0.5f));
	
		_powerupHeatrayIcon = addElement(new Element(ASSET.heatray_icon, string.Empty, 0, -25));
		_powerupHeatrayIcon.renderable.visible = false;

		_powerupBoostIcon = addElement(new Element(ASSET.speed_icon, string.Empty, 0, -25));
		_powerupBoostIcon.renderable.visible = false;

		_powerupShieldIcon = addElement(new Element(ASSET.shield_icon, string.Empty, 0, -25));
		_powerupShieldIcon.renderable.visible = false;

		_powerupGlowIcon = addElement(new Element(ASSET.NONE, string.Empty, 0, -25));
        // The glow icon is an empty container whose child glow image sits another 25 lower at half
        // scale on x and y; visibility is toggled on the container.
        _powerupGlowIcon.addElement(new Element(ASSET.mm_end_glow, string.Empty, 0, -25, 0, 0, 0, 0, 1, 0.5f, 0.5f));
		_powerupGlowIcon.renderable.visible = false;

		// Starts pointing at the heatray icon, so the first _displayMessage has a current icon to
		// hide.
		_currentpowerupIcon = _powerupHeatrayIcon;

		renderable.alpha = 0;
	}
	
	protected override void _initData ()
	{
	}
	
	public override void dispose ()
	{
		_currentpowerupIcon = null;

		_text = null;
		_powerupHeatrayIcon = null;
		_powerupBoostIcon = null;
		_powerupShieldIcon = null;
		_powerupGlowIcon = null;
		
		base.dispose ();
	}
	
	protected override void _addEventListeners ()
	{
		// Base is not called, so this display does not subscribe to the update-display event that
		// DisplayBase registers.
		RalnoTec.instance.dispatcher.addEventListener( EVENT.EVENT_POWERUP_HEATRAY, _onHeatray);
		RalnoTec.instance.dispatcher.addEventListener( EVENT.EVENT_POWERUP_BOOST, _onBoost);
		RalnoTec.instance.dispatcher.addEventListener( EVENT.EVENT_POWERUP_SHIELD, _onShield);
		RalnoTec.instance.dispatcher.addEventListener( EVENT.EVENT_POWERUP_GLOW, _onGlow);
	}
	
	protected override void _removeEventListeners ()
	{
		RalnoTec.instance.dispatcher.removeEventListener( EVENT.EVENT_POWERUP_HEATRAY, _onHeatray);
		RalnoTec.instance.dispatcher.removeEventListener( EVENT.EVENT_POWERUP_BOOST, _onBoost);
		RalnoTec.instance.dispatcher.removeEventListener( EVENT.EVENT_POWERUP_SHIELD, _onShield);
		RalnoTec.instance.dispatcher.removeEventListener( EVENT.EVENT_POWERUP_GLOW, _onGlow);
	}

	private void _onHeatray(WMEvent pEvent)
	{		
		_displayMessage(_powerupHeatrayIcon, "gp_powerup_heatray");
	}

	private void _onBoost(WMEvent pEvent)
	{		
		_displayMessage(_powerupBoostIcon, "gp_powerup_boost");
	}

	private void _onShield(WMEvent pEvent)
	{		
		_displayMessage(_powerupShieldIcon, "gp_powerup_shield");
	}

	private void _onGlow(WMEvent pEvent)
	{		
		_displayMessage(_powerupGlowIcon, "gp_powerup_glow");
	}

	private void _displayMessage(Element pPowerupIcon, string pText)
	{
		// Hiding the previous icon first keeps only one icon visible when powerups arrive back to
		// back.
		_currentpowerupIcon.renderable.visible = false;
		_currentpowerupIcon = pPowerupIcon;
		_currentpowerupIcon.renderable.visible = true;

		_text.setText(pText);
		// Tweens alpha and scale to 1 over 0.25 s with quadOut. When that finishes, a 0.25 s
		// quadIn tween back to 0 starts after a 2.5 s delay, so the popup shows for about 3 s.
		_tween.tween(renderable, 0.25f, WMTweener.dict(new object[] { PROPERTY.alpha, 1, PROPERTY.scaleX, 1, PROPERTY.scaleY, 1}), true, "quadOut").onComplete(delegate(object[] pParams) 
	    {	    	
	        _tween.tween(renderable, 0.25f, WMTweener.dict(new object[] { PROPERTY.alpha, 0, PROPERTY.scaleX, 0, PROPERTY.scaleY, 0}), true, "quadIn").delay(2.5f);
	    });
	}
}
