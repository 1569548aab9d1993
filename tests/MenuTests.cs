// The menu jobs, each through Main and the host's scene: world select, pause menu, options, the
// parents' gate and About, messages, end game and help; then the rules under them. The host has
// clicks and no drags, so planets are browsed with the edge taps, not a swipe.
using System;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test reaches a menu from a fresh Launch, clicks screen positions and presses keys through
/// the runner, then checks the shown scene, the log, PlayerPrefs or the sound state. _worldSelect,
/// _playing and _seeded are the starting points. _icons reads a level button's children, and
/// _shownCode with _type read and enter the parents' code.
/// </summary>
public class MenuTests
{
	[Fact]
	public void WorldSelectShowsProgressBrowsesByEdgeTapsAndEscapesToTheSplash()
	{
		// Progress 5 is complete with three glyphs and 3 is complete with one (2 plus one per
		// glyph), giving three filled stars and one. Level 3 at 0 leaves level 4 locked.
		Launch game = _seeded( "THURIO_progress", "5;3;0;0;0;0;0;0;0", "THURIO_scores", "900;450;0;0;0;0;0;0;0", "SPACE_SIM_progress", "1;0", "SPACE_SIM_scores", "1234;0" );
		Assert.Equal( "mm_missions_1 MilesFontYellow mm_missions_star mm_missions_star mm_missions_star ", _icons( "mm_missions_button_thurio_1" ) );
		Assert.Equal( "mm_missions_2 MilesFontYellow mm_missions_star mm_missions_star_line mm_missions_star_line ", _icons( "mm_missions_button_thurio_2" ) );
		Assert.Equal( "mm_level_lock ", _icons( "mm_missions_button_thurio_4" ) );
		string shown = game.show();
		// The first two saved scores show under their buttons, at x 80 and 262.
		Assert.Contains( "text \"900\" at 80 502", shown );
		Assert.Contains( "text \"450\" at 262 502", shown );
		// 642 463 is the fourth level's button, numbered 3; since it is locked, it logs no press.
		game.run( "click 642 463", "wait 1" );
		Assert.DoesNotContain( "BUTTON 3 PRESSED", game.log );

		// Each tap at the right edge moves on one planet; two taps reach Calandra, whose Buy shows
		// until its unlock flag is set.
		game.run( "click 920 250", "wait 3", "click 920 250", "wait 3" );
		Assert.Contains( "text \"Calandra\"", shown = game.show() );
		Assert.Contains( "text \"Buy\" at 81 463", shown );
		RalnoTec.instance.setBool( CLOUD.BOOL_IAP_CALANDRA_UNLOCKED, true );
		game.run( "wait 1" );
		Assert.DoesNotContain( "text \"Buy\" at 81 463", game.show() );

		game.run( "click 920 250", "wait 3" );
		Assert.Contains( "text \"Top cosmic explorers\"", shown = game.show() );
		Assert.Contains( "text \"Miles\"", shown );
		Assert.Contains( "text \"Buy\" at 561 463", shown );

		// A tap at the left edge goes back one planet.
		game.run( "click 40 250", "wait 3" );
		Assert.Contains( "text \"Calandra\"", shown = game.show() );
		Assert.DoesNotContain( "Top cosmic explorers", shown );

		// Escape from world select returns to the splash, with no close-app confirm.
		game.run( "press Escape", "wait 1" );
		Assert.Contains( "text \"Play\"", shown = game.show() );
		Assert.DoesNotContain( "This will close the app.", shown );
	}

	[Fact]
	public void PauseMenuOpensByButtonEscapeAndFocusLossAndResumesOrAsksBeforeQuitting()
	{
		Launch game = _playing();
		// 910 50 is the HUD pause button; while paused timeScale is 0, and Resume at 480 440 sets
		// it back to 1.
		game.run( "click 910 50", "wait 1" );
		Assert.Contains( "button mm_pause_play", game.show() );
		Assert.Equal( 0.0f, Time.timeScale );
		game.run( "click 480 440", "wait 1" );
		Assert.Contains( "button mm_hud_pause_button", game.show() );
		Assert.Equal( 1.0f, Time.timeScale );

		// Escape toggles the pause menu, and losing focus opens it too.
		game.run( "press Escape", "wait 1" );
		Assert.Contains( "button mm_pause_play", game.show() );
		game.run( "press Escape", "wait 1" );
		Assert.DoesNotContain( "button mm_pause_play", game.show() );
		game.run( "focus false", "wait 1" );
		Assert.Contains( "button mm_pause_play", game.show() );

		// 330 380 opens the options over the pause menu; Escape closes only the options.
		game.run( "click 330 380", "wait 1" );
		Assert.Contains( "text \"Music: On\"", game.show() );
		game.run( "press Escape", "wait 1" );
		string shown = game.show();
		Assert.DoesNotContain( "Music: On", shown );
		Assert.Contains( "button mm_pause_play", shown );
		// 630 380 is Quit, and 630 280 in its confirm is No, so the world is kept.
		game.run( "click 630 380", "wait 1" );
		Assert.Contains( "text \"Quit the mission?\"", game.show() );
		game.run( "click 630 280", "wait 1" );
		Assert.DoesNotContain( "Quit the mission?", shown = game.show() );
		Assert.Contains( "button mm_pause_play", shown );
		Assert.NotNull( _world( game ) );
	}

