/*
 * Runs the end-of-game score comparison. The constructor loads the saved score for this level,
 * gets a score to beat from the leaderboard, and picks localized keys for a heading and two
 * label/value rows. start counts _scoreTarget's x up to the final score, and update writes its
 * floored value each frame. When the count finishes, a beaten target triggers a voice line and an
 * animation: the new score replaces the target value, the target row pulses, the player's own row
 * fades and the heading flickers. Every path ends with a 1 s timer and then _onComplete.
 */
using UnityEngine;

public class EndGameSegmentCCScore : EndGameSegment
{
	// elements
	private Element _hiScoreContainer;
	
	private Element _scoreContainer;
	private TextElement _newHighScoreText;
	private TextElement _scoreLabel;
	private TextElement _scoreText;
	private WMData<PROPERTY>	_scoreTarget;
	
	private TextElement _hiScoreText;
	private TextElement _highScoreLabel;
	
	private bool _newHiScore;
	
	public EndGameSegmentCCScore(int pState, WMTweener pTween, EndGameSegmentComplete pComplete)
	: base("MissionScore", pState, pTween, pComplete)
	{
		_root.layer = 8;
		
		// The saved SPACE_SIM score for the current level decides which leaderboard entry is shown
		// as the target.
		int score = SaveData.instance.getLevelScore(RalnoTec.instance.getInt(CLOUD.INT_GAME_LEVEL), PLANET.SPACE_SIM);
		ScoreToBeat scoretoBeat = MissionSelectLeadearboard.getScoreToBeat(score);
		
		float scale = 0.45f;
		float textOffset = 0;
		
		_newHiScore = false;
		
		textOffset = 40f;
		
		string vo = string.Empty;
		
		// if you beat it, dispay that first (you need to parse out the characters name and see what they say)
		if (RalnoTec.instance.getFloat(CLOUD.FLOAT_SCORE) > scoretoBeat.score)
		{
			_newHiScore = true;
			
			// The key is built from the entry's name; a MILES entry uses the fixed key
			// eg_beat_your_score instead.
			vo = "eg_you_beat_" + scoretoBeat.name;
			switch(scoretoBeat.player)
			{
				case LEADERBOARD_PLAYER.MILES:
					vo = "eg_beat_your_score";
					break;
			}
		}
		else
		{
			vo = "eg_score_to_beat";
		}
		
		_newHighScoreText = addElement(new TextLocalized(vo, FONT.MilesFontGreen, TextAnchor.MiddleCenter, 0, 0, 0, 0, -70, -1, 0, 0, 0, scale, 0f, 0f, 0f));
		
		// Labels are right-anchored and values left-anchored at this same x of 50, so each pair
		// meets at that point.
		float textHorizontalOffset = 50f;
		
		// make container
		_scoreContainer = addElement(new Element(ASSET.NONE, "scorecontainer", 0, 0, -1, 0, 0, 0, 1f, 0f, 0f, 0f));
		
		// textOffset is 40, so the target row sits at y 0 and the player's own row at y 70 inside
		// its container.
		_hiScoreContainer = addElement(new Element(ASSET.NONE, "hiscorecontainer", 0, textOffset - 40f, -1, 0, 0, 0, 1f, 0f, 0f, 0f));
		
		// The target row's label follows the same rule: eg_old_score for MILES, otherwise
		// "eg_score_" plus the entry's name.
		if (scoretoBeat.player == LEADERBOARD_PLAYER.MILES)
		{
			vo = "eg_old_score";
		}
		else
		{
			vo = "eg_score_" + scoretoBeat.name;
		}
		_highScoreLabel = _hiScoreContainer.addElement(new TextLocalized(vo, FONT.MilesFontYellow, TextAnchor.MiddleRight, 0, 0, 0, textHorizontalOffset, 0, 0, 0, 0, 0, scale, 0f, 0f, 0f));
		_hiScoreText = _hiScoreContainer.addElement(new TextElement("" + scoretoBeat.score, FONT.MilesFontYellow, TextAnchor.MiddleLeft, 0, 0, 0, textHorizontalOffset, 0, 0, 0, 0, 0, scale, 0f, 0f, 0f));
		
		_scoreLabel = _scoreContainer.addElement(new TextLocalized("eg_your_score", FONT.MilesFontGreen, TextAnchor.MiddleRight, 0, 0, 0, textHorizontalOffset, textOffset + 30f, -1, 0, 0, 0, scale, 0f, 0f, 0f));
		_scoreText = _scoreContainer.addElement(new TextElement(string.Empty, FONT.MilesFontGreen, TextAnchor.MiddleLeft, 0, 0, 0, textHorizontalOffset, textOffset + 30f, -1, 0, 0, 0, scale, 0f, 0f, 0f));
		
		// data
		_scoreTarget = new WMData<PROPERTY>();
		// x starts at 0, so the count-up begins from zero.
		_scoreTarget.setFloat(PROPERTY.x, 0f);
	}
	
