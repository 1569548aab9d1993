/*
 * A tutorial prompt that pairs the animated hand with two ring sprites that ripple whenever the
 * hand's animation signals a tap. The constructor hides all three parts and subscribes to
 * EVENT_TUTORIAL_HAND_TAP, and dispose removes that listener. show fades the hand in, while tap
 * and tapHold switch between a quick-tap and a press-and-hold animation. _tapHold decides which
 * ripple _onHandTap plays, and success plays a closing animation that shrinks every part to
 * nothing.
 */
using UnityEngine;

public class TutorialTapHand : Element
{
	protected Element _tapArea1;
	protected Element _tapArea2;
	protected TutorialHand _tapHand;
	/// <summary>
	/// True for press-and-hold and false for a single tap; it starts true and changes only through
	/// tap and tapHold.
	/// </summary>
	protected bool _tapHold;
	
	public TutorialTapHand(ASSET asset = ASSET.NONE, string id = "", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0) : base(asset, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
	{
		_root.layer = 8;
		
		// Both rings share the spot (38, -80) relative to the prompt and are created with a scale
		// argument of 0.
		_tapArea1 = addElement(new Element(ASSET.tutorial_tap_here_lg, string.Empty, 38, -80, 0, 0, 0, 0, 0, 0, 0, 0));
		_tapArea2 = addElement(new Element(ASSET.tutorial_tap_here_sm, string.Empty, 38, -80, 0, 0, 0, 0, 0, 0, 0, 0));
		_tapHand = addElement(new TutorialHand(ASSET.tutorial_hand, string.Empty, 0, 0, -1, 0, 0, 0, 0, 0, 0, 0));
		_tapArea1.renderable.alpha = 0;
		_tapArea2.renderable.alpha = 0;
		_tapHand.renderable.alpha = 0;
		// The hand starts on the success animation while invisible; show switches it to a tap
		// animation.
		_tapHand.animate("tutorial_hand_success");
		
		renderable.scaleX = renderable.scaleY = 0.75f;
		
		_tapHold = true;
		
		// Paired with the removal in dispose, so the handler is not left registered after
		// disposal.
		RalnoTec.instance.dispatcher.addEventListener(EVENT.EVENT_TUTORIAL_HAND_TAP, _onHandTap);
	}
	
	public override void dispose()
	{
		RalnoTec.instance.dispatcher.removeEventListener(EVENT.EVENT_TUTORIAL_HAND_TAP, _onHandTap);
		
		base.dispose();
	}
	
	public void show()
	{
		_tapHand.renderable.alpha = 0;
		_tapHand.renderable.scaleX = 0.75f;
		_tapHand.renderable.scaleY = 0.75f;
		// Each call to show pops the hand from alpha 0 and scale 0.75 up to full size and opacity.
		World.tweener.tween(_tapHand.renderable, 0.5f, WMTweener.dict(new object[] { PROPERTY.scaleX, 1f, PROPERTY.scaleY, 1f, PROPERTY.alpha, 1f }), true, "bumpOut");
		if(_tapHold)
		{
			_tapHand.animate("tutorial_hand_tap_hold");
		}
		else
		{
			_tapHand.animate("tutorial_hand_tap");
		}
	}
	
	public void success()
	{
		_tapHand.animate("tutorial_hand_success");
		World.tweener.tween(_tapHand.renderable, 0.25f, WMTweener.dict(new object[] { PROPERTY.scaleX, 0.9f, PROPERTY.scaleY, 0.9f, PROPERTY.alpha, 1f }), true, "bumpOut");
		// After the bump to 0.9, the hand fades out at 0.75 after a 0.5 s delay, the rings fade,
		// and everything then shrinks to 0. show restores the hand and the next tap event restores
		// the rings.
		World.tweener.tween(_tapHand.renderable, 0.5f, WMTweener.dict(new object[] { PROPERTY.scaleX, 0.75f, PROPERTY.scaleY, 0.75f, PROPERTY.alpha, 0f }), false, "bumpIn", 0.5f);
		World.tweener.tween(_tapArea1.renderable, 0.1f, WMTweener.dict(new object[] { PROPERTY.scaleX, 1f, PROPERTY.scaleY, 1f, PROPERTY.alpha, 0 }), true, "expoOut");
		World.tweener.tween(_tapArea2.renderable, 0.1f, WMTweener.dict(new object[] { PROPERTY.scaleX, 1f, PROPERTY.scaleY, 1f, PROPERTY.alpha, 0 }), true, "expoOut");
		World.tweener.tween(_tapHand.renderable, 0.1f, WMTweener.dict(new object[] { PROPERTY.scaleX, 0f, PROPERTY.scaleY, 0f, PROPERTY.alpha, 0f }), false, "quadIn");
		World.tweener.tween(_tapArea1.renderable, 0.1f, WMTweener.dict(new object[] { PROPERTY.scaleX, 0f, PROPERTY.scaleY, 0f, PROPERTY.alpha, 0 }), false, "quadIn");
		World.tweener.tween(_tapArea2.renderable, 0.1f, WMTweener.dict(new object[] { PROPERTY.scaleX, 0f, PROPERTY.scaleY, 0f, PROPERTY.alpha, 0 }), false, "quadIn");
	}
	
	public void tap()
	{
		// Changes the mode immediately and restarts the hand on the matching animation.
		_tapHold = false;
		_tapHand.animate("tutorial_hand_tap");
	}
	
	public void tapHold()
	{
		_tapHold = true;
		_tapHand.animate("tutorial_hand_tap_hold");
	}
	
	protected void _onHandTap(WMEvent pEvent)
	{
		// Hold mode: each ring grows to full size at half alpha, then after 0.5 s expands to 1.2
		// and fades out. The second ring runs slightly longer, giving a double ripple.
		if(_tapHold)
		{
			_tapArea1.renderable.alpha = 1f;
			_tapArea1.renderable.scaleX = 0.75f;
			_tapArea1.renderable.scaleY = 0.75f;
			World.tweener.tween(_tapArea1.renderable, 0.25f, WMTweener.dict(new object[] { PROPERTY.scaleX, 1f, PROPERTY.scaleY, 1f, PROPERTY.alpha, 0.5f }), true, "quadOut");
			World.tweener.tween(_tapArea1.renderable, 0.5f, WMTweener.dict(new object[] { PROPERTY.scaleX, 1.2f, PROPERTY.scaleY, 1.2f, PROPERTY.alpha, 0 }), false, "expoOut", 0.5f);
			
			_tapArea2.renderable.alpha = 1f;
			_tapArea2.renderable.scaleX = 0.75f;
			_tapArea2.renderable.scaleY = 0.75f;
			World.tweener.tween(_tapArea2.renderable, 0.3f, WMTweener.dict(new object[] { PROPERTY.scaleX, 1f, PROPERTY.scaleY, 1f, PROPERTY.alpha, 0.5f }), true, "quadOut");
			World.tweener.tween(_tapArea2.renderable, 0.6f, WMTweener.dict(new object[] { PROPERTY.scaleX, 1.2f, PROPERTY.scaleY, 1.2f, PROPERTY.alpha, 0 }), false, "expoOut", 0.5f);
		}
		else
		{
			// Tap mode: both rings reset to 0.75 and make one quick expand-and-fade.
			_tapArea1.renderable.alpha = 1f;
			_tapArea1.renderable.scaleX = 0.75f;
			_tapArea1.renderable.scaleY = 0.75f;
			World.tweener.tween(_tapArea1.renderable, 0.5f, WMTweener.dict(new object[] { PROPERTY.scaleX, 1f, PROPERTY.scaleY, 1f, PROPERTY.alpha, 0 }), true, "expoOut");
			_tapArea2.renderable.alpha = 1f;
			_tapArea2.renderable.scaleX = 0.75f;
			_tapArea2.renderable.scaleY = 0.75f;
			World.tweener.tween(_tapArea2.renderable, 0.6f, WMTweener.dict(new object[] { PROPERTY.scaleX, 1f, PROPERTY.scaleY, 1f, PROPERTY.alpha, 0 }), true, "expoOut");
		}
	}
}
