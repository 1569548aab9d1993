/*
 * Shows a grown-ups gate that spells out a random three-digit number in localized words and asks
 * for it on a ten-key keypad. Each key appends a digit until three are entered, and _testLockEntry
 * then compares the entry with _lockNum. A match closes the gate and dispatches the flow stored in
 * CLOUD.INT_AGE_GATE_FLOW. A miss shakes the tray, and after the shake the entry is cleared and a
 * new number is picked, or the gate closes once the retries run out. Clear, quit and Escape all
 * reset the entry or close the gate.
 */
using System;
using UnityEngine;

public class ScreenAgeGate : ScreenBase
{
	private Element _tray;

	private ButtonBase _backButton;
	private ButtonBase _clearButton;
	
	private TextElement _lockTarget;
	private TextElement _lockEntry;
	
	private int	_lockNum;
	private String _lockEntryText;
	
	/// <summary>
	/// Remaining wrong attempts. It is set in the constructor and is never refilled by a new
	/// target, so it counts across the whole life of the screen instance.
	/// </summary>
	private int _retryCount;

	public ScreenAgeGate(SCREEN pId) : base(pId)
	{
		_retryCount = 3;
	}
	protected override void _buildScreen()
	{
		// MAIN TRAY
		_tray = addElement(new Element(ASSET.mm_info_backing,"",0f,0f));
		
		//TITLE TEXT
		_tray.addElement(new TextLocalized("ag_grownups",FONT.MilesFontYellow, TextAnchor.MiddleCenter,0,0f,0,0f,-205f,-1f,0f,0f,0f,0.55f));
		_tray.addElement(new TextLocalized("ag_access",FONT.MilesFontYellow, TextAnchor.MiddleCenter,0,0f,0,0f,-168f,-1f,0f,0f,0f,0.4f));
		
		//TARGET TEXT
		// 
		// SET X VALUE TO ZERO, THAT WAY WHEN 3-4 DIGIT NUMBER TO BE GENERATED IS SMALLER, THERE IS LESS X OFFSET TO THE LEFT
		// TESTED 4 DIGIT NUMBERS THAT ARE SHORTER VS LARGER, LOOKS CENTERED NOW
		_lockTarget = _tray.addElement(new TextElement("text",FONT.MilesFontGreen, TextAnchor.MiddleCenter,0,0f,0,0f,-135f,-1f,0f,0f,0f,0.4f));
		
		//KEYPAD ENTRY
		Element keypadEntry = _tray.addElement(new Element(ASSET.mm_parent_code_entry,"",0f,-95f));
		_lockEntry = keypadEntry.addElement(new TextElement("",FONT.MilesFontYellow, TextAnchor.MiddleCenter,0,0f,0,0f,3f,-1f,0f,0f,0f,0.4f));
		
	    // Zero lies outside the 100–999 range of picked numbers, so the first _pickNewLockTarget
	    // call accepts any value.
	    _lockNum = 0;
		_lockEntryText = "";
		
		
		
		// PARENT CODE KEYPAD
		ButtonBase button = null;
		float bottomY = 85f;
		float containerWidth = 380f;
		float containerHeight = 200f;
		// The keypad forms two rows of five keys, each key 95 units apart. Key i goes to column
		// i%5 and row i/5, so x = -190 + 95*(i%5) and y = -15 + 95*(i/5). For example, key 7 lands
		// at (0, 80) and key 0 at (-190, -15).
		float spacePerButtonWidth = containerWidth/4;
		for( int i = 0; i <=9; i++)
		{
			// The digit i is passed as the button's data, and _onKeypadButtonClick reads it back
			// with getInt("data").
			button = _tray.addElement(new ButtonBase(_tween, i, ASSET.mm_parent_code_keypad,"",-containerWidth*0.5f+spacePerButtonWidth*(i%5), bottomY-containerHeight*0.5f+Mathf.Floor(i/5) * spacePerButtonWidth));
			button.addElement(new TextElement(i.ToString(),FONT.MilesFontYellow, TextAnchor.MiddleCenter,0,0f,0,-5f,0f));
			button.dispatcher.addEventListener(EVENT.CLICK, _onKeypadButtonClick);
		}
		button = null;

		// EXIT BUTTON
		_backButton = _tray.addElement(new ButtonBase(_tween,null, ASSET.mm_info_quit,"",340f,-245f));
		_backButton.dispatcher.addEventListener(EVENT.CLICK, _onButtonSkipClick);
		
		//CLEAR BUTTON
		_clearButton = _tray.addElement(new ButtonBase(_tween,null, ASSET.mm_end_skip,"",0f,220f));
		_clearButton.addElement(new TextLocalized("ag_clear",FONT.MilesFontYellow, TextAnchor.MiddleCenter,0,0f,0,-5f,0f));
		_clearButton.dispatcher.addEventListener(EVENT.CLICK, _onClearClick);
		
		//PICK NUMBER
		_pickNewLockTarget();

		DMOHelper.pageView("age_gate");
	}

