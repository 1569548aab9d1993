using UnityEngine;
using UnityEngine;

public class DisplayLives : DisplayBase
{
	private const float _TWEEN_IN_DELAY = 0.2f;
	
	private Element _bar;
	private float _displayHealth;
	private float _maxHealth;
	private float _targetX;

	/// <summary>
	/// Health bar that waits off stage on the left and slides in to pX when the player's hp
	/// changes.
	/// </summary>
	public DisplayLives(float pX, float pY, WMTweener pTween) : base(pTween, ASSET.NONE, "DisplayLives", -ConstantsApp.STAGE_WIDTH, pY)
	{
		_root.layer = 8;

		// Full health is the 4 hp that World gives the player at the start of each level.
		_maxHealth = 4;
		_targetX = pX;

		addElement(new Element(ASSET.mm_hud_health_frame, string.Empty));
		_bar = addElement(new Element(ASSET.mm_hud_health_fill, string.Empty, 0, 0, -1));
	}

	protected override void _initData ()
	{
	}

	public override void dispose ()
	{
		_tween = null;
		
		base.dispose ();
	}

	protected override void _refresh ()
	{
		// Health as a fraction clamped to 0..1; 3 hp of 5 gives 0.6.
		_displayHealth =  Mathf.Clamp(RalnoTec.instance.getInt( CLOUD.INT_PLAYER_HP ) / _maxHealth, 0 , 1);
		// First of three chained tweens: slide in, then scale the bar, then maybe slide out.
		_tween.tween(_pos, _TWEEN_IN_DELAY, WMTweener.dict(new object[] { PROPERTY.x, _targetX}), true, "easeOut", 0, "def").onComplete(_tweenStepTwo);
	}

	private void _tweenStepTwo (params object[] pParams)
	{
		_tween.tween(_bar.renderable , 0.15f, WMTweener.dict(new object[] {PROPERTY.scaleX, _displayHealth}), true, "easeOut", 0.1f,  "def").onComplete(_tweenStepThree);
	}
	
	private void _tweenStepThree (params object[] pParams)
	{
		Debug.Log ("HEALTH " + _displayHealth + " / " + _maxHealth);
		// Slides off stage after 1.5s only when health is at least half; below that the bar stays
		// shown.
		if(_displayHealth >= 0.5f)
		{
			_tween.tween(_pos, _TWEEN_IN_DELAY, WMTweener.dict(new object[] { PROPERTY.x, -ConstantsApp.STAGE_WIDTH }), true, "easeIn", 1.5f, "def");
		}
	}
	
	protected override CLOUD _updateValue ()
	{
		return CLOUD.INT_PLAYER_HP;
	}
}
