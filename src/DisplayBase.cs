/*
 * Base for HUD displays that refresh when RalnoTec dispatches an update-display event naming the
 * cloud value they show. Subclasses override _updateValue to pick that value and _refresh to
 * redraw it. doLock suspends refreshes until doUnlock is called.
 */
using UnityEngine;

public class DisplayBase : Element
{
	protected bool _locked = false;
	protected WMTweener _tween;
	public DisplayBase(WMTweener tween, ASSET asset = ASSET.NONE, string id = "", float x = 0, float y = 0, float z = 0, float rotX = 0,
		float rotY = 0, float rotZ = 0, float scale = 1,
		float scaleX = 0, float scaleY = 0, float scaleZ = 0) 
		: base(asset, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
	{
		_tween = tween;
		// Called from the constructor, so a subclass override runs before the subclass constructor
		// body.
		_initData ();
	}

	protected virtual void _initData()
	{

	}

	public override void dispose ()
	{
		_tween = null;

		base.dispose ();
	}

	protected virtual CLOUD _updateValue ()
	{
		return CLOUD.FLOAT_SCORE;
	}

	protected override void _addEventListeners ()
	{
		base._addEventListeners ();
		RalnoTec.instance.dispatcher.addEventListener( EVENT.EVENT_UPDATE_DISPLAY, _onEventUpdateDisplay);
	}

	protected override void _removeEventListeners ()
	{
		base._removeEventListeners ();
		RalnoTec.instance.dispatcher.removeEventListener( EVENT.EVENT_UPDATE_DISPLAY, _onEventUpdateDisplay);
	}

	protected void _onEventUpdateDisplay(WMEvent pEvent)
	{
		if (_locked)
			return;

		// The event's value int must equal the CLOUD key from _updateValue; events carrying other
		// keys are ignored.
		if (pEvent.data.getInt ("value") == (int)_updateValue ())
			_refresh ();
	}

	protected virtual void _refresh ()
	{

	}

	public void doLock()
	{
		_locked = true;
	}

	public void doUnlock()
	{
		_locked = false;
	}
}
