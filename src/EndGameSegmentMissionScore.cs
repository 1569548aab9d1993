/*
 * Shows the end-of-mission score panel. The constructor reads this run's score and the saved best
 * for the current level and planet, then lays out a high-score row above a score row and a hidden
 * "new high score" banner. start tweens the x value of a data holder from 0 up to the player's
 * score, and update writes that value, floored, into the score text every frame, so the counter
 * rolls up. When the roll-up ends and the best was beaten, a voice line plays, the high-score row
 * takes the new value and the banner flashes in. In every case a one-second timer then calls
 * _onComplete to end the segment.
 */
using UnityEngine;

public class EndGameSegmentMissionScore : EndGameSegment
{
	private Element _hiScoreContainer;
	private Element _scoreContainer;
	private TextElement _newHighScoreText;
	private TextElement _hiScoreText;
	private TextElement _highScoreLabel;
	private TextElement _scoreText;
	private TextElement _scoreLabel;
	/// <summary>
	/// Never drawn; its x property is the value the counter reads, so it must exist before start
	/// and is disposed in dispose.
	/// </summary>
	private WMData<PROPERTY> _scoreTarget;
	
	bool _newHiScore;
	float _playerScore;
	
	public EndGameSegmentMissionScore(int pState, WMTweener pTween, EndGameSegment.EndGameSegmentComplete pComplete) : base("MissionScore", pState, pTween, pComplete)
	{
		_root.layer = 8;
		
		// The stored best for the level and planet held in the cloud ints; _playerScore is
		// compared against it below.
		int highScore = SaveData.instance.getLevelScore(RalnoTec.instance.getInt(CLOUD.INT_GAME_LEVEL), (PLANET)RalnoTec.instance.getInt(CLOUD.INT_PLANET));
		float yPos = 0;
		
		_playerScore = RalnoTec.instance.getFloat(CLOUD.FLOAT_SCORE);
		_newHiScore = false;
		
		// New(!)High score
		_newHighScoreText = addElement<TextLocalized>(new TextLocalized("eg_new_hi_score", FONT.MilesFontYellow, TextAnchor.MiddleCenter, 0, 0, 0, 0, -50, -1, 0, 0, 0, 0.7f));
		// The banner starts invisible and at half scale; _onTweenComplete pops it to 0.7 and alpha
		// 1 only on a new high score.
		_newHighScoreText.renderable.alpha = 0;
		_newHighScoreText.renderable.scaleY = _newHighScoreText.renderable.scaleX = 0.5f;
		// The test is strictly greater, so a score of 1200 against a stored 1200 is not a new high
		// score.
		if (_playerScore > highScore)
		{
			_newHiScore = true;
		}
		
		_scoreContainer = addElement(new Element(ASSET.NONE, "scorecontainer", 0, 0, -1, 0, 0, 0, 1));
		// The high-score row sits inside the score container, 40 units above it, while the score
		// row is 30 below. Moving the container later therefore shifts both rows together.
		_hiScoreContainer = _scoreContainer.addElement(new Element(ASSET.NONE, "hiscorecontainer", 0, yPos - 40, -2, 0, 0, 0, 1));
		
		// Top row
		float posX = 50;
		_highScoreLabel = _hiScoreContainer.addElement<TextLocalized>(new TextLocalized("eg_high_score_colon", FONT.MilesFontYellow, TextAnchor.MiddleRight, 0, 0, 0, posX, 0, -1, 0, 0, 0, 0.5f));
		if (highScore == 0)
		{
			_hiScoreText = _hiScoreContainer.addElement<TextElement>(new TextElement("0", FONT.MilesFontYellow, TextAnchor.MiddleLeft, 0, 0, 0, posX, 0f, 0f, 0f, 0f, 0f, 0.7f));
		}
		else
		{
			_hiScoreText = _hiScoreContainer.addElement<TextElement>(new TextElement(highScore.ToString(), FONT.MilesFontYellow, TextAnchor.MiddleLeft, 0, 0, 0, posX, 0f, 0f, 0f, 0f, 0f, 0.7f));
		}
		
		// Score - Bottom row
		_scoreLabel = _scoreContainer.addElement<TextLocalized>(new TextLocalized("eg_score_colon", FONT.MilesFontGreen, TextAnchor.MiddleRight, 0, 0, 0, posX, yPos + 30, -1, 0, 0, 0, 0.5f));
		_scoreText = _scoreContainer.addElement<TextElement>(new TextElement("0", FONT.MilesFontGreen, TextAnchor.MiddleLeft, 0, 0, 0, posX, yPos + 30, -1, 0, 0, 0, 0.7f));
		
		// Starts at 0, so the counter shows 0 until the delayed tween begins.
		_scoreTarget = new WMData<PROPERTY>();
		_scoreTarget.setFloat(PROPERTY.x, 0);
	}
	
