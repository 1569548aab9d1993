// The Thurio gameplay jobs, each from world select through Main and the host's scene, levels chosen
// by their buttons. Later levels are opened by a saved game in which the levels before them are
// complete. Both random sources are seeded after the launch, so every run repeats.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the game through Launch as a player would: worldSelect starts from an optional saved
/// PlayerPrefs JSON, a level button is clicked by its screen position, and play feeds one second of
/// input at a time. Private game state is read and written by reflection through get, set, world
/// and generator, and listen counts dispatched events. Checks compare the captured log, the shown
/// scene text, PlayerPrefs strings and RalnoTec cloud values.
/// </summary>
public class GameplayTests
{
	// Levels 1-7 complete with their upgrades (BOOST, HEAT_RAY, SHIELD, BLAST_BOARD, LASER_RANG).
	private const string _SAVE_TO_8 = "{\"THURIO_progress\":\"2;2;2;2;2;2;2;0;0\",\"unlocks\":\"0;1;1;1;1;1;0\"}";
	/// <summary>
	/// The same save with the eighth progress entry also 2, so eight levels are complete.
	/// </summary>
	public const string SAVE_TO_9 = "{\"THURIO_progress\":\"2;2;2;2;2;2;2;2;0\",\"unlocks\":\"0;1;1;1;1;1;0\"}";

	[Fact]
	public void Level1FliesInLandsBriefsAndStreamsTerrainWhileInputRaisesTheRider()
	{
		Launch game = worldSelect();
		// 96 463 is the first level's button; the next buttons sit 182 pixels apart, so 278 463 is
		// the second.
		game.run( "click 96 463", "wait 4" );
		Assert.Contains( "text \"Find the rover!\"", game.show() );
		Player player = (Player)get( world( game ), "_player" );
		Assert.Equal( PLAYER_MODE.MILES_ON_MERC_FLYING, player.mode );

		float y = player.pos.y;
		// Held Space, and below it a held mouse press, must each take pos.y more than 100 below
		// where it stood.
		game.run( "hold Space 1" );
		Assert.True( player.pos.y < y - 100 );
		game.run( "wait 3" );
		y = player.pos.y;
		// The mouse is pressed and released directly on EngineHost around a one-second wait.
		EngineHost.MouseMove( 200, 280 );
		EngineHost.MouseDown();
		game.run( "wait 1" );
		EngineHost.MouseUp();
		Assert.True( player.pos.y < y - 100 );
		// Only pickups score during the fly-in, 25 each.
		while( player.mode == PLAYER_MODE.MILES_ON_MERC_FLYING )
		{
			// Single frames, so the score is read on the first frame after the fly-in.
			game.runner.frames( 1 );
		}
		float score = RalnoTec.instance.getFloat( CLOUD.FLOAT_SCORE );
		Assert.True( score > 0 && score % 25 == 0 );
		Assert.Contains( "text \"" + score + "\" at 20 38", game.show() );

		game.run( "wait 4" );
		Assert.Contains( "BRIEFING VO IS OVER!", game.log );
		Assert.Equal( PLAYER_MODE.MILES_ON_MERC_NORMAL, player.mode );
		// Held, the jump rises through its first pose into the one that then holds.
		game.run( "hold Space 1" );
		Assert.Equal( "merc_jump_idle", get( player, "_currentAnimation" ) );

		TileGenerator tiles = generator( game );
		// Up to 120 played seconds, stopping once the level has ended and world is null.
		for( int i = 0; i < 120 && world( game ) != null; i++ )
		{
			WorldTile last = (WorldTile)get( tiles, "_lastTile" );
			// Terrain stays ahead of the view: the last tile's right end, plus the pending gap
			// while one is open, reaches rightEdge at every second.
			Assert.True( last.pos.x + last.rightX + ( tiles.inGap ? (float)get( tiles, "_gapDist" ) : 0 ) >= tiles.rightEdge );
			play( game, i );
		}
		Assert.True( RalnoTec.instance.getFloat( CLOUD.FLOAT_MISSION_DISTANCE ) > 60 );
	}