	private void _onKeypadButtonClick( WMEvent pEvent)
	{
		RalnoTec.instance.sound.playClip("button_click");
		// Input stops at three characters. This also keeps keys inert while a full wrong entry
		// waits for the shake to finish and _resetLockText to clear it.
		if( _lockEntryText.Length < 3 )
		{
			_lockEntryText+=pEvent.data.getInt("data");
			// The entry is tested before the display updates, so a third digit is judged even if a
			// flow event takes the gate away.
			_testLockEntry();
			_lockEntry.setText(_lockEntryText);
		}
	}
	
	/// <summary>
	/// Only a full three-character entry is compared, as strings. Since _lockNum is at least 100,
	/// its text never starts with "0", so an entry such as "042" can never match.
	/// </summary>
	private void _testLockEntry()
	{
        if (_lockEntryText.Length < 3 ) {
            return;
            }
		if( _lockEntryText == _lockNum.ToString())
		{
			ConstantsApp.dispatchFlowEvent( FLOW.FLOW_CLOSE_AGE_GATE);
			// After closing, the gate dispatches whichever flow is stored as an int in
			// CLOUD.INT_AGE_GATE_FLOW.
			ConstantsApp.dispatchFlowEvent((FLOW)RalnoTec.instance.getInt(CLOUD.INT_AGE_GATE_FLOW));
		}
		else
		{
			// The shake rotates the tray to -3, 3, -3, 3 and back to 0 in 0.1 s steps; only the
			// last step's completion runs _resetLockText.
			_tween.tween(_tray.renderable, 0.1f, WMTweener.dict( PROPERTY.rotationZ, -3),true,"easeOut");
			_tween.tween(_tray.renderable, 0.1f, WMTweener.dict( PROPERTY.rotationZ, 3),false,"easeOut");
			_tween.tween(_tray.renderable, 0.1f, WMTweener.dict( PROPERTY.rotationZ, -3),false,"easeOut");
			_tween.tween(_tray.renderable, 0.1f, WMTweener.dict( PROPERTY.rotationZ, 3),false,"easeOut");
			_tween.tween(_tray.renderable, 0.1f, WMTweener.dict( PROPERTY.rotationZ, 0),false,"easeOut").onComplete(_resetLockText);
			// Example: starting from 3, three misses bring the count to 0, and _resetLockText then
			// closes the gate instead of offering a fourth try.
			_retryCount--;
		}
	}
	
	private void _resetLockText(params object[] pParams)
	{
		if(_retryCount<1)
		{
			ConstantsApp.dispatchFlowEvent( FLOW.FLOW_CLOSE_AGE_GATE);		// Fails 3 times, boot out
			return;
		}
		_lockEntryText = "";
		_lockEntry.setText(_lockEntryText);
		_pickNewLockTarget();
		
	}
	
