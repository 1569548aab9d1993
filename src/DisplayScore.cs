/*
 * Shows the running score as text and a floating popup for big score events. The constructor picks
 * a green or yellow font from the shared planet value and starts the popup hidden. _onScore passes
 * each event's score to the shared FLOAT_SCORE value and replays the popup. update polls
 * FLOAT_SCORE every frame and rewrites the counter text only when the value changes. Event
 * listeners are attached and detached through the base class hooks.
 */
using UnityEngine;

public class DisplayScore : DisplayBase
{
	// skins
	private TextElement	_text;
	private TextElement	_floatScoreText;
	
	// data
	private WMData<PROPERTY>	_scoreTarget;
	/// <summary>
	/// Starts at 0, so the counter text is first rewritten only once the shared score differs from
	/// 0; the initial "0" text covers the case before that.
	/// </summary>
	private float _lastScore;
	
	/// <summary>
	/// Heads-up score counter. Reads the shared score from RalnoTec each frame and shows a floating
	/// popup for each big score event.
	/// </summary>
	public DisplayScore(WMTweener pTween)
		: base (pTween, ASSET.NONE, "DisplayScore", -ConstantsApp.STAGE_CENTER_X, -ConstantsApp.STAGE_CENTER_Y, 0f, 0f, 0f, 0f, 1f, 0f, 0f, 0f)
	{
		_root.layer = 8;

		FONT font = FONT.MilesFontGreen;
		// A planet value of 2 switches both texts to the yellow font; any other value keeps green.
		if (RalnoTec.instance.getInt(CLOUD.INT_PLANET) == 2)
		{
			font = FONT.MilesFontYellow;
		}

		_text = addElement(new TextElement(""+0, font, TextAnchor.MiddleLeft, 0, 0f, 0, 20, 38, 0f, 0f, 0f, 0f, .25f, 0f, 0f, 0f));
		
		_floatScoreText = addElement(new TextElement("0", font, TextAnchor.MiddleCenter, 0, 0f, 0, 0, 0, 0f, 0f, 0f, 0f, 1f, 0f, 0f, 0f));
		_floatScoreText.renderable.alpha = 0f;

		// data
		_scoreTarget = new WMData<PROPERTY>();
		_scoreTarget.setFloat(PROPERTY.x, 0f);
	}
	
	override protected void _initData()
	{
	}

	override public void dispose()
	{
		_text = null;
		
		_scoreTarget.dispose();
		_scoreTarget = null;

		_floatScoreText = null;
		
		base.dispose();
	}
	
	override protected void _addEventListeners()
	{
		RalnoTec.instance.dispatcher.addEventListener(EVENT.EVENT_SCORE_BIG, _onScore);
	}

	override protected void _removeEventListeners()
	{
		RalnoTec.instance.dispatcher.removeEventListener(EVENT.EVENT_SCORE_BIG, _onScore);
	}

	void _onScore(WMEvent pEvent)
	{
		float score = pEvent.data.getFloat("score");
		// Each event puts the popup back at x 250, y STAGE_CENTER_Y - 100 with full alpha, so a
		// later event starts it again from the same place.
		_floatScoreText.pos.to(250f, (ConstantsApp.STAGE_CENTER_Y - 100f), 0f);
		_floatScoreText.setText(""+score);
		_floatScoreText.renderable.alpha = 1f;

		RalnoTec.instance.modifyFloat(CLOUD.FLOAT_SCORE, score);

		// Both tweens last 1.25 s, so the popup fades out while it rises 100 units to
		// STAGE_CENTER_Y - 200.
		_tween.tween(_floatScoreText.renderable, 1.25f, WMTweener.dict(PROPERTY.alpha, 0), true, "", 0f, "def");
		_tween.tween(_floatScoreText.pos, 1.25f, WMTweener.dict(PROPERTY.y, (ConstantsApp.STAGE_CENTER_Y - 200f)), true, "", 0f, "def")
			.onComplete((object[] pParams ) => { });
	}
	
	override protected void _refresh()
	{
		// Moves _scoreTarget's x linearly to the current shared score over 0.5 s.
		_tween.tween(_scoreTarget, 0.5f, WMTweener.dict(PROPERTY.x, RalnoTec.instance.getFloat(CLOUD.FLOAT_SCORE)), true, "linear", 0f, "def");
	}

	private void _tweenStepTwo(params object[] pParams)
	{
	}
	
	override protected CLOUD _updateValue()
	{
		return CLOUD.FLOAT_SCORE;
	}
	
	override public void update(float dt)
	{
		base.update(dt);
		
		float score = RalnoTec.instance.getFloat(CLOUD.FLOAT_SCORE);
		// Skips setText on frames where the shared score has not changed.
		if (score != _lastScore)
		{
			_text.setText(score.ToString());
			_lastScore = score;
		}
	}
}