	[Fact]
	public void HitsFromObstaclesAndGapsCostHitPointsUntilTheLossScreenWhoseRetryAndMenuWork()
	{
		Launch game = worldSelect();
		game.run( "click 96 463", "wait 14" );
		bool obstacleHit = false, gapHit = false;
		// Ends when hit points reach 0, or after 120 seconds.
		for( int i = 0; i < 120 && RalnoTec.instance.getInt( CLOUD.INT_PLAYER_HP ) > 0; i++ )
		{
			int hp = RalnoTec.instance.getInt( CLOUD.INT_PLAYER_HP );
			string log = game.log;
			// Jumps only until the tutorial ends, so gaps are fallen into too: from then on a gap
			// opens at every chance, and obstacles wait until a gap has cost a hit point.
			if( log.Contains( "TUTORIAL END" ) && !gapHit )
			{
				set( generator( game ), "_gapChance", 1f );
				generator( game ).setObstaclePickupSpawning( TILE_SPAWN_MODE.PICKUPS );
			}
			// After the tutorial play is given 2, and 2 % 3 == 2 picks wait 1, so no input is
			// sent.
			play( game, log.Contains( "TUTORIAL END" ) ? 2 : i );
			if( RalnoTec.instance.getInt( CLOUD.INT_PLAYER_HP ) < hp )
			{
				// A fall into a gap hides the player until ground is under it again.
				bool fell = ((Player)get( world( game ), "_player" )).mode == PLAYER_MODE.RESPAWN_MERC || game.log.Substring( log.Length ).Contains( "## RESPAWNED ##" );
				if( fell && !gapHit )
				{
					generator( game ).setObstaclePickupSpawning( TILE_SPAWN_MODE.OBSTACLES );
				}
				// Each lost hit point is counted once: as a gap hit when the player fell,
				// otherwise as an obstacle hit.
				gapHit |= fell;
				obstacleHit |= !fell;
			}
		}
		Assert.True( obstacleHit && gapHit );
		Assert.Equal( PLAYER_MODE.DIE, ((Player)get( world( game ), "_player" )).mode );

		// On the loss screen 480 270 is Retry: a new world object starts over with the fly-in.
		game.run( "wait 6" );
		string shown = game.show();
		Assert.Contains( "text \"Try again!\"", shown );
		object lost = world( game );
		game.run( "click 480 270", "wait 3" );
		Assert.NotSame( lost, world( game ) );
		Assert.Equal( PLAYER_MODE.MILES_ON_MERC_FLYING, ((Player)get( world( game ), "_player" )).mode );

		// The second run is played to its own loss screen, whose 480 350 leads back to world
		// select with no world left.
		for( int i = 0; i < 150 && !game.show().Contains( "Try again!" ); i++ )
		{
			play( game, i );
		}
		game.run( "wait 1", "click 480 350", "wait 3" );
		Assert.Contains( "button mm_missions_button_thurio_1", game.show() );
		Assert.Null( world( game ) );
	}

	[Fact]
	public void ReachingTheEndPieceWinsSavesProgressAndScoreUnlocksTheUpgradeAndOpensLevel2()
	{
		Launch game = worldSelect();
		// With infinite health the level can only end at its end piece.
		ConstantsApp.OPTION_INFINITY_HEALTH = true;
		game.run( "click 96 463", "wait 3" );
		List<string> shown = new List<string>();
		// Stops once the result is logged and world select is back; every second's scene is kept,
		// since the win texts are gone by then.
		for( int i = 0; i < 150 && !( game.log.Contains( "LEVEL:" ) && game.show().Contains( "mm_missions_button_thurio_2" ) ); i++ )
		{
			play( game, i );
			shown.Add( game.show() );
		}
		Assert.Contains( shown, s => s.Contains( "text \"Mission complete!\"" ) );
		Assert.Contains( shown, s => s.Contains( "text \"New upgrade: Laserang!\"" ) );
		// Completed is 2, plus one for each glyph found.
		Assert.StartsWith( 2 + RalnoTec.instance.getInt( CLOUD.INT_GLYPHS_COLLECTED ) + ";0;", PlayerPrefs.GetString( "THURIO_progress" ) );
		// The first saved score is the run's score, followed by a semicolon.
		Assert.StartsWith( RalnoTec.instance.getFloat( CLOUD.FLOAT_SCORE ) + ";", PlayerPrefs.GetString( "THURIO_scores" ) );
		// Only the sixth unlock entry is set, the upgrade the win announced.
		Assert.Equal( "0;0;0;0;0;1;0", PlayerPrefs.GetString( "unlocks" ) );

		// Level 2's button logs BUTTON 1, so the log counts buttons from zero.
		game.run( "wait 2", "click 278 463", "wait 1" );
		Assert.Contains( "BUTTON 1 PRESSED", game.log );
	}

