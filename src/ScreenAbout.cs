/*
 * Builds an about screen whose main tray holds three alternative panels (linked apps, credits and
 * a referral prompt) plus a row of tab buttons and a quit button. _aboutState records which panel
 * is current. _setAboutState bounces the old panel out, and that tween's completion hides it and
 * bounces in the panel for whatever state is stored by then. Every panel button's click handler
 * first checks that the screen is on top, open and showing that button's panel. Outbound links are
 * written to a cloud string before the leave-confirm flow event is dispatched.
 */
using System;
using UnityEngine;

public class ScreenAbout : ScreenBase
{
	private Element _bg;
	private Element _tray;
	
	private ButtonBase _backButton;
	private Element _buttonTray;
	
	/// <summary>
	/// The panel that is current or is being tweened in. It changes as soon as a switch starts,
	/// before any tween finishes.
	/// </summary>
	private ABOUT_STATE _aboutState;

	private Element _connectTray;
	private Element _creditTray;
	private Element _referralTray;
	private ButtonBase _emailCapture;

	public ScreenAbout(SCREEN pId) : base(pId)
	{}

	protected override void _buildScreen()
	{
		DMOHelper.pageView("about");

		// Starts on the linked-apps panel because it is the only panel left visible; the credits
		// and referral panels are hidden further down.
		_aboutState = ABOUT_STATE.ABOUT_ADS;
		
		// BG
		_bg = addElement(new Element(ASSET.questcom_bg_half,"",0f,0f,5f,0f,0f,0f,1.01f,0f,0f,0f));
		// Starts transparent so that _openScreen can fade it in to full alpha.
		_bg.renderable.alpha = 0f;
		
		// MAIN TRAY
		_tray = addElement(new Element(ASSET.mm_info_backing,"",0f,0f));
		ButtonBase button = null;
		
		// CONNECT APPS TRAY
		_connectTray = _tray.addElement(new Element(ASSET.NONE,"connecttray",0f,0f));
		// diffY shifts every element in this panel by the same amount, so the text/button pairs
		// keep their spacing: -35 + (-100) = -135 for text, 50 + (-100) = -50 for buttons.
		float diffY = 0f;
		//Questside existence is limiting the size of this screen so it's not tabbable as it should be.
		//Temporarily move everything up.
		diffY = -100f;
		_connectTray.addElement(new TextLocalized("about_try_apps",FONT.MilesFontYellow, TextAnchor.MiddleCenter,0,0f,0,-120f, -35f + diffY,-1f,0f,0f,0f,0.25f,0f,0f,0f));

		// The second constructor argument is the link this button carries;
		// _onButtonConnectAppClick reads it back from the event data under "data".
		button = _connectTray.addElement(new ButtonBase(_tween,"https://control.kochava.com/v1/cpi/click?campaign_id=YOUR_CAMPAIGN_ID_1&network_id=468&device_id=device_id&site_id=miles-from-tomorrow", ASSET.mm_connect_app_bh6_2014,"",-200f, 50f + diffY,-1f,0f,0f,0f,0.5f,0f,0f,0f));
		button.dispatcher.addEventListener(EVENT.CLICK, _onButtonConnectAppClick);
		button = _connectTray.addElement(new ButtonBase(_tween,"https://control.kochava.com/v1/cpi/click?campaign_id=YOUR_CAMPAIGN_ID_2&network_id=468&device_id=device_id&site_id=miles-from-tomorrow", ASSET.mm_connect_app_olaf_adventures,"",-50f, 50f + diffY,-1f,0f,0f,0f,0.5f,0f,0f,0f));
		button.dispatcher.addEventListener(EVENT.CLICK, _onButtonConnectAppClick);
		_connectTray.addElement(new TextLocalized("about_share",FONT.MilesFontYellow, TextAnchor.MiddleCenter,0,0f,0,150f, -35f + diffY,-1f,0f,0f,0f,0.25f,0f,0f,0f));
		button = _connectTray.addElement(new ButtonBase(_tween,"string 3", ASSET.mm_connect_app_thisapp,"",150f, 50f + diffY,-1f,0f,0f,0f,0.5f,0f,0f,0f));
		button.dispatcher.addEventListener(EVENT.CLICK, _onButtonConnectAppClick);
		
		// CREDITS TRAY
		_creditTray = _tray.addElement(new Element(ASSET.NONE,"aredittray",0f,0f));
		_creditTray.addElement(new TextLocalized("about_publisher",FONT.MilesFontYellow, TextAnchor.MiddleCenter,0,0f,0,-125f,-200f,-1f,0f,0f,0f,0.25f,0f,0f,0f));
		_creditTray.addElement(new Element(ASSET.mm_credits_cytera,"",-130f,-145f,-1f,0f,0f,0f,0.5f,0f,0f,0f));
		_creditTray.addElement(new TextLocalized("about_developer",FONT.MilesFontYellow, TextAnchor.MiddleCenter,0,0f,0,125f,-200f,-1f,0f,0f,0f,0.25f,0f,0f,0f));
		_creditTray.addElement(new Element(ASSET.mm_credits_mimetia,"",130f,-145f,-1f,0f,0f,0f,0.5f,0f,0f,0f));
		_creditTray.addElement(new TextLocalized("about_voice_credits",FONT.MilesFontYellow, TextAnchor.MiddleCenter,0,0f,0,0f,-50f,-1f,0f,0f,0f,0.25f,0f,0f,0f));
		_creditTray.addElement(new TextLocalized("about_version",FONT.MilesFontYellow, TextAnchor.MiddleRight,0,0f,0,0f,10f,-1f,0f,0f,0f,0.2f,0f,0f,0f));
		_creditTray.addElement(new TextElement(ConstantsApp.VERSION_STRING,FONT.MilesFontYellow, TextAnchor.MiddleLeft,0,0f,0,10f,10f,-1f,0f,0f,0f,0.2f,0f,0f,0f ));
		_creditTray.addElement(new TextLocalized("about_copyright",FONT.MilesFontYellow, TextAnchor.MiddleCenter,0,0f,0,0f,49f,-1f,0f,0f,0f,0.2f,0f,0f,0f ));

		button = _creditTray.addElement(new ButtonBase(_tween,null, ASSET.mm_end_skip,"",-100f,90f,0f,0f,0f,0f,0.5f,0f,0f,0f));
		button.addElement(new TextLocalized("about_terms",FONT.MilesFontGreen, TextAnchor.MiddleCenter,0,0f,0,-5f,0f,-1f,0f,0f,0f,0.4f,0f,0f,0f ));
		button.dispatcher.addEventListener(EVENT.CLICK, _onButtonTOSClick);
		button = _creditTray.addElement(new ButtonBase(_tween,null, ASSET.mm_end_skip,"",100f,90f,0f,0f,0f,0f,0.5f,0f,0f,0f));
		button.addElement(new TextLocalized("about_privacy",FONT.MilesFontGreen, TextAnchor.MiddleCenter,0,0f,0,-5f,0f,-1f,0f,0f,0f,0.4f,0f,0f,0f ));
		button.dispatcher.addEventListener(EVENT.CLICK, _onButtonPrivacyClick);
		// The credits panel begins hidden; _tweenInNewState shows it only when the state becomes
		// ABOUT_CREDITS.
		_creditTray.renderable.visible = false;

		// REFERRAL TRAY
		_referralTray = _tray.addElement(new Element(ASSET.NONE, "referraltray",0f,0f));
		_referralTray.addElement(new TextLocalized("about_redirect",FONT.MilesFontYellow, TextAnchor.MiddleCenter,0,0f,0,0f,-160f,-1f,0f,0f,0f,0.5f,0f,0f,0f));
		_referralTray.addElement(new TextLocalized("about_continue",FONT.MilesFontYellow, TextAnchor.MiddleCenter,0,0f,0,0f,-50f,-1f,0f,0f,0f,0.5f,0f,0f,0f));
		button = _referralTray.addElement(new ButtonBase(_tween,null, ASSET.mm_cytera_yes,"",-100f,40f));
		button.dispatcher.addEventListener(EVENT.CLICK, _onButtonRefferalYesClick);
		button = _referralTray.addElement(new ButtonBase(_tween,null, ASSET.mm_cytera_no,"",100f,40f));
		button.dispatcher.addEventListener(EVENT.CLICK, _onButtonRefferalNoClick);
		// Clearing the local reference leaves the buttons in place; they stay owned by their
		// parent panels.
		button = null;
		_referralTray.renderable.visible = false;
		
		// EXIT BUTTON
		_backButton = _tray.addElement(new ButtonBase(_tween,null, ASSET.mm_info_quit,"",340f,-245f));
		_backButton.dispatcher.addEventListener(EVENT.CLICK, _onButtonSkipClick);
		
		// MENU BUTTONS
		float sepX = 200f;
		float posY = 218f;
		_buttonTray = _tray.addElement(new Element(ASSET.NONE,"buttontray",0f,0f));
		
		// The connect and credits tabs are added only when IsIOSBuild is true. On a build where
		// that is false and IsAmazonBuild is also false, only the referral tab appears.
		if( MimetiaSettings.IsIOSBuild() )
		{
			_addTabButton(-sepX, posY,_onButtonConnectClick,"about_connect",ASSET.NONE);		// CONNECT
			_addTabButton(0f, posY, _onButtonCreditsClick,"about_credits", ASSET.NONE);			// CREDITS
		}

		//DISABLE CYTERA REFERRAL REDIRECT BUTTON FOR AMAZON BUILDS
		if( !MimetiaSettings.IsAmazonBuild() )
		{
			_addTabButton(sepX, posY, _onReferralButtonClick,"",ASSET.mm_info_cytera_tab );			// REDIRECT CYTERA
		}

		//DISABLE LINKING TO CONNECT FOLDER PAGE FOR GOOGLE AND AMAZON BUILDS
		if( MimetiaSettings.IsGoogleBuild() || MimetiaSettings.IsAmazonBuild() )
		{
			// The linked-apps panel is made transparent rather than hidden, and the state switch
			// that follows tweens it out and brings in credits. As a result, these builds open on
			// the credits panel.
			_connectTray.renderable.alpha = 0f;
			_setAboutState(ABOUT_STATE.ABOUT_CREDITS);
		}
		// Subscribes to a dispatcher that belongs to RalnoTec.instance, not to this screen;
		// dispose removes this listener.
		RalnoTec.instance.dispatcher.addEventListener(EVENT.EVENT_DISABLE_EMAIL_CAPTURE, _onEventDisableEmailCapture);
	}

