/*
 * Shows one blinking icon for the power-up that is currently active. The constructor builds three
 * hidden icons at the same spot. A start event passes its icon and duration to _displayIcon, which
 * hides any previous icon and sets the blink timer. update counts that timer down and, once it
 * runs out, toggles visibility every 0.15 s. Any of the three end events hides whichever icon is
 * current, whichever power-up it belongs to. Listeners are added and removed through the base
 * class hooks.
 */
using UnityEngine;

public class DisplayStatus : DisplayBase
{
	// skins
	private Element		_currentpowerupIcon;
	private Element		_powerupHeatrayIcon;
	private Element		_powerupBoostIcon;
	private Element		_powerupShieldIcon;
	/// <summary>
	/// Seconds until the next visibility toggle; it only counts down while an icon is current.
	/// </summary>
	private float		_blinkTimer;
	
	public DisplayStatus(float pX, float pY, WMTweener pTween)
		: base (pTween, ASSET.NONE, "DisplayStatus", pX, pY, 0f, 0f, 0f, 0f, 1f, 0f, 0f, 0f)
	{
		doLock();
		_root.layer = 8;
		
		// All three icons share the offset (0, -25), so only their visibility tells them apart.
		_powerupHeatrayIcon = addElement(new Element(ASSET.heatray_icon, "", 0f, -25, 0f, 0f, 0f, 0f, 1f, 0f, 0f, 0f));
		_powerupHeatrayIcon.renderable.visible = false;

		_powerupBoostIcon = addElement(new Element(ASSET.speed_icon, "", 0f, -25, 0f, 0f, 0f, 0f, 1f, 0f, 0f, 0f));
		_powerupBoostIcon.renderable.visible = false;

		_powerupShieldIcon = addElement(new Element(ASSET.shield_icon, "", 0f, -25, 0f, 0f, 0f, 0f, 1f, 0f, 0f, 0f));
		_powerupShieldIcon.renderable.visible = false;
		
		_currentpowerupIcon = null;
	}
	
	override protected void _initData()
	{
	}
	
	override public void dispose()
	{
		_currentpowerupIcon = null;
		_powerupHeatrayIcon = null;
		_powerupBoostIcon = null;
		_powerupShieldIcon = null;
		
		base.dispose();
	}
	
	override protected void _addEventListeners()
	{
		RalnoTec.instance.dispatcher.addEventListener(EVENT.EVENT_POWERUP_HEATRAY, _onHeatray);
		RalnoTec.instance.dispatcher.addEventListener(EVENT.EVENT_POWERUP_BOOST, _onBoost);
		RalnoTec.instance.dispatcher.addEventListener(EVENT.EVENT_POWERUP_SHIELD, _onShield);
		RalnoTec.instance.dispatcher.addEventListener(EVENT.EVENT_POWERUP_HEATRAY_END, _onHeatrayEnd);
		RalnoTec.instance.dispatcher.addEventListener(EVENT.EVENT_POWERUP_BOOST_END, _onBoostEnd);
		RalnoTec.instance.dispatcher.addEventListener(EVENT.EVENT_POWERUP_SHIELD_END, _onShieldEnd);
	}
	
	override protected void _removeEventListeners()
	{
		RalnoTec.instance.dispatcher.removeEventListener(EVENT.EVENT_POWERUP_HEATRAY, _onHeatray);
		RalnoTec.instance.dispatcher.removeEventListener(EVENT.EVENT_POWERUP_BOOST, _onBoost);
		RalnoTec.instance.dispatcher.removeEventListener(EVENT.EVENT_POWERUP_SHIELD, _onShield);
		RalnoTec.instance.dispatcher.removeEventListener(EVENT.EVENT_POWERUP_HEATRAY_END, _onHeatrayEnd);
		RalnoTec.instance.dispatcher.removeEventListener(EVENT.EVENT_POWERUP_BOOST_END, _onBoostEnd);
		RalnoTec.instance.dispatcher.removeEventListener(EVENT.EVENT_POWERUP_SHIELD_END, _onShieldEnd);
	}
	
	override public void update(float dt)
	{
		base.update(dt);
		
		// With no current icon the timer is left as it is.
		if (_currentpowerupIcon != null)
		{
			_blinkTimer -= dt;
			if (_blinkTimer <= 0)
			{
				// After the first toggle the period is a fixed 0.15 s, so the icon flips between
				// shown and hidden at that rate.
				_blinkTimer = 0.15f;
				_currentpowerupIcon.renderable.visible = !_currentpowerupIcon.renderable.visible;
			}
		}
	}

	void _onHeatray(WMEvent pEvent)
	{
		_displayIcon(_powerupHeatrayIcon, 20f);
	}

	void _onBoost(WMEvent pEvent)
	{
		_displayIcon(_powerupBoostIcon, 5f);
	}

	void _onShield(WMEvent pEvent)
	{
		_displayIcon(_powerupShieldIcon, 20f);
	}

	private void _displayIcon(Element pPowerupIcon, float pPowerupTime)
	{
		// If another icon was already current it is hidden here, so only the new icon stays on
		// screen.
		if (_currentpowerupIcon != null)
		{
			_currentpowerupIcon.renderable.visible = false;
		}
		_currentpowerupIcon = pPowerupIcon;
		_currentpowerupIcon.renderable.visible = true;
		
		// The icon stays steady for the duration minus 2.5 s and then blinks: heatray and shield
		// (20) stay steady for 17.5 s, boost (5) for 2.5 s.
		_blinkTimer = pPowerupTime - 2.5f;
	}

	/// <summary>
	/// Clears the current icon even if it belongs to another power-up; for example, a heatray end
	/// after a shield start hides the shield icon.
	/// </summary>
	void _onHeatrayEnd(WMEvent pEvent)
	{
		if (_currentpowerupIcon != null)
		{
			_currentpowerupIcon.renderable.visible = false;
			_currentpowerupIcon = null;
		}
	}
	
	void _onBoostEnd(WMEvent pEvent)
	{
		if (_currentpowerupIcon != null)
		{
			_currentpowerupIcon.renderable.visible = false;
			_currentpowerupIcon = null;
		}
	}
	
	void _onShieldEnd(WMEvent pEvent)
	{
		if (_currentpowerupIcon != null)
		{
			_currentpowerupIcon.renderable.visible = false;
			_currentpowerupIcon = null;
		}
	}
}