	[Fact]
	public void Level2CountsEachMissionItemCollected()
	{
		// Level 1 complete and the Laserang unlocked.
		Launch game = worldSelect( "{\"THURIO_progress\":\"2;0;0;0;0;0;0;0;0\",\"unlocks\":\"0;0;0;0;0;1;0\"}" );
		ConstantsApp.OPTION_INFINITY_HEALTH = true;
		List<int> counts = new List<int>();
		// Records the collectable count at each EVENT_SCORE_BIG, so seeing 1 and 2 shows the count
		// rising one item at a time.
		RalnoTec.instance.dispatcher.addEventListener( EVENT.EVENT_SCORE_BIG, e => counts.Add( RalnoTec.instance.getInt( CLOUD.INT_MISSION_COLLECTABLES ) ) );
		game.run( "click 278 463" );
		for( int i = 0; i < 150 && !game.log.Contains( "LEVEL:" ); i++ )
		{
			play( game, i );
		}
		Assert.Contains( "MISSION PICKUPS 3", game.log );
		Assert.Equal( 3, RalnoTec.instance.getInt( CLOUD.INT_MISSION_COLLECTABLES ) );
		Assert.Contains( 1, counts );
		Assert.Contains( 2, counts );
		// The log counts levels from zero too: the second level is LEVEL: 1.
		Assert.Contains( "LEVEL: 1 SCORE!", game.log );
	}

	[Fact]
	public void EndlessLevel9RunsUntilDeathAndSavesTheBestScore()
	{
		// Adds a saved best of 5 for level 9, the ninth scores entry, which this run must replace.
		Launch game = worldSelect( SAVE_TO_9.Replace( "\"unlocks\"", "\"THURIO_scores\":\"0;0;0;0;0;0;0;0;5\",\"unlocks\"" ) );
		// After 950 545 and two seconds, 864 463 is level 9's button; the level 8 test clicks 682
		// 463 in the same place.
		game.run( "click 950 545", "wait 2", "click 864 463", "wait 3" );
		// No infinite health here, so the run ends by death, within 600 seconds.
		for( int i = 0; i < 600 && RalnoTec.instance.getInt( CLOUD.INT_PLAYER_HP ) > 0; i++ )
		{
			play( game, i );
		}
		Assert.True( RalnoTec.instance.getFloat( CLOUD.FLOAT_MISSION_DISTANCE ) > 100 );
		game.run( "wait 8" );
		int score = (int)RalnoTec.instance.getFloat( CLOUD.FLOAT_SCORE );
		Assert.Contains( "LEVEL: 8 SCORE! " + score, game.log );
		Assert.EndsWith( ";" + score, PlayerPrefs.GetString( "THURIO_scores" ) );
	}

	[Fact]
	public void Level8EndsWithTheRescue()
	{
		Launch game = worldSelect( _SAVE_TO_8 );
		ConstantsApp.OPTION_INFINITY_HEALTH = true;
		game.run( "click 950 545", "wait 2", "click 682 463", "wait 3" );
		bool rescue = false, allComplete = false;
		for( int i = 0; i < 260 && !allComplete; i++ )
		{
			play( game, i );
			// Checked each second while a world exists; once the level ends world is null and the
			// player cannot be read.
			rescue |= world( game ) != null && ((Player)get( world( game ), "_player" )).mode == PLAYER_MODE.END_LEVEL_LORETTA;
			allComplete = game.show().Contains( "text \"All missions complete!\"" );
		}
		Assert.True( rescue && allComplete );
		Assert.Contains( "LEVEL: 7 SCORE!", game.log );
	}