	/// <summary>
	/// Adds one tab to _buttonTray. A non-empty pText gets a localized label and takes precedence
	/// over pAsset. With an empty pText and ASSET.NONE, the tab is left bare.
	/// </summary>
	private void _addTabButton(float pX, float pY, WMEventDispatcher.EventDelegate pDelegate, string pText, ASSET pAsset)
	{
		ButtonBase button  = _buttonTray.addElement(new ButtonBase(_tween,null,ASSET.mm_info_tab,"", pX, pY, -2f));
		button.dispatcher.addEventListener( EVENT.CLICK, pDelegate);
		if (pText != "")
		{
			button.addElement(new TextLocalized(pText,FONT.MilesFontGreen,TextAnchor.MiddleCenter,0,0f,0,0f,0f,-1f,0f,0f,0f,0.45f,0f,0f,0f));
		}
		else if( pAsset != ASSET.NONE)
		{
			button.addElement(new Element(pAsset,"",0f,0f));
		}
	}
    
    public override void dispose()
    {
        base.dispose();
        
        // Unhooking is needed because the dispatcher belongs to a shared instance; without this,
        // it would keep calling into this screen after disposal.
        RalnoTec.instance.dispatcher.removeEventListener(EVENT.EVENT_DISABLE_EMAIL_CAPTURE, _onEventDisableEmailCapture);
        _bg = null;
        _tray = null;
        
        _backButton = null;
    }
	
