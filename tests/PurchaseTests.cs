// The purchase jobs: a locked paid planet's level through the age gate to its unlock screen, the
// unpaid purchase, the store absent, and a purchase the test itself pays for.
using System;
using System.Text.RegularExpressions;
using Soomla.Store;
using UnityEngine;
using Xunit;

/// <summary>
/// Every test reaches world select through a fresh first launch. A locked planet's level button
/// then leads to the age gate, and the gate leads to the unlock screen.
/// </summary>
public class PurchaseTests
{
	/// <summary>
	/// These are all the items the tests touch. The unpaid test expects each balance to be 0, and
	/// the paid test's finally takes one of each back.
	/// </summary>
	private static readonly string[] _ITEMS = { "iap_cc_unlock", "iap_calandra_unlock", "iap_calpurnia_unlock", "iap_unlock_buy3" };

	// To world select, then an edge tap a planet: right goes Calpurnia, Calandra, Cosmic Chase.
	private static Launch _toWorldSelect()
	{
		Launch game = new Launch();
		// On a first launch, Space brings up the purchase notice and Escape leaves it for world
		// select. No seed is set, so the gate's code is read from the screen rather than expected.
		game.run( "wait 1", "press Space", "wait 1", "press Escape", "wait 3" );
		return game;
	}

	// Reads the code the gate shows in words and types it on the keypad.
	private static void _passGate( Launch pGame )
	{
		// A word's index is its digit.
		string[] words = { "zero", "one", "two", "three", "four", "five", "six", "seven", "eight", "nine" };
		// The gate shows its code as one quoted text of three words, e.g. "two, nine, five".
		// Groups 1 to 3 hold the words in order.
		Match code = Regex.Match( pGame.show(), "text \"(\\w+), (\\w+), (\\w+)\"" );
		for( int i = 1; i <= 3; i++ )
		{
			int digit = Array.IndexOf( words, code.Groups[i].Value );
			// The keypad is two rows of five keys. Digit 9 is column 4, row 1, at (670, 360).
			pGame.runner.click( 290 + 95 * (digit % 5), 265 + 95 * (digit / 5) );
		}
		// The three clicks go to the runner with no frames between them. This wait lets the gate
		// take the code and close.
		pGame.run( "wait 2" );
	}

	[Fact]
	public void LockedPlanetLevelGoesThroughTheAgeGateToItsUnlockScreen()
	{
		Launch game = _toWorldSelect();
		string[] planets = { "Calpurnia", "Calandra", "Cosmic Chase" };
		string[] art = { "iap_calpurnia_screenshot", "iap_calandra_screenshot", "iap_cosmicchase_screenshot" };
		for( int p = 0; p < 3; p++ )
		{
			// Each pass taps right to the next planet. Calpurnia and Calandra are entered by level
			// 0's button at x 96, and Cosmic Chase by its centre button at x 480.
			game.run( "click 920 250", "wait 3", p < 2 ? "click 96 463" : "click 480 463", "wait 2" );
			// A locked level's button puts up the age gate first.
			Assert.Contains( "text \"Grown-ups only\"", game.show() );

			_passGate( game );
			string shown = game.show();
			Assert.DoesNotContain( "Grown-ups only", shown );
			Assert.Contains( "text \"Unlock " + planets[p] + "\"", shown );
			Assert.Contains( "text \"$1.99\"", shown );
			Assert.Contains( "button iap_price_button", shown );
			Assert.Contains( "button mm_info_quit", shown );
			// The planet's screenshot art is present as a clone.
			Assert.NotNull( GameObject.Find( art[p] + "(Clone)" ) );

			// Escape closes the unlock screen and leaves world select ready for the next tap
			// right.
			game.run( "press Escape", "wait 2" );
			Assert.DoesNotContain( "Unlock " + planets[p], game.show() );
		}
	}