	[Fact]
	public void ALongEndlessRunShowsEverySpecialDoingItsPart()
	{
		Launch game = worldSelect( SAVE_TO_9 );
		ConstantsApp.OPTION_INFINITY_HEALTH = true;
		// Listening starts before the level, so every event of the run is counted.
		Dictionary<EVENT, int> events = listen();
		HashSet<PLAYER_MODE> modes = new HashSet<PLAYER_MODE>();
		game.run( "click 950 545", "wait 2", "click 864 463", "wait 3" );
		for( int i = 0; i < 400; i++ )
		{
			play( game, i );
			modes.Add( ((Player)get( world( game ), "_player" )).mode );
		}
		// Each trick holds the rider in its own mode from its start event to its end event.
		Assert.Subset( modes, new HashSet<PLAYER_MODE> { PLAYER_MODE.TRICK_RAMP, PLAYER_MODE.MILES_BLASTBOARD_LOOP, PLAYER_MODE.MILES_BLASTBOARD_ZIPLINE, PLAYER_MODE.MILES_ON_MERC_BEAK_TWEAK } );
		EVENT[,] pairs = { { EVENT.EVENT_TRICK_RAMP_START, EVENT.EVENT_TRICK_RAMP_END }, { EVENT.EVENT_LOOP_START, EVENT.EVENT_LOOP_END },
			{ EVENT.EVENT_ZIPLINE_START, EVENT.EVENT_ZIPLINE_END }, { EVENT.EVENT_BEAK_TWEAK_START, EVENT.EVENT_BEAK_TWEAK_END },
			{ EVENT.EVENT_PLAYER_SWITCH_TO_BLASTBOARD, EVENT.EVENT_PLAYER_SWITCH_TO_MERC_COMPLETE }, { EVENT.EVENT_THROW_BOOMERANG, EVENT.EVENT_CATCH_BOOMERANG },
			{ EVENT.EVENT_POWERUP_SHIELD, EVENT.EVENT_POWERUP_SHIELD_END }, { EVENT.EVENT_POWERUP_HEATRAY, EVENT.EVENT_POWERUP_HEATRAY_END } };
		for( int i = 0; i < pairs.GetLength( 0 ); i++ )
		{
			// The start event's name is the failure message, naming the pair that was missed.
			Assert.True( events[pairs[i, 0]] > 0 && events[pairs[i, 1]] > 0, pairs[i, 0].ToString() );
		}
		Assert.Contains( "Makin a geyser!", game.log );
		Assert.Contains( "Makin a river!", game.log );
		Assert.True( RalnoTec.instance.getInt( CLOUD.INT_GLYPHS_COLLECTED ) > 0 );
	}

	[Fact]
	public void TheTutorialStartsEndsAndThenNormalSpawningStarts()
	{
		Launch game = worldSelect();
		Dictionary<EVENT, int> events = listen();
		game.run( "click 96 463", "wait 4" );
		// Spawning is off through the fly-in and the tutorial: no ground spike is placed.
		Assert.All( (Obstacle[])get( get( generator( game ), "_obstacles" ), "_activeObstacles" ), pObstacle => Assert.Null( pObstacle ) );
		game.run( "wait 12" );
		TileGenerator tiles = generator( game );
		Assert.Equal( 1, events[EVENT.EVENT_TUTORIAL_START] );
		Assert.True( tiles.tutorial );
		Assert.Equal( PICKUP_SPAWN_MODE.NONE, ((PickupGenerator)get( tiles, "_pickups" )).mode );

		// At most 30 played seconds for the tutorial to end.
		for( int i = 0; i < 30 && events[EVENT.EVENT_TUTORIAL_END] == 0; i++ )
		{
			play( game, i );
		}
		Assert.Equal( 1, events[EVENT.EVENT_TUTORIAL_END] );
		Assert.False( tiles.tutorial );
		Assert.Equal( PICKUP_SPAWN_MODE.NORMAL, ((PickupGenerator)get( tiles, "_pickups" )).mode );
		Assert.Equal( OBSTACLE_SPAWN_MODE.NORMAL, get( get( tiles, "_obstacles" ), "_mode" ) );
		Assert.Equal( BIOME.BALANCED, tiles.biome );
	}