	/// <summary>
	/// Switches panels in two tween stages. Example: from ABOUT_ADS to ABOUT_CREDITS, the
	/// linked-apps panel bounces out; its completion runs _hideConnect, which hides it, and
	/// _tweenInNewState then reads ABOUT_CREDITS and bounces the credits panel in. Asking for the
	/// current state returns at once, so clicking the active tab does nothing.
	/// </summary>
	private void _setAboutState( ABOUT_STATE pNewState)
	{
		if( _aboutState == pNewState)
		{return;}
		
		switch( _aboutState)
		{
				case ABOUT_STATE.ABOUT_ADS:	WMTweenUtils.easeBounceOut(_connectTray,_tween, false).onComplete(_hideConnect);break;
				case ABOUT_STATE.ABOUT_CREDITS:	WMTweenUtils.easeBounceOut(_creditTray,_tween, false).onComplete(_hideCredit);break;
				case ABOUT_STATE.ABOUT_REFFERAL:	WMTweenUtils.easeBounceOut(_referralTray,_tween, false).onComplete(_hideRefferal);break;
		}
		// The state is stored before the out-tween completes, because the completion callback
		// reads _aboutState to pick the panel to show.
		_aboutState = pNewState;
		if( !_buttonTray.renderable.visible)
		{
			WMTweenUtils.easeBounceIn(_buttonTray, _tween);
		}
	}
	