	override public void dispose()
	{
		_newHighScoreText = null;
		
		_scoreLabel = null;
		_scoreText = null;
		
		_scoreTarget.dispose();
		_scoreTarget = null;
		
		_hiScoreContainer = null;
		_highScoreLabel = null;
		_hiScoreText = null;

		_scoreContainer = null;
		
		base.dispose();
	}
	
	override public void start()
	{
		// After a 0.5 s delay it counts for 0.8 s with easeOut, so _onTweenComplete runs about 1.3
		// s after start.
		_tween.tween(_scoreTarget, 0.8f, WMTweener.dict(PROPERTY.x, RalnoTec.instance.getFloat(CLOUD.FLOAT_SCORE)), true, "easeOut", 0.5f, "def")
			.onComplete( _onTweenComplete );
	}
	
	void _onTweenComplete(params object[] pParams )
	{
		// if new high score, do some flair
		if (_newHiScore)
		{
			RalnoTec.instance.sound.playVO("vo_end_mission_beat_high_score", 1f, false);

			// The target row now shows the player's new score.
			_hiScoreText.setText(string.Empty + RalnoTec.instance.getFloat(CLOUD.FLOAT_SCORE));

			// Pulses the target container to 1.2 scale and back to 1.
			_tween.tween(_hiScoreContainer.renderable, 0.2f, WMTweener.dict(PROPERTY.scaleX, 1.2f, PROPERTY.scaleY, 1.2f), true, "easeOut", 0f, "def");
			_tween.tween(_hiScoreContainer.renderable, 0.25f, WMTweener.dict(PROPERTY.scaleX, 1f, PROPERTY.scaleY, 1f), false, "easeIn", 0.1f, "def");

			_tween.tween(_scoreLabel.renderable, 0.25f, WMTweener.dict(PROPERTY.alpha, 0), true, "easeIn", 0.1f, "def");
			_tween.tween(_scoreText.renderable, 0.25f, WMTweener.dict(PROPERTY.alpha, 0), true, "easeIn", 0.1f, "def");
			
			// After a 0.35 s delay the player's own row moves to y 60 while its texts fade out.
			_tween.tween(_scoreContainer.pos, 0.2f, WMTweener.dict(PROPERTY.y, 60f), true, "quad", 0.35f, "def");
			
			// The heading grows to 0.7 scale and flickers its alpha between 0.5 and 1; the last
			// flicker tween leads on to _hiScoreComplete.
			_tween.tween(_newHighScoreText.renderable, 0.1f, WMTweener.dict(PROPERTY.scaleX, 0.7f, PROPERTY.scaleY, 0.7f, PROPERTY.alpha, 1f), true, "blastOut", 0.5f, "def");
			_tween.tween(_newHighScoreText.renderable, 0.05f, WMTweener.dict(PROPERTY.alpha, 0.5f), false, "easeOut", 0f, "def");
			_tween.tween(_newHighScoreText.renderable, 0.05f, WMTweener.dict(PROPERTY.alpha, 1f), false, "easeOut", 0f, "def");
			_tween.tween(_newHighScoreText.renderable, 0.05f, WMTweener.dict(PROPERTY.alpha, 0.5f), false, "easeOut", 0f, "def");
			_tween.tween(_newHighScoreText.renderable, 0.1f, WMTweener.dict(PROPERTY.alpha, 1f), false, "easeOut", 0f, "def")
				.onComplete( _hiScoreComplete );
		}
		// if no new high score, just end
		else
		{
			_tween.timer(1f, 0f)
				.onComplete( _onComplete );
		}
	}
	
	/// <summary>
	/// Waits 1 s after the animation, so both outcomes end with the same pause.
	/// </summary>
	private void _hiScoreComplete(params object[] pParams)
	{
		_tween.timer(1f, 0f)
			.onComplete( _onComplete );
	}
	
	override public void update(float dt)
	{
		base.update(dt);
		
		// set score text
		_scoreText.setText( ""+Mathf.Floor(_scoreTarget.getFloat(PROPERTY.x)) );
	}
}