	//---------------------------------------
	// HELPERS
	//---------------------------------------
	/// <summary>
	/// World select after the purchase notice, from a saved game when one is given.
	/// </summary>
	public static Launch worldSelect( string pSave = null )
	{
		// Each launch gets its own temporary folder, and the save file is written there before
		// Launch reads it.
		string data = Launch.newDataPath();
		if( pSave != null )
		{
			File.WriteAllText( Path.Combine( data, "PlayerPrefs.json" ), pSave );
		}
		Launch game = new Launch( data );
		// Space passes the splash and Escape closes the purchase notice.
		game.run( "wait 1", "press Space", "press Escape", "wait 3" );
		UnityEngine.Random.seed = 21;
		// WMRandom keeps a private System.Random, which is replaced by reflection on RalnoTec's
		// instance; both sources use seed 21.
		typeof( WMRandom ).GetField( "_random", BindingFlags.Instance | BindingFlags.NonPublic ).SetValue( RalnoTec.instance.random, new System.Random( 21 ) );
		return game;
	}

	/// <summary>
	/// One second of a player: a held jump every third second and a tap on the right half the next.
	/// </summary>
	public static void play( Launch pGame, int pSecond )
	{
		// Seconds 0, 3 and 6 hold Space for 0.6; seconds 1, 4 and 7 click the right half at 800
		// 280; seconds 2, 5 and 8 only wait.
		pGame.run( pSecond % 3 == 0 ? "hold Space 0.6" : pSecond % 3 == 1 ? "click 800 280" : "wait 1" );
	}

	/// <summary>
	/// Counts of every event dispatched from now on.
	/// </summary>
	public static Dictionary<EVENT, int> listen()
	{
		Dictionary<EVENT, int> counts = new Dictionary<EVENT, int>();
		foreach( EVENT id in Enum.GetValues( typeof( EVENT ) ) )
		{
			// A copy per value for the lambda to capture, so each handler counts its own event.
			EVENT key = id;
			counts[key] = 0;
			RalnoTec.instance.dispatcher.addEventListener( key, e => counts[key]++ );
		}
		return counts;
	}

	public static void set( object pObject, string pField, object pValue )
	{
		// Looks only at non-public instance fields, from the object's class up through its bases;
		// a name that is not found sets nothing and raises no error.
		for( Type type = pObject.GetType(); type != null; type = type.BaseType )
		{
			FieldInfo field = type.GetField( pField, BindingFlags.Instance | BindingFlags.NonPublic );
			if( field != null )
			{
				field.SetValue( pObject, pValue );
				return;
			}
		}
	}

	public static object world( Launch pGame )
	{
		// Null while no level is running, as after quitting to world select.
		return get( pGame.main, "_world" );
	}

	public static TileGenerator generator( Launch pGame )
	{
		// The tile generator hangs off the world's environment field.
		return (TileGenerator)get( get( world( pGame ), "_envrionment" ), "_tileGenerator" );
	}

	/// <summary>
	/// A private or protected field, looked up through the base classes.
	/// </summary>
	public static object get( object pObject, string pField )
	{
		// The most derived class's field wins; a name that is not found gives null, not an error.
		for( Type type = pObject.GetType(); type != null; type = type.BaseType )
		{
			FieldInfo field = type.GetField( pField, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public );
			if( field != null )
			{
				return field.GetValue( pObject );
			}
		}
		return null;
	}
}
