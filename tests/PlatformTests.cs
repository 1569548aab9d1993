// The platform jobs: native messages, the native bridge, analytics, the expansion-file check, the
// viewport and localization, each through Main and the host's scene.
using System;
using System.Linq;
using Xunit;

/// <summary>
/// Each test starts its own Launch, drives it with scripted run commands, and checks what it logs
/// and what show() reports on screen.
/// </summary>
public class PlatformTests
{
	/// <summary>
	/// A word's index in this array is the digit it names, so Array.IndexOf turns a shown code word
	/// such as "seven" back into 7 for the keypad.
	/// </summary>
	private static readonly string[] _DIGITS = { "zero", "one", "two", "three", "four", "five", "six", "seven", "eight", "nine" };

	/// <summary>
	/// Unity's random source is seeded to 1. Space leaves the title and Escape leaves the purchase
	/// notice, then three seconds let world select settle.
	/// </summary>
	private static Launch _toWorldSelect()
	{
		Launch game = new Launch();
		UnityEngine.Random.seed = 1;
		game.run( "wait 1", "press Space", "press Escape", "wait 3" );
		return game;
	}

	[Fact]
	public void NativeMessagesMuteThePauseAndQuit()
	{
		Launch game = _toWorldSelect();
		// A native "playing" message mutes both music and effects. A "paused" message unmutes
		// both.
		game.run( "native onPlaybackStateDidChangeNotification playing" );
		Assert.True( RalnoTec.instance.sound.mutedMusic && RalnoTec.instance.sound.mutedSfx );
		game.run( "native onPlaybackStateDidChangeNotification paused" );
		Assert.False( RalnoTec.instance.sound.mutedMusic || RalnoTec.instance.sound.mutedSfx );
		// At world select these two messages only log. The pause menu with mm_pause_play does not
		// open there.
		game.run( "native onInterruptionNotification", "native onRouteChangeNotification" );
		Assert.Contains( "AUDIO INTERRUPTION", game.log );
		Assert.DoesNotContain( "mm_pause_play", game.show() );

		// Inside the first Thurio level, ten seconds in, a route change does open the pause menu.
		game.run( "click 96 463", "wait 10", "native onRouteChangeNotification", "wait 1" );
		Assert.Contains( "button mm_pause_play", game.show() );

		game.run( "native onStorageQuit" );
		Assert.True( game.runner.quit );
	}

	[Fact]
	public void NativeBridgeInitAtStartAndReferralFromAbout()
	{
		Launch game = _toWorldSelect();
		// The bridge's init call is already in the log by the time world select is reached, with
		// no other input.
		Assert.Contains( "[AndroidJavaObject](Call) com.studio.runner.UnityBridge.init(com.studio.runner)", game.log );

		// The options button, then the entry that puts up the keypad gate.
		game.run( "click 904 78", "wait 1", "click 480 333", "wait 1" );
		// Takes the first shown line whose first quoted text is a comma-separated list of digit
		// words only, e.g. "four, one, nine", and uses that text as the code.
		string code = game.show().Split( '\n' ).Select( line => line.Split( '"' ) ).First( parts => parts.Length > 1 && parts[1].Split( ", " ).All( _DIGITS.Contains ) )[1];
		foreach( string word in code.Split( ", " ) )
		{
			int digit = Array.IndexOf( _DIGITS, word );
			// The keypad is two rows of five keys, 95 px apart from (290, 265). Digit 7 is column
			// 2, row 1, so it clicks 480 360.
			game.run( "click " + ( 290 + 95 * ( digit % 5 ) ) + " " + ( 265 + 95 * ( digit / 5 ) ), "wait 0.5" );
		}
		game.run( "wait 1" );
		Assert.Contains( "page=about", game.log );

		// From the about page, these two clicks reach the bridge's referral call.
		game.run( "click 680 498", "wait 1", "click 380 320", "wait 1" );
		Assert.Contains( "[AndroidJavaObject](Call) com.studio.runner.UnityBridge.openReferral()", game.log );
	}

	[Fact]
	public void EachAnalyticsCallFromWorldSelectToTheEndScreenIsLogged()
	{
		Launch game = _toWorldSelect();
		// Starts level 0. There are five jumps, and then ninety idle seconds end the run at the
		// fail screen.
		game.run( "click 96 463", "wait 12" );
		for( int i = 0; i < 5; ++i )
		{
			game.run( "hold Space 1", "wait 0.5" );
		}
		game.run( "wait 90" );
		Assert.Contains( "text \"Try again!\"", game.show() );

		// Each sent analytics line must pair with one helper line. The sent lines must also come
		// in the order of expected, one substring per line.
		string[] sent = game.log.Split( '\n' ).Where( line => line.StartsWith( "[DMOAnalytics]" ) ).ToArray();
		Assert.Equal( game.log.Split( '\n' ).Count( line => line.StartsWith( "[DMOHelper]" ) ), sent.Length );
		string[] expected = { "page=main_menu", "action=game_start", "button_pressed=button_THURIO_0", "location=THURIO_0", "action=game_end, level=0, type=fail" };
		Assert.Equal( expected.Length, sent.Length );
		for( int i = 0; i < sent.Length; ++i )
		{
			Assert.Contains( expected[i], sent[i] );
		}
	}

	[Fact]
	public void DownloadObbDoesNothingOffTheDevice()
	{
		Launch game = new Launch();
		game.run( "wait 1" );
		// The component is on the root object, but this run neither logs an expansion path nor
		// fetches, and the title still shows.
		Assert.NotNull( UnityEngine.GameObject.Find( "Root Content" ).GetComponent<DownloadObb>() );
		Assert.DoesNotContain( "EXP PATH", game.log );
		Assert.DoesNotContain( "FetchOBB", game.log );
		Assert.Contains( "text \"Play\"", game.show() );
	}

	[Fact]
	public void AScreenResizeIsPickedUpOnTheNextFrame()
	{
		Launch game = _toWorldSelect();
		// The options button sits at 904 before the resize. Once the stage is 1120 wide it moves
		// to 1065, which shows the layout follows the new width.
		Assert.Contains( "button mm_menu_options_button(Clone) at 904 78", game.show() );
		game.run( "screen 1120 560" );
		Assert.Contains( "EVENT RESIZE SCREEN!", game.log );
		Assert.Equal( 1120.0f, ConstantsApp.STAGE_WIDTH );
		string shown = game.show();
		Assert.Contains( "text \"Thurio\" at 10 48", shown );
		Assert.Contains( "button mm_menu_options_button(Clone) at 1065 78", shown );
	}

	[Fact]
	public void AnotherSystemLanguageFallsBackToEnglish()
	{
		// The old LANG is kept so finally can put it back, and later launches see the system
		// language again.
		string lang = Environment.GetEnvironmentVariable( "LANG" );
		Environment.SetEnvironmentVariable( "LANG", "de_DE.UTF-8" );
		try
		{
			Launch game = new Launch();
			game.run( "wait 1" );
			// German is reported as unhandled and the English title text is shown.
			Assert.Contains( "[WMLocalization](new) Unhandled language 'German' defaulting to English.", game.log );
			Assert.Contains( "text \"Play\"", game.show() );
		}
		finally
		{
			Environment.SetEnvironmentVariable( "LANG", lang );
		}
	}
}