	/// <summary>
	/// The do-while redraws until the number differs from the previous target, so a retry never
	/// shows the same number twice in a row.
	/// </summary>
	private void _pickNewLockTarget()
	{
		int oldNum = _lockNum; // Make a copy of _lockNum to compare to the new generated number
		do{		                                 								//Generates new random 3 digit number, makes sure it is not the same
		_lockNum = RalnoTec.instance.random.getRandomInt(100,999); }
		while(_lockNum == oldNum);
		
		string word = _lockNum.ToString();
		string words = "";
		
		// Each digit is turned into its localized word, with ", " between words; for 305 the
		// ag_three, ag_zero and ag_five entries are joined in that order.
		for (int i=0; i<word.Length; i++)
		{
			if (i>0)
			{
				words += ", ";
			}
			
			switch(word[i])
			{
			case '0':
				{
					words += RalnoTec.instance.localization.getTranslationData("ag_zero").data;
				}break;
			case '1':
				{
					words += RalnoTec.instance.localization.getTranslationData("ag_one").data;
				}break;
			case '2':
				{
					words += RalnoTec.instance.localization.getTranslationData("ag_two").data;
				}break;
			case '3':
				{
					words += RalnoTec.instance.localization.getTranslationData("ag_three").data;
				}break;
			case '4':
				{
					words += RalnoTec.instance.localization.getTranslationData("ag_four").data;
				}break;
			case '5':
				{
					words += RalnoTec.instance.localization.getTranslationData("ag_five").data;
				}break;
			case '6':
				{
					words += RalnoTec.instance.localization.getTranslationData("ag_six").data;
				}break;
			case '7':
				{
					words += RalnoTec.instance.localization.getTranslationData("ag_seven").data;
				}break;
			case '8':
				{
					words += RalnoTec.instance.localization.getTranslationData("ag_eight").data;
				}break;
			case '9':
				{
					words += RalnoTec.instance.localization.getTranslationData("ag_nine").data;
				}break;
			}
		}
		
		_lockTarget.setText(words);
	}
	
	public override void dispose()
	{
		base.dispose();
		_tray = null;
		
		_backButton = null;
		_clearButton = null;
	}
    
    protected override void _openScreen()
    {
		RalnoTec.instance.sound.playClip("screen_open");
        WMTweenUtils.easeBounceIn(_tray, _tween).onComplete(_onOpenComplete);
    }
    
    protected override void _closeScreen()
    {
		RalnoTec.instance.sound.playClip("screen_close");
        WMTweenUtils.easeBounceOut(_tray, _tween).onComplete(_onCloseComplete);
    }
    
    private void _onButtonSkipClick(WMEvent pEvent)
    {
		if( !_isOnTop || _state != SCREEN_STATE.OPEN)
		{return;}
        ConstantsApp.dispatchFlowEvent(FLOW.FLOW_CLOSE_AGE_GATE);
    }
    
    private void _onClearClick(WMEvent pEvent)
    {
		if( !_isOnTop || _state != SCREEN_STATE.OPEN)
		{return;}
        // Clearing empties only the typed entry; the target number and the retry count stay as
        // they were.
        _lockEntryText = "";
		_lockEntry.setText(_lockEntryText);
		RalnoTec.instance.sound.playClip("button_click");
    }
    
    protected override void _onEventInput(INPUT_TYPE pInput, INPUT_PHASE pPhase, WMPointer pPointer)
    {
        if( !_isOnTop)
        {return;}
        
        switch( pPhase)
        {
            case INPUT_PHASE.UP:
            switch( pInput)
            {
                // Escape closes the gate on key release, the same flow event used by the quit
                // button.
                case INPUT_TYPE.INPUT_ESCAPE:
                ConstantsApp.dispatchFlowEvent(FLOW.FLOW_CLOSE_AGE_GATE);
                break;
            }
            break;
        }
    }
}