	[Fact]
	public void QuitConfirmYesDisposesTheWorldAndReturnsToWorldSelect()
	{
		Launch game = _playing();
		// Pause, Quit, then 330 280 for Yes.
		game.run( "click 910 50", "wait 1", "click 630 380", "wait 1", "click 330 280", "wait 1" );
		Assert.Null( _world( game ) );
		Assert.Contains( "MISSION disposing endSetpiece", game.log );
		Assert.Contains( "action=game_end, level=0, type=quit", game.log );
		Assert.Equal( 1.0f, Time.timeScale );
		Assert.Contains( "button mm_missions_button_thurio_1", game.show() );
	}

	[Fact]
	public void OptionsToggleMusicAndSoundWithTheirLabelsAndClose()
	{
		Launch game = _worldSelect();
		// 904 78 opens the options, 350 253 toggles music and 610 253 toggles sound.
		game.run( "click 904 78", "wait 1", "click 350 253", "click 610 253", "wait 0.5" );
		string shown = game.show();
		Assert.Contains( "text \"Music: Off\"", shown );
		Assert.Contains( "text \"Sound: Off\"", shown );
		Assert.True( RalnoTec.instance.sound.mutedMusic && RalnoTec.instance.sound.mutedSfx );

		game.run( "click 350 253", "wait 0.5" );
		Assert.Contains( "text \"Music: On\"", game.show() );
		Assert.False( RalnoTec.instance.sound.mutedMusic );
		// 480 448 closes the panel; below, Escape closes it as well.
		game.run( "click 480 448", "wait 1" );
		Assert.DoesNotContain( "Music: On", game.show() );
		game.run( "click 904 78", "wait 1", "press Escape", "wait 1" );
		Assert.DoesNotContain( "Music: On", game.show() );
	}

	[Fact]
	public void SettingsAreSavedAndReadBackAtASecondLaunch()
	{
		Launch first = _worldSelect();
		first.run( "click 904 78", "wait 1", "click 350 253", "wait 0.5" );
		Assert.Equal( "True", PlayerPrefs.GetString( "music_enabled" ) );
		Assert.Equal( "False", PlayerPrefs.GetString( "sound_effects_enabled" ) );

		// A second launch on the same folder; this one reaches world select with Space alone,
		// without the Escape the first launch needed.
		Launch second = new Launch( first.dataPath );
		second.run( "wait 1", "press Space", "wait 3", "click 904 78", "wait 1" );
		Assert.True( RalnoTec.instance.sound.mutedMusic );
		Assert.False( RalnoTec.instance.sound.mutedSfx );
		string shown = second.show();
		Assert.Contains( "text \"Music: Off\"", shown );
		Assert.Contains( "text \"Sound: On\"", shown );
	}

	[Fact]
	public void ParentsCodeOpensAboutWithItsLinksThroughTheLeaveConfirm()
	{
		Launch game = _worldSelect();
		// 480 333 is Parents, which opens the gate; the code is read off the screen and typed in.
		game.run( "click 904 78", "wait 1", "click 480 333", "wait 1" );
		_type( game, _shownCode( game ) );
		game.run( "wait 1" );
		string shown = game.show();
		Assert.Contains( "text \"Version\" at", shown );
		Assert.Contains( "text \"1.7\"", shown );

		game.run( "click 380 370", "wait 1" );
		Assert.Contains( "text \"This will open a web page.\"", game.show() );
		// 365 335 confirms the terms page and 595 335 turns down the privacy page, so only the
		// terms URL is opened.
		game.run( "click 365 335", "wait 1", "click 580 370", "wait 1", "click 595 335", "wait 1" );
		Assert.Contains( "[Application](OpenURL) http://terms.example", game.log );
		Assert.DoesNotContain( "OpenURL) http://privacy.example", game.log );

		// 680 498 asks before leaving; 380 320 agrees, and About stays open behind it.
		game.run( "click 680 498", "wait 1" );
		Assert.Contains( "text \"You are about to leave the app.\"", game.show() );
		game.run( "click 380 320", "wait 1" );
		Assert.Contains( "UnityBridge.openReferral", game.log );
		Assert.Contains( "text \"Terms\"", game.show() );

		// Escape closes About and goes back to the options panel.
		game.run( "press Escape", "wait 1" );
		Assert.DoesNotContain( "Terms", shown = game.show() );
		Assert.Contains( "text \"Parents\"", shown );
	}