	private void _hideCredit(params object[] pParams)
	{
		_creditTray.renderable.visible = false;
		_tweenInNewState();
	}
	private void _hideConnect(params object[] pParams)
	{
		_connectTray.renderable.visible = false;
		_tweenInNewState();
	}
	private void _hideRefferal(params object[] pParams)
	{
		_referralTray.renderable.visible = false;
		_tweenInNewState();
	}	
	
	/// <summary>
	/// Picks the panel from the state stored when this runs, not the state that started the
	/// transition.
	/// </summary>
	private void _tweenInNewState()
	{
		switch( _aboutState)
		{
			case ABOUT_STATE.ABOUT_ADS:	WMTweenUtils.easeBounceIn(_connectTray,_tween);break;
			case ABOUT_STATE.ABOUT_CREDITS:	WMTweenUtils.easeBounceIn(_creditTray,_tween);break;
			case ABOUT_STATE.ABOUT_REFFERAL:	WMTweenUtils.easeBounceIn(_referralTray,_tween);break;
		}
	}
    
    protected override void _openScreen()
    {
        RalnoTec.instance.sound.playClip("screen_open");
        // The background fade (0.15 s) and the tray bounce are both started here; _onOpenComplete
        // runs when the bounce finishes.
        _tween.tween(_bg.renderable, 0.15f, WMTweener.dict(PROPERTY.alpha, 1), true);
        WMTweenUtils.easeBounceIn(_tray, _tween).onComplete(_onOpenComplete);
    }
    
    protected override void _closeScreen()
    {
        RalnoTec.instance.sound.playClip("screen_close");
        // Closing fades the background over 0.25 s, longer than the 0.15 s fade on opening.
        _tween.tween(_bg.renderable, 0.25f, WMTweener.dict(PROPERTY.alpha, 0), true);
        WMTweenUtils.easeBounceOut(_tray, _tween).onComplete(_onCloseComplete);
    }

    private void _onButtonConnectAppClick(WMEvent pEvent)
    {
		// Buttons on hidden panels still exist, so the _aboutState check keeps this handler
		// limited to clicks while the linked-apps panel is current.
		if( !_isOnTop || _state != SCREEN_STATE.OPEN || _aboutState != ABOUT_STATE.ABOUT_ADS)
		{return;}
		// The link travels only through CLOUD.STRING_LEAVE_APP_URL; the flow event that follows
		// carries no data of its own.
		RalnoTec.instance.setString(CLOUD.STRING_LEAVE_APP_URL, pEvent.data.getString("data"));
		ConstantsApp.dispatchFlowEvent( FLOW.FLOW_OPEN_LEAVE_CONFIRM);
    }
    
