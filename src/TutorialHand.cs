/*
 * An animated tutorial hand that broadcasts each of its animation events as
 * EVENT_TUTORIAL_HAND_TAP on the shared dispatcher; TutorialTapHand listens for that event to play
 * its tap ripple.
 */
using UnityEngine;

public class TutorialHand : AnimatedElement
{
	public TutorialHand(ASSET asset = ASSET.NONE, string id = "", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0) : base(asset, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
	{
		_root.layer = 8;
	}
	
	public override void dispose()
	{
		base.dispose();
	}
	
	protected override void _onAnimationEvent()
	{
		RalnoTec.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.EVENT_TUTORIAL_HAND_TAP));
	}
}