	[Fact]
	public void UnpaidPurchaseLeavesThePlanetLocked()
	{
		Launch game = _toWorldSelect();
		// One tap left from Thurio reaches Cosmic Chase, the planet that three right taps reach.
		game.run( "click 40 250", "wait 3", "click 480 463", "wait 2" );
		_passGate( game );
		// The unlock screen offers a second price at 650 400, the $3.99 item, beside the single
		// planet's.
		Assert.Contains( "text \"$3.99\" at 650 400", game.show() );

		// Both price buttons are clicked. With no payment each one logs as not paid, and the
		// unlock screen stays.
		game.run( "click 310 400", "click 650 400", "wait 2" );
		Assert.Contains( "iap_cc_unlock not paid", game.log );
		Assert.Contains( "iap_unlock_buy3 not paid", game.log );
		Assert.Contains( "Unlock Cosmic Chase", game.show() );

		// Clicking at 820 15 closes the screen. The planet still shows Buy, its cloud flag is
		// false, and no item has a balance.
		game.run( "click 820 15", "wait 2" );
		string shown = game.show();
		Assert.DoesNotContain( "Unlock Cosmic Chase", shown );
		Assert.Contains( "text \"Buy\" at 460 463", shown );
		Assert.False( RalnoTec.instance.getBool( CLOUD.BOOL_IAP_CHASE_UNLOCKED ) );
		foreach( string item in _ITEMS )
		{
			Assert.Equal( 0, StoreInventory.GetItemBalance( item ) );
		}

		// Buy asks for the gate again, so passing it once does not carry over.
		game.run( "click 480 463", "wait 2" );
		Assert.Contains( "text \"Grown-ups only\"", game.show() );
	}

	[Fact]
	public void StoreAbsentShowsThePurchasesUnavailableNotice()
	{
		// storeAbsent is static, so finally resets it; otherwise later launches would also find no
		// store.
		SoomlaStore.storeAbsent = true;
		try
		{
			Launch game = _toWorldSelect();
			Assert.Contains( "IAP NOT SUPPORTED!", game.log );
			string notice = "text \"The Google Play store cannot be reached. Please try again later.\"";
			game.run( "click 920 250", "wait 3", "click 96 463", "wait 2" );
			string shown = game.show();
			Assert.Contains( notice, shown );
			Assert.DoesNotContain( "Grown-ups only", shown );

			// The notice's button at 480 400 closes it. The next locked tap shows it again, and
			// Escape closes it as well.
			game.run( "click 480 400", "wait 2" );
			Assert.DoesNotContain( notice, game.show() );

			game.run( "click 920 250", "wait 3", "click 96 463", "wait 2" );
			Assert.Contains( notice, game.show() );
			game.run( "press Escape", "wait 2" );
			Assert.DoesNotContain( notice, game.show() );
		}
		finally
		{
			SoomlaStore.storeAbsent = false;
		}
	}

	[Fact]
	public void PaidPurchaseUnlocksThePlanetAndItsLevelStarts()
	{
		// Items are given midway through. Finally takes back every item, so balances return to
		// none whichever assertion fails.
		try
		{
			Launch game = _toWorldSelect();
			game.run( "click 920 250", "wait 3", "click 96 463", "wait 2" );
			_passGate( game );
			// Giving the item while the unlock screen is open stands in for payment. Two seconds
			// later the screen shows the unlocked message.
			StoreInventory.GiveItem( "iap_calpurnia_unlock", 1 );
			game.run( "wait 2" );
			string shown = game.show();
			Assert.Contains( "Test Unlock Calpurnia Successful!", game.log );
			Assert.Contains( "THINGS CC: False / calandra: False / calpurnia:True", game.log );
			Assert.Contains( "text \"Calpurnia is unlocked.\\n\"", shown );
			Assert.DoesNotContain( "Unlock Calpurnia", shown );
			Assert.DoesNotContain( "text \"Buy\" at 81 463", shown );

			// Once the message is closed, level 0's button starts the level instead of the gate.
			game.run( "click 480 400", "wait 2", "click 96 463", "wait 8" );
			Assert.DoesNotContain( "Calpurnia is unlocked.", game.show() );
			Assert.Contains( "WORLD_SEL_STATE.PRE_DIALOGUE", game.log );
			Assert.Contains( "UI OPEN SCREEN!", game.log );

			// Calpurnia is taken back, so the buy-three item is granted from a state with no
			// planet owned.
			StoreInventory.TakeItem( "iap_calpurnia_unlock", 1 );
			game = _toWorldSelect();
			game.run( "click 40 250", "wait 3", "click 480 463", "wait 2" );
			_passGate( game );
			StoreInventory.GiveItem( "iap_unlock_buy3", 1 );
			game.run( "wait 2" );
			// The one buy-three item unlocks all three planets, and they are listed in a single
			// message.
			Assert.Contains( "text \"Cosmic Chase is unlocked.\\nCalandra is unlocked.\\nCalpurnia is unlocked.\\n\"", game.show() );
			game.run( "press Escape", "wait 2" );
			shown = game.show();
			// Back at Cosmic Chase, its button reads Go instead of Buy.
			Assert.DoesNotContain( "text \"Buy\"", shown );
			Assert.Contains( "text \"Go\"", shown );
		}
		finally
		{
			foreach( string item in _ITEMS )
			{
				StoreInventory.TakeItem( item, 1 );
			}
		}
	}
}