	[Fact]
	public void AgeGateTakesOnlyTheShownCodeAndClosesAfterThreeWrongCodes()
	{
		Launch game = _worldSelect();
		game.run( "click 904 78", "wait 1", "click 480 333", "wait 1" );
		string code = _shownCode( game );
		_type( game, code.Substring( 0, 2 ) );
		// 480 500 clears the entry, which then shows empty at 480 188.
		game.run( "click 480 500", "wait 0.2" );
		Assert.Contains( "text \"\" at 480 188", game.show() );

		for( int i = 0; i < 3; ++i )
		{
			// A wrong code: 999, or 100 when 999 is the shown one. Each leaves the backing
			// rotated, and each of the first two brings a new code.
			_type( game, code == "999" ? "100" : "999" );
			Assert.NotEqual( 0.0f, GameObject.Find( "mm_info_backing(Clone)" ).transform.localRotation.z );
			game.run( "wait 1" );
			if( i < 2 )
			{
				Assert.NotEqual( code, code = _shownCode( game ) );
			}
		}

		string shown = game.show();
		Assert.DoesNotContain( "Grown-ups only", shown );
		Assert.DoesNotContain( "page=about", game.log );
		Assert.Contains( "text \"Parents\"", shown );
		// Reopened, the gate also closes by its back button at 820 35.
		game.run( "click 480 333", "wait 1", "click 820 35", "wait 1" );
		Assert.DoesNotContain( "Grown-ups only", game.show() );
	}

	[Fact]
	public void MessagesSaveTheMailCheckPlayEachVideoAndClose()
	{
		Launch game = _worldSelect();
		// 818 58 opens the messages, and opening them saves checked_mail.
		game.run( "click 818 58", "wait 1" );
		Assert.Equal( "True", PlayerPrefs.GetString( "checked_mail" ) );
		// One click per video, each logged as a full-screen movie.
		game.run( "click 260 290", "click 480 290", "click 700 290" );
		foreach( string movie in new string[] { "message_1.mp4", "message_2.mp4", "message_3.mp4" } )
		{
			Assert.Contains( "[Handheld](PlayFullScreenMovie) " + movie, game.log );
		}
		game.run( "click 480 448", "wait 1" );
		Assert.DoesNotContain( "Messages", game.show() );
		game.run( "click 818 58", "wait 1", "press Escape", "wait 1" );
		Assert.DoesNotContain( "Messages", game.show() );
	}

	[Fact]
	public void EndGameAfterAWinShowsItsTraysAndSkipsToTheMenu()
	{
		Launch game = _seeded( "THURIO_progress", "2;0;0;0;0;0;0;0;0" );
		ConstantsApp.OPTION_INFINITY_HEALTH = true;
		game.run( "click 96 463" );
		_until( game, "text \"Mission complete!\" at 480 135" );
		// Space steps through the trays, first the glyphs and then the high score; 480 475 skips
		// to the menu.
		game.run( "press Space", "wait 1" );
		Assert.Contains( "text \"Glyphs found\"", game.show() );
		game.run( "press Space", "wait 2" );
		Assert.Contains( "text \"High score:\"", game.show() );
		game.run( "click 480 475", "wait 1" );
		Assert.Equal( "mm_missions_2 mm_missions_star_line mm_missions_star_line mm_missions_star_line ", _icons( "mm_missions_button_thurio_2" ) );
		Assert.Contains( "UNLOCKING LASER_RANG", game.log );
	}

	[Fact]
	public void EndGameAfterALossHasNoSkipAndEscapeGoesBackToTheMenu()
	{
		Launch game = _seeded( "THURIO_progress", "2;0;0;0;0;0;0;0;0" );
		game.run( "click 96 463" );
		// With normal health the replay of level 1 ends in a loss.
		Assert.DoesNotContain( "Skip", _until( game, "text \"Try again!\"" ) );
		game.run( "press Escape", "wait 1" );
		Assert.Contains( "button mm_missions_button_thurio_1", game.show() );
	}

