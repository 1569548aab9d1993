/*
 * Shows a tap-hand hint for the tutorial type held in the shared INT_TUTORIAL_TYPE value. The
 * constructor subscribes to the start, end and phase events directly rather than through
 * _addEventListeners, and dispose removes the same three. _refresh reads the type, sets the hand's
 * gesture and position, and announces EVENT_TUTORIAL_START when any type is set. Phase events move
 * the hand for LASER_RANG and otherwise play its success animation. The end event hides the hand.
 */
using UnityEngine;


public class DisplayTutorial : DisplayBase
{
	private TutorialTapHand _tapHand;
	private TUTORIAL_TYPE _type;
	
	public DisplayTutorial(WMTweener pTween)
		: base(pTween, ASSET.NONE, "DisplayTutorial", 0, 0, 0, 0, 0, 0, 1f, 0f, 0f, 0f)
	{
		_root.layer = 8;
	
		// handle event listener
		RalnoTec.instance.dispatcher.addEventListener(EVENT.EVENT_TUTORIAL_START, _onTutorialStart);
		RalnoTec.instance.dispatcher.addEventListener(EVENT.EVENT_TUTORIAL_END, _onTutorialEnd);
		RalnoTec.instance.dispatcher.addEventListener(EVENT.EVENT_TUTORIAL_PHASE, _onTutorialPhase);
		
		// _refresh uses _tapHand for several types, so the hand from _initData must exist by this
		// point.
		_refresh();
	}

	override protected void _initData()
	{
		// A single hand element is reused for every tutorial type and phase.
		_tapHand = this.addElement<TutorialTapHand>(new TutorialTapHand(ASSET.NONE, "", 0, 0, -1, 0, 0, 0, 1f, 0f, 0f, 0f));
	}
	
	
	protected void _onTutorialStart(WMEvent pEvent)
	{
	}
	
	protected void _onTutorialEnd(WMEvent pEvent)
	{
		Debug.Log("TUTORIAL END");		
		_tapHand.renderable.visible = false;
	}
	
	protected void _onTutorialPhase(WMEvent pEvent)
	{
		int tutorialPhase = pEvent.data.getInt("phase");
		
		// Uses the type stored by the last _refresh. Only LASER_RANG reacts to phase numbers:
		// phase 2 puts the hand at (200, -100), phase 4 at (200, 100), and any other phase, such
		// as 3, plays the success animation.
		switch (_type)
		{
			case TUTORIAL_TYPE.LASER_RANG:
				switch(tutorialPhase)
				{
					case 2:
						_tapHand.pos.x = 200f; 
						_tapHand.pos.y = -100f;
						animateInHand();
						break;
						
					case 4:
						_tapHand.pos.x = 200f;
						_tapHand.pos.y = 100f;
						animateInHand();
						break;
						
					default:
						animateOutHand();
						break;
				}
				break;
			
			default:
				animateOutHand();
				break;
		}
	}
	
	
	override public void dispose()
	{
		_tapHand = null;

		// handle event listener
		RalnoTec.instance.dispatcher.removeEventListener(EVENT.EVENT_TUTORIAL_START, _onTutorialStart);
		RalnoTec.instance.dispatcher.removeEventListener(EVENT.EVENT_TUTORIAL_END, _onTutorialEnd);
		RalnoTec.instance.dispatcher.removeEventListener(EVENT.EVENT_TUTORIAL_PHASE, _onTutorialPhase);
		
		base.dispose();
	}

	override public void update(float dt)
	{
		base.update(dt);
	}

	override protected void _refresh()
	{
		// check if in tutorial and whatnot
		
		_type = (TUTORIAL_TYPE)RalnoTec.instance.getInt(_updateValue());
	
		Debug.Log("TUTORIAL TYPE: " + _type);
		
		switch (_type)
		{
			case TUTORIAL_TYPE.NONE:
				break;
			// MERC uses tapHold, while BLASTBOARD and LASER_RANG use a plain tap. MERC and
			// BLASTBOARD place the hand at (-275, 185) and LASER_RANG at (275, 0). BOOST, HEATRAY,
			// SHIELD and GLOW leave the hand untouched.
			case TUTORIAL_TYPE.MERC:
				
				// hold left
				_tapHand.tapHold();
				
				// animate in
				animateInHand();
				
				// position
				_tapHand.pos.x = -275f;
				_tapHand.pos.y = 185f;
				
				break;
			case TUTORIAL_TYPE.BOOST:
				break;
			case TUTORIAL_TYPE.BLASTBOARD:
				_tapHand.tap();
				
				// animate in
				animateInHand();
				
				// position
				_tapHand.pos.x = -275f;
				_tapHand.pos.y = 185f;
				
				break;
			case TUTORIAL_TYPE.LASER_RANG:
				_tapHand.tap();
				
				// animate in
				animateInHand();

				// position
				_tapHand.pos.x = 275f;
				_tapHand.pos.y = 0f;
				
				break;
			case TUTORIAL_TYPE.HEATRAY:
				break;
			case TUTORIAL_TYPE.SHIELD:
				break;
			case TUTORIAL_TYPE.GLOW:
				break;
		}
		
		// Dispatched for every type except NONE, including types that set up no hand; this class's
		// own handler for the event is empty.
		if (_type != TUTORIAL_TYPE.NONE)
		{			
			// let the world know it's on
			RalnoTec.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.EVENT_TUTORIAL_START));
		}
	}
	
	private void animateInHand()
	{
		_tapHand.show();
	}
	
	/// <summary>
	/// Ends the hint by playing the hand's success animation rather than hiding it.
	/// </summary>
	private void animateOutHand()
	{
		_tapHand.success();
	}

	private void _tweenStepTwo(params object[] pParams)
	{
	}
	
	override protected CLOUD _updateValue()
	{
		return CLOUD.INT_TUTORIAL_TYPE;
	}
}
