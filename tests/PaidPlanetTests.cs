// The paid planet jobs: Calandra, Calpurnia and the space sim, each owned through the test's own
// store call, so their level buttons pass the purchase check. Every level starts from world select
// and plays with and without input (infinite health keeps it in play), and the planet's own
// features show: the tidal wave and geysers, the darkness and the swarm, meteors and boost rings.
using System;
using System.Reflection;
using Soomla.Store;
using UnityEngine;
using Xunit;

public class PaidPlanetTests
{
	private const BindingFlags _ANY = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

	// A field of the object, declared on its class or a base class.
	private static object _get( object pObject, string pField )
	{
		Type type = pObject.GetType();
		while( type.GetField( pField, _ANY ) == null )
		{
			type = type.BaseType;
		}
		return type.GetField( pField, _ANY ).GetValue( pObject );
	}

	// A first launch past the purchase notice, saving what is given, e.g. progress that opens a
	// planet's levels as earlier wins would have.
	private static string _firstLaunch( params string[] pPrefs )
	{
		Launch first = new Launch();
		first.run( "wait 1", "press Space", "wait 1" );
		for( int i = 0; i < pPrefs.Length; i += 2 )
		{
			PlayerPrefs.SetString( pPrefs[i], pPrefs[i + 1] );
		}
		return first.dataPath;
	}

	// Launches with both random sources seeded, browses right pTaps planets and starts a level
	// from 0 by its button, 182 px apart. Levels 6 and 7 have their buttons off screen: level 1's
	// button starts the flow and INT_GAME_LEVEL, the value a level button sets, picks the level.
	private static Launch _start( string pDataPath, int pTaps, int pLevel )
	{
		Launch game = new Launch( pDataPath );
		UnityEngine.Random.seed = 11;
		typeof( WMRandom ).GetField( "_random", _ANY ).SetValue( RalnoTec.instance.random, new System.Random( 11 ) );
		ConstantsApp.OPTION_INFINITY_HEALTH = true;
		game.run( "wait 1", "press Space", "wait 3" );
		for( int i = 0; i < pTaps; i++ )
		{
			game.run( "click 920 250", "wait 3" );
		}
		game.runner.click( pTaps == 3 ? 480 : 96 + 182 * (pLevel < 5 ? pLevel : 0), 463 );
		RalnoTec.instance.setInt( CLOUD.INT_GAME_LEVEL, pLevel );
		game.run( "wait 15" );
		Assert.Contains( "BUTTON " + (pLevel < 5 ? pLevel : 0) + " PRESSED", game.log );
		Assert.Contains( "WORLD_SEL_STATE.PRE_DIALOGUE", game.log );
		return game;
	}

	// pSeconds of play: the first half untouched, then Space held and clicks on both halves.
	private static void _play( Launch pGame, int pSeconds )
	{
		pGame.run( "wait " + pSeconds / 2 );
		for( int i = 0; i < pSeconds / 4; i++ )
		{
			pGame.run( "hold Space 0.9", "click 200 300", "click 700 300", "wait 0.7" );
		}
		Assert.Contains( "button mm_hud_pause_button", pGame.show() );
	}

	private static object _world( Launch pGame )
	{
		return _get( pGame.main, "_world" );
	}

	private static TileGenerator _tiles( Launch pGame )
	{
		return (TileGenerator)_get( _get( _world( pGame ), "_envrionment" ), "_tileGenerator" );
	}

	[Fact]
	public void CalandraLevelsRunWithTheWaveChasingAndGeysers()
	{
		StoreInventory.GiveItem( IAPPurchases.IAP_CALANDRA_UNLOCK, 1 );
		try
		{
			string data = _firstLaunch( "CALANDRA_progress", "2;2;2;2;2;2;2;0;0" );
			for( int level = 0; level < 7; level++ )
			{
				Launch game = _start( data, 2, level );
				Assert.Contains( "Test Unlock Calandra Successful!", game.log );
				_play( game, 20 );
				TileGenerator tiles = _tiles( game );
				Player player = (Player)_get( _world( game ), "_player" );
				Assert.Equal( level == 2 || level == 5, tiles is TGCalandraWave );
				if( tiles is TGCalandraWave )
				{
					Element wave = (Element)_get( tiles, "_wave" );
					Assert.True( (bool)_get( tiles, "_waveActive" ) );
					Assert.InRange( wave.pos.x, player.pos.x - 1100, player.pos.x - 300 );
					Assert.InRange( (float)_get( wave, "_levelPercent" ), 0.1f, 0.9f );
					Assert.IsType<CalandraObstacleGeneratorWave>( _get( tiles, "_obstacles" ) );
				}
				Assert.Equal( tiles is TGCalandraWater, game.log.Contains( "Makin a geyser!" ) );
			}
		}
		finally
		{
			StoreInventory.TakeItem( IAPPurchases.IAP_CALANDRA_UNLOCK, 1 );
		}
	}

	[Fact]
	public void CalpurniaLevelsRunInDeepeningDarknessWithTheSwarmBehind()
	{
		StoreInventory.GiveItem( IAPPurchases.IAP_CALPURNIA_UNLOCK, 1 );
		try
		{
			string data = _firstLaunch( "CALPURNIA_progress", "2;2;2;2;2;2;2;0;0" );
			for( int level = 0; level < 7; level++ )
			{
				Launch game = _start( data, 1, level );
				Assert.Contains( "Test Unlock Calpurnia Successful!", game.log );
				_play( game, 20 );
				TileGenerator tiles = _tiles( game );
				Player player = (Player)_get( _world( game ), "_player" );
				Assert.True( (bool)_get( tiles, "_autoAdjustDark" ) );
				Assert.InRange( ((Element)_get( tiles, "_dark" )).renderable.alpha, 0.5f, 0.97f );
				Assert.Equal( level == 1 || level == 5, tiles is TGCalpurniaRax );
				if( tiles is TGCalpurniaRax )
				{
					Assert.True( (bool)_get( tiles, "_raxActive" ) );
					float x = 0;
					foreach( Flickorax rax in (Flickorax[])_get( tiles, "_rax" ) )
					{
						x += rax.pos.x / 30;
					}
					Assert.InRange( x, player.pos.x - 800, player.pos.x - 200 );
				}
			}
		}
		finally
		{
			StoreInventory.TakeItem( IAPPurchases.IAP_CALPURNIA_UNLOCK, 1 );
		}
	}

	[Fact]
	public void SpaceSimRunsWithMeteorsAndBoostRings()
	{
		StoreInventory.GiveItem( IAPPurchases.IAP_CC_UNLOCK, 1 );
		try
		{
			Launch game = _start( _firstLaunch(), 3, 0 );
			Assert.Contains( "Test Unlock Cosmic Chase Successful!", game.log );
			int meteors = 0;
			RalnoTec.instance.dispatcher.addEventListener( EVENT.EVENT_METEOR_SPAWN, e => meteors++ );
			_play( game, 130 );
			Assert.IsType<TGSpaceSim>( _tiles( game ) );
			// Each beak tweak pole holds its icon and the one pole of the planet.
			foreach( PooledWorldElement pole in ((ElementPool)_get( _tiles( game ), "_beakTweakPoles" )).pool )
			{
				Assert.Equal( 2, ((System.Collections.IList)_get( pole, "_children" )).Count );
			}
			Assert.True( meteors > 0 );
			Assert.Contains( "ADDING BOOST RINGS", game.log );
		}
		finally
		{
			StoreInventory.TakeItem( IAPPurchases.IAP_CC_UNLOCK, 1 );
		}
	}
}