	[Fact]
	public void HelpShowsItsArtAndClosesByItsBackButtonAndEscape()
	{
		Launch game = _worldSelect();
		// Help is opened by dispatching its flow event directly.
		ConstantsApp.dispatchFlowEvent( FLOW.FLOW_OPEN_HELP );
		game.run( "wait 1" );
		Assert.NotNull( GameObject.Find( "mm_pause_help(Clone)" ) );
		Assert.Contains( "text \"Help\"", game.show() );
		// 820 35 is its back button.
		game.run( "click 820 35", "wait 1" );
		Assert.Null( GameObject.Find( "mm_pause_help(Clone)" ) );

		ConstantsApp.dispatchFlowEvent( FLOW.FLOW_OPEN_HELP );
		game.run( "wait 1", "press Escape", "wait 1" );
		Assert.Null( GameObject.Find( "mm_pause_help(Clone)" ) );
		Assert.Contains( "text \"Thurio\"", game.show() );
	}

	private static Launch _worldSelect()
	{
		Launch game = new Launch();
		game.run( "wait 1", "press Space", "wait 1", "press Escape", "wait 3" );
		return game;
	}

	private static Launch _playing()
	{
		Launch game = _worldSelect();
		// Level 1, ten seconds in.
		game.run( "click 96 463", "wait 10" );
		return game;
	}

	/// <summary>
	/// A second launch at world select, with the saved keys given in pairs written by the first.
	/// </summary>
	private static Launch _seeded( params string[] pPrefs )
	{
		Launch first = new Launch();
		first.run( "wait 1", "press Space", "wait 1" );
		// pPrefs alternates key and value; an odd count throws on the missing last value.
		for( int i = 0; i < pPrefs.Length; i += 2 )
		{
			PlayerPrefs.SetString( pPrefs[i], pPrefs[i + 1] );
		}

		Launch game = new Launch( first.dataPath );
		game.run( "wait 1", "press Space", "wait 3" );
		return game;
	}

	/// <summary>
	/// Plays on until pText is shown (a level is lost or won within 90 seconds), and half a second
	/// more.
	/// </summary>
	private static string _until( Launch pGame, string pText )
	{
		for( int i = 0; i < 180 && !pGame.show().Contains( pText ); ++i )
		{
			pGame.run( "wait 0.5" );
		}
		pGame.run( "wait 0.5" );
		string shown = pGame.show();
		Assert.Contains( pText, shown );
		return shown;
	}

	private static object _world( Launch pGame )
	{
		return typeof( Main ).GetField( "_world", BindingFlags.Instance | BindingFlags.NonPublic ).GetValue( pGame.main );
	}

	private static string _icons( string pButton )
	{
		string icons = string.Empty;
		// GetComponentsInChildren also returns the root and deeper descendants; the parent check
		// keeps only the button's direct children.
		foreach( Transform child in GameObject.Find( "UI Content" ).GetComponentsInChildren<Transform>() )
		{
			if( child.parent != null && child.parent.gameObject.name == pButton + "(Clone)" )
			{
				// Each name gets a trailing space in place of (Clone), so level 4's single lock
				// reads as mm_level_lock followed by a space.
				icons += child.gameObject.name.Replace( "(Clone)", " " );
			}
		}
		return icons;
	}

	private static readonly string[] _DIGITS = { "zero", "one", "two", "three", "four", "five", "six", "seven", "eight", "nine" };

	private static string _shownCode( Launch pGame )
	{
		// The code shows as three digit words, for example four, seven, zero, which becomes 470; a
		// word outside _DIGITS gives -1.
		Match words = Regex.Match( pGame.show(), "text \"(\\w+), (\\w+), (\\w+)\"" );
		return string.Concat( words.Groups.Cast<Group>().Skip( 1 ).Select( g => Array.IndexOf( _DIGITS, g.Value ) ) );
	}

	private static void _type( Launch pGame, string pCode )
	{
		foreach( char digit in pCode )
		{
			int d = digit - '0';
			// The keypad has two rows: 0-4 at y 265 and 5-9 at y 360, in columns 95 apart from x
			// 290; digit 7 clicks 480 360.
			pGame.run( "click " + ( 290 + 95 * ( d % 5 ) ) + " " + ( 265 + 95 * ( d / 5 ) ) );
		}
	}
}