	public override void dispose()
	{
		_scoreText = null;
		// Disposed before the reference is dropped, since the tween from start targets it.
		_scoreTarget.dispose();
		_scoreTarget = null;
		  
		_hiScoreContainer = null;
		_hiScoreText = null;
		_highScoreLabel = null;
		_scoreLabel = null;
		_newHighScoreText = null;
		
		base.dispose();
	}
	
	public override void start()
	{
		// After a 0.5 s delay, this eases x from 0 to _playerScore over 0.8 s; _onTweenComplete
		// runs once x lands on the final score.
		_tween.tween(_scoreTarget, 0.8f, WMTweener.dict(new object[] { PROPERTY.x, _playerScore }), true, "easeOut", 0.5f).onComplete(_onTweenComplete);
	}
	
	private void _onTweenComplete(params object[] pParams)
	{
		// Both branches end in a one-second timer that calls _onComplete. The high-score branch
		// starts that timer only after the banner flicker, through _hiScoreComplete.
		if (_newHiScore)
		{
			// get sweet beat that high score!
			RalnoTec.instance.sound.playVO("vo_end_mission_beat_high_score", 1.0f);
			// Replaces the old best with this run's score before the row pulses up to 1.2 and back
			// to 1.
			_hiScoreText.setText(""+_playerScore);
			// scale up the highScore + Update Score text
			_tween.tween(_hiScoreContainer.renderable, 0.2f, WMTweener.dict(new object[] { PROPERTY.scaleX, 1.2f, PROPERTY.scaleY, 1.2f }), true, "easeOut");
			_tween.tween(_hiScoreContainer.renderable, 0.25f, WMTweener.dict(new object[] { PROPERTY.scaleX, 1f, PROPERTY.scaleY, 1f }), false, "easeIn", 0.1f);
			_tween.tween(_scoreLabel.renderable, 0.25f, WMTweener.dict(new object[] { PROPERTY.alpha, 0 }), true, "easeIn", 0.1f);
			_tween.tween(_scoreText.renderable, 0.25f, WMTweener.dict(new object[] { PROPERTY.alpha, 0 }), true, "easeIn", 0.1f);
			// Fades the score row out and slides the whole container to y 60, which brings the
			// high-score row (40 above its container) to about y 20.
			_tween.tween(_scoreContainer.pos, 0.2f, WMTweener.dict(new object[] { PROPERTY.y, 60f}), true, "quad", 0.35f);
			
			// show NEW HIGH SCORE!
			_tween.tween(_newHighScoreText.renderable, 0.1f, WMTweener.dict(new object[] 
			{ 
				PROPERTY.scaleX, 0.7f,
				PROPERTY.scaleY, 0.7f,
				PROPERTY.alpha, 1f
			}), true, "blastOut", 0.5f);
			// These four short alpha steps (0.5, 1, 0.5, 1) make the banner flicker, and the last
			// one carries _hiScoreComplete.
			_tween.tween(_newHighScoreText.renderable, 0.05f, WMTweener.dict(new object[] 
			{
			    PROPERTY.alpha, 0.5f
			}), false, "easeOut");
			_tween.tween(_newHighScoreText.renderable, 0.05f, WMTweener.dict(new object[] 
			{
			    PROPERTY.alpha, 1f
			}), false, "easeOut");
			_tween.tween(_newHighScoreText.renderable, 0.05f, WMTweener.dict(new object[] 
			{
			    PROPERTY.alpha, 0.5f
			}), false, "easeOut");
			_tween.tween(_newHighScoreText.renderable, 0.1f, WMTweener.dict(new object[] 
			{
			    PROPERTY.alpha, 1f
			}), false, "easeOut").onComplete(_hiScoreComplete);
		}
		else
		{
			// No new best, so the panel is simply held for one second before finishing.
			_tween.timer(1.0f).onComplete(_onComplete);
		}
	}
	
	private void _hiScoreComplete(params object[] pParams)
	{
		_tween.timer(1.0f).onComplete(_onComplete);
	}
	
	public override void update(float dt)
	{
		base.update(dt);
		
		// Floors the tweened value so the counter shows whole points; for example, 543.7 becomes
		// "543".
		_scoreText.setText(""+Mathf.Floor(_scoreTarget.getFloat(PROPERTY.x)).ToString());
	}
}
