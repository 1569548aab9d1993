/*
 * Button variant whose up, over, out and down render hooks have empty bodies, so state changes
 * show no visual response; the rest of its behaviour comes from ButtonBase.
 */
using UnityEngine;

public class ButtonNoMove : ButtonBase
{
	public ButtonNoMove(WMTweener tween, WMDictionary<string, object> dispatchData = null, ASSET asset = ASSET.NONE, string id = "", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0) 
		: base(tween, dispatchData, asset, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
	{

	}

	protected override void _renderUp()
	{

	}
	
	protected override void _renderOver()
	{

	}
	
	protected override void _renderOut()
	{

	}
	
	protected override void _renderDown()
	{

	}

	protected override void _renderReturnUp()
	{
		// Return-up has no extra effect here, so it reuses the empty up state.
		_renderUp (); // nothing else besides up
	}


}
