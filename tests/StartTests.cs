// The Start jobs: launch to world select, the second launch and the quit-app confirm, each through
// Main and the host's scene.
using System.Collections.Generic;
using Xunit;

public class StartTests
{
	[Fact]
	public void FirstLaunchGoesThroughThePurchaseNoticeToWorldSelectByKey()
	{
		Launch game = new Launch();
		// All four lines come from the constructor's launch, before any input.
		Assert.Contains( "[WMAssetManager](new) Using modern shader.", game.log );
		Assert.Contains( "IAP IS SUPPORTED!", game.log );
		// The Replace lets either wording pass, "no planet data for THURIO_progress" or "no
		// THURIO_progress".
		Assert.Contains( "no THURIO_progress", game.log.Replace( "no planet data for ", "no " ) );
		Assert.Contains( "Loading Scene: \"gameplay\"", game.log );
		// Losing focus on the title must not bring up any pause control.
		game.run( "wait 1", "focus false", "wait 1" );
		Assert.Contains( "text \"Play\"", game.show() );
		Assert.DoesNotContain( "mm_pause", game.show() );

		// Space shows the notice only on a first launch, and Escape then goes on to world select.
		game.run( "press Space", "wait 1" );
		Assert.Contains( "Some parts of this game cost real money.", game.show() );

		game.run( "press Escape", "wait 1" );
		string shown = game.show();
		Assert.Contains( "text \"Thurio\"", shown );
		Assert.Contains( "button mm_missions_button_thurio_1", shown );
	}

	[Fact]
	public void FirstLaunchReachesWorldSelectByClicks()
	{
		Launch game = new Launch();
		// A click on the title opens the notice by mouse. Its yes button is then clicked at 480
		// 400.
		game.run( "wait 1", "click 280 510", "wait 1" );
		Assert.Contains( "button mm_cytera_yes", game.show() );

		game.run( "click 480 400", "wait 1" );
		Assert.Contains( "text \"Thurio\"", game.show() );
	}

	[Fact]
	public void SecondLaunchSkipsThePurchaseNotice()
	{
		Launch first = new Launch();
		first.run( "wait 1", "press Space", "wait 1" );

		// The same data path lets the second launch read what the first saved, so the notice is
		// skipped.
		Launch second = new Launch( first.dataPath );
		second.run( "wait 1", "press Space", "wait 1" );
		string shown = second.show();
		Assert.DoesNotContain( "Some parts of this game cost real money.", shown );
		Assert.Contains( "text \"Thurio\"", shown );
	}

	[Fact]
	public void EscapeOnTheSplashAsksBeforeQuitting()
	{
		Launch game = new Launch();
		game.run( "wait 1", "press Escape", "wait 1" );
		string shown = game.show();
		Assert.Contains( "This will close the app.", shown );

		// 595 335 cancels the confirm and the splash still takes Space. The runner has not quit,
		// while 365 335 on a later launch confirms the quit.
		game.run( "click 595 335", "wait 1", "press Space", "wait 1" );
		Assert.Contains( "Some parts of this game cost real money.", game.show() );
		Assert.False( game.runner.quit );

		Launch again = new Launch( game.dataPath );
		again.run( "wait 1", "press Escape", "wait 1", "click 365 335" );
		Assert.True( again.runner.quit );
	}

	[Fact]
	public void AClickPressesOnlyTheNearestOfTwoOverlappingButtons()
	{
		Launch game = new Launch();
		game.run( "wait 1" );
		List<object> clicked	= new List<object>();
		WMTweener tween			= new WMTweener();

		// Three buttons are stacked at one spot with z 0, -5 and 5, each carrying its z as its
		// click data. Only the one at -5 may report the click.
		foreach( float z in new float[] { 0, -5, 5 } )
		{
			ButtonBase button	= new ButtonBase( tween, z, ASSET.mm_cytera_yes, "", 0, 0, z );
			button.root.layer	= 8;
			button.render();
			button.dispatcher.addEventListener( EVENT.CLICK, ( WMEvent pEvent ) => clicked.Add( pEvent.data["data"] ) );
		}

		game.run( "click 480 280" );
		Assert.Equal( new List<object> { -5.0f }, clicked );
	}

	[Fact]
	public void AMissingTextIdShowsItsMarkerAndLogsTheId()
	{
		Launch game = new Launch();
		// A missing id shows as "**_" followed by the id, and the id is logged.
		TextLocalized text = new TextLocalized( "no_such_id", FONT.MilesFontGreen );
		Assert.Equal( "**_no_such_id", text.root.GetComponentInChildren<tk2dTextMesh>().text );
		Assert.Contains( "No data exists for id 'no_such_id'", game.log );
	}
}