    private void _onButtonTOSClick(WMEvent pEvent)
    {
		if( !_isOnTop || _state != SCREEN_STATE.OPEN || _aboutState != ABOUT_STATE.ABOUT_CREDITS)
		{return;}
		// Logs the navigation first, then follows the same cloud-string-then-flow-event order as
		// the other outbound links.
		DMOHelper.navigationAction("terms_of_service","about","external_url","http://terms.example");
		RalnoTec.instance.setString(CLOUD.STRING_LEAVE_APP_URL, "http://terms.example");
		ConstantsApp.dispatchFlowEvent( FLOW.FLOW_OPEN_LEAVE_CONFIRM);
    }
    private void _onButtonPrivacyClick(WMEvent pEvent)
    {
		if( !_isOnTop || _state != SCREEN_STATE.OPEN || _aboutState != ABOUT_STATE.ABOUT_CREDITS)
		{return;}
		DMOHelper.navigationAction("privacy_policy","about","external_url","http://privacy.example");
		RalnoTec.instance.setString(CLOUD.STRING_LEAVE_APP_URL, "http://privacy.example");
		ConstantsApp.dispatchFlowEvent( FLOW.FLOW_OPEN_LEAVE_CONFIRM);
    }
    private void _onButtonEmailCaptureClick(WMEvent pEvent)
    {
		if( !_isOnTop || _state != SCREEN_STATE.OPEN || _aboutState != ABOUT_STATE.ABOUT_ADS)
		{return;}
		DMOHelper.navigationAction("email_capture","about","email_capture","");
		NativeBridge.OpenEmailCapture();
    }
	private void _onButtonRefferalYesClick(WMEvent pEvent)
	{
		// Accepts input only while the referral panel is current, which blocks repeat clicks once
		// a switch away has begun.
		if( !_isOnTop || _state != SCREEN_STATE.OPEN || _aboutState != ABOUT_STATE.ABOUT_REFFERAL)
		{return;}
		
		//DISABLE CONNECT SIDE OF DMO SCREEN FOR GOOGLE AND AMAZON BUILDS
		if( MimetiaSettings.IsGoogleBuild() || MimetiaSettings.IsAmazonBuild() )
		{
			_connectTray.renderable.alpha = 0f;
			_setAboutState(ABOUT_STATE.ABOUT_CREDITS);
		}
		else
		{
			_setAboutState(ABOUT_STATE.ABOUT_ADS);
		}
		// The native referral is opened after the panel switch has already started.
		NativeBridge.OpenReferral();
	}
	/// <summary>
	/// Does the same as the Yes handler but opens nothing natively.
	/// </summary>
	private void _onButtonRefferalNoClick(WMEvent pEvent)
	{
		if( !_isOnTop || _state != SCREEN_STATE.OPEN || _aboutState != ABOUT_STATE.ABOUT_REFFERAL)
		{return;}
		
		//DISABLE CONNECT SIDE OF DMO SCREEN FOR GOOGLE AND AMAZON BUILDS
		if( MimetiaSettings.IsGoogleBuild() || MimetiaSettings.IsAmazonBuild() )
		{
			_connectTray.renderable.alpha = 0f;
			_setAboutState(ABOUT_STATE.ABOUT_CREDITS);
		}
		else
		{
			_setAboutState(ABOUT_STATE.ABOUT_ADS);
		}
	}
    private void _onButtonSkipClick(WMEvent pEvent)
    {
		if( !_isOnTop || _state != SCREEN_STATE.OPEN)
		{return;}
        ConstantsApp.dispatchFlowEvent(FLOW.FLOW_CLOSE_ABOUT);
    }
	/// <summary>
	/// The tab handlers do not check _aboutState; _setAboutState itself ignores a request for the
	/// state already current.
	/// </summary>
	private void _onButtonConnectClick(WMEvent pEvent)
	{
		if( !_isOnTop || !_state.Equals(  SCREEN_STATE.OPEN))
		{return;}
		_setAboutState(ABOUT_STATE.ABOUT_ADS);
	}
	private void _onButtonCreditsClick(WMEvent pEvent)
	{
		if( !_isOnTop || !_state.Equals(  SCREEN_STATE.OPEN))
		{return;}
		_setAboutState(ABOUT_STATE.ABOUT_CREDITS);
	}
	private void _onReferralButtonClick(WMEvent pEvent)
	{
		if( !_isOnTop || !_state.Equals( SCREEN_STATE.OPEN))
		{return;}
		_setAboutState(ABOUT_STATE.ABOUT_REFFERAL);
	}
	private void _onEventDisableEmailCapture(WMEvent pEvent)
	{
		_emailCapture.disable();
		_emailCapture.renderable.alpha = 0.5f;
		RalnoTec.instance.setBool( CLOUD.BOOL_DISABLE_EMAIL_CAPTURE, true);
	}
    
    /// <summary>
    /// Escape closes the screen on key release. Unlike the quit button, this path checks only
    /// _isOnTop, not whether the screen is open.
    /// </summary>
    protected override void _onEventInput(INPUT_TYPE pInput, INPUT_PHASE pPhase, WMPointer pPointer)
    {
        if( !_isOnTop)
        {return;}
        
        switch( pPhase)
        {
            case INPUT_PHASE.UP:
            switch( pInput)
            {
                case INPUT_TYPE.INPUT_ESCAPE:
                ConstantsApp.dispatchFlowEvent(FLOW.FLOW_CLOSE_ABOUT);
                break;
            }
            break;
        }
    }

	/// <summary>
	/// The three panel states; _setAboutState and _tweenInNewState each map them to _connectTray,
	/// _creditTray and _referralTray.
	/// </summary>
	private enum ABOUT_STATE
	{
		ABOUT_ADS = 0,
		ABOUT_CREDITS = 1,
		ABOUT_REFFERAL = 2,
	}
}
