// Rules of the tile generator that the gameplay jobs rest on, checked in running Thurio levels
// started from world select; private state is read by reflection only where no getter shows it.
using System;
using System.Collections.Generic;
using Xunit;

public class TileGeneratorTests
{
	// Level 1 complete, so levels 1 and 2 replay without their tutorials.
	private const string _SAVE = "{\"THURIO_progress\":\"2;2;0;0;0;0;0;0;0\",\"unlocks\":\"0;0;0;0;0;1;0\"}";

	[Fact]
	public void TilesPastTheLeftEdgeAreHiddenAndDroppedButTheChainsLastTileStays()
	{
		// Level 9 with infinite health. Every frame for 600 frames, each tile seen so far is
		// checked.
		Launch game = _level( 9 );
		ConstantsApp.OPTION_INFINITY_HEALTH = true;
		TileGenerator tiles = GameplayTests.generator( game );
		List<WorldTile> active = (List<WorldTile>)GameplayTests.get( tiles, "_activeTiles" );
		// seen gathers the active tiles before each frame, so a tile dropped during that frame is
		// still checked once. Tiles no longer active are removed afterwards.
		HashSet<WorldTile> seen = new HashSet<WorldTile>();
		int dropped = 0;
		for( int i = 0; i < 600; i++ )
		{
			seen.UnionWith( active );
			game.runner.frames( 1 );
			foreach( WorldTile tile in seen )
			{
				// A tile is behind when its right end, pos.x + rightX, is left of leftEdge. The
				// chain's last tile is exempt and may stay while behind.
				bool behind = tile.pos.x + tile.rightX < tiles.leftEdge && tile != GameplayTests.get( tiles, "_lastTile" );
				Assert.Equal( !behind, active.Contains( tile ) );
				// Counts behind tiles that are also hidden. More than 20 over the run shows that
				// hiding goes with dropping.
				dropped += behind && !tile.renderable.visible ? 1 : 0;
			}
			seen.RemoveWhere( tile => !active.Contains( tile ) );
		}
		Assert.True( dropped > 20 );

		// A gap wider than the screen keeps its left cliff, from which the far side is measured.
		_until( game, () => !tiles.inGap );
		// Biome changes are held off, and a 4000-wide gap is forced as soon as possible with
		// chance 1 and no cooldown.
		GameplayTests.set( tiles, "_biomeDistance", float.MaxValue );
		GameplayTests.set( tiles, "_gapBaseDist", 4000f );
		GameplayTests.set( tiles, "_gapChance", 1f );
		GameplayTests.set( tiles, "_gapCooldown", 0f );
		_until( game, () => tiles.inGap );
		// As the gap opens, _lastTile is its left cliff.
		WorldTile cliff = (WorldTile)GameplayTests.get( tiles, "_lastTile" );
		_until( game, () => !tiles.inGap );
		// By the gap's end the cliff is behind leftEdge yet was kept until then. The far side now
		// replaces it as last tile.
		Assert.True( cliff.pos.x + cliff.rightX < tiles.leftEdge );
		Assert.NotSame( cliff, GameplayTests.get( tiles, "_lastTile" ) );
	}

	[Fact]
	public void AGapsFarSideStartsTheGapWidthPastTheLeftCliffAtTheGapsEndHeight()
	{
		Launch game = _level( 1 );
		TileGenerator tiles = GameplayTests.generator( game );
		// Chance 1 makes a gap come at the first chance.
		GameplayTests.set( tiles, "_gapChance", 1f );
		_until( game, () => tiles.inGap );
		WorldTile cliff = (WorldTile)GameplayTests.get( tiles, "_lastTile" );
		float width = (float)GameplayTests.get( tiles, "_gapDist" );
		// 10 px past the cliff's right end is over the gap. The floor there is the generator's
		// ground value, and no tile is below.
		float x = cliff.pos.x + cliff.rightX + 10;
		Assert.Equal( tiles.ground, tiles.getFloor( x, -1000 ) );
		Assert.Null( tiles.getTileBelow( x, -1000 ) );

		_until( game, () => !tiles.inGap );
		WorldTile far = (WorldTile)GameplayTests.get( tiles, "_lastTile" );
		Assert.Contains( far.type, new[] { TILE_TYPE.CLIFF_END_RIGHT, TILE_TYPE.CLIFF_END_RAMP_RIGHT } );
		// The far tile's left end sits width past the cliff's right end. A cliff ending at 1000
		// with a 400 gap puts pos.x + leftX at 1400, to 2 decimals.
		Assert.Equal( cliff.pos.x + cliff.rightX + width, far.pos.x + far.leftX, 2 );
		// The far tile's top, pos.y minus offsetY, is at gapEndY.
		Assert.Equal( tiles.gapEndY, far.pos.y - far.offsetY, 2 );
	}

	[Fact]
	public void OnTheMercAGeyserMayComeOnceTheSpecialDistanceIsDownToItsLastQuarter()
	{
		Launch game = _level( 9 );
		ConstantsApp.OPTION_INFINITY_HEALTH = true;
		TileGenerator tiles = GameplayTests.generator( game );
		// Split gives one part more than the number of messages, which still works for comparing
		// before and after.
		Func<int> geysers = () => game.log.Split( "Makin a geyser!" ).Length;
		_until( game, () => !(bool)GameplayTests.get( tiles, "_splitPath" ) );
		int before = geysers();
		// The special distance is set to 700 and the cooldown to 0. The wait stops at a new geyser
		// or when the distance runs out, and only a geyser passes.
		GameplayTests.set( tiles, "_specialTileDist", 700f );
		GameplayTests.set( tiles, "_spawnGeyserCooldown", 0f );
		_until( game, () => geysers() > before || (float)GameplayTests.get( tiles, "_specialTileDist" ) <= 0 );
		Assert.True( geysers() > before );
	}

	[Fact]
	public void SetPiecesSpawnAtTheRightEdgeAtTheirDistanceAndTheEndPieceAtTheMissionDistance()
	{
		Launch game = _level( 1 );
		ConstantsApp.OPTION_INFINITY_HEALTH = true;
		TileGenerator tiles = GameplayTests.generator( game );
		Mission mission = (Mission)GameplayTests.get( tiles, "_mission" );
		// The glyph pieces and then the end piece pair up with 25, 50, 75 and 120 metres in order.
		List<SetPiece> pieces = new List<SetPiece>( mission.glyphSetPieces ) { mission.endSetpiece };
		float[] distances = { 25, 50, 75, 120 };
		bool[] spawned = new bool[pieces.Count];
		// Runs for up to 1800 frames and stops once the end piece spawns.
		for( int i = 0; i < 1800 && !mission.endSetpiece.spawned; i++ )
		{
			game.runner.frames( 1 );
			float metres = RalnoTec.instance.getFloat( CLOUD.FLOAT_MISSION_DISTANCE );
			for( int p = 0; p < pieces.Count; p++ )
			{
				// Due at its distance, the piece comes with the next tile the chain needs outside a
				// gap.
				Assert.True( metres >= distances[p] || !pieces[p].spawned );
				// On the frame a piece first shows as spawned, its left end must be no more than
				// 300 left of rightEdge.
				if( pieces[p].spawned && !spawned[p] )
				{
					Assert.True( pieces[p].pos.x + pieces[p].leftX > tiles.rightEdge - 300 );
				}
				spawned[p] = pieces[p].spawned;
			}
		}
		Assert.True( spawned[0] && spawned[1] && spawned[2] && spawned[3] );
	}

	[Fact]
	public void RepeatedTransitionFlatKeepsTheBiomeDistanceSoTheRideSwapHappens()
	{
		Launch game = _level( 9 );
		TileGenerator tiles = GameplayTests.generator( game );
		// listen counts each event as it fires.
		Dictionary<EVENT, int> events = GameplayTests.listen();
		// Two metres of ride left: Envrionment asks for TRANSITION_FLAT every frame from here.
		GameplayTests.set( GameplayTests.get( GameplayTests.world( game ), "_envrionment" ), "_mercLength", 2f );
		float travelled = -1;
		for( int i = 0; i < 300 && events[EVENT.EVENT_PLAYER_SWITCH_TO_BLASTBOARD] == 0; i++ )
		{
			game.runner.frames( 1 );
			// While the biome is TRANSITION_FLAT, biomeDistance must grow every frame; being asked
			// for the same biome again must not reset it.
			if( tiles.biome == BIOME.TRANSITION_FLAT )
			{
				Assert.True( tiles.biomeDistance > travelled );
				travelled = tiles.biomeDistance;
			}
		}
		Assert.Equal( 1, events[EVENT.EVENT_PLAYER_SWITCH_TO_BLASTBOARD] );
		// At least 300 must be travelled in the flat before the swap to blastboard.
		Assert.True( travelled >= 300 );

		// A real change does reset it: one frame into BALANCED it is under 50.
		tiles.changeBiome( BIOME.BALANCED );
		game.runner.frames( 1 );
		Assert.True( tiles.biomeDistance < 50 );
	}

	[Fact]
	public void FloorAndCeilingUnderASetPieceComeFromItsTilesAndTheGroundBelowItIsThePieceItself()
	{
		Launch game = _level( 2 );
		ConstantsApp.OPTION_INFINITY_HEALTH = true;
		TileGenerator tiles = GameplayTests.generator( game );
		SetPiece cave = ((Mission)GameplayTests.get( tiles, "_mission" )).glyphSetPieces[1];
		Player player = (Player)GameplayTests.get( GameplayTests.world( game ), "_player" );
		// y grows downward here, so a ceiling larger than tileCeiling is a lower cave roof over
		// the rider.
		_until( game, () => cave.spawned && cave.getCeiling( 0, player.pos.y ) > tiles.tileCeiling );
		float y = player.pos.y;
		// At x 0 the ceiling and floor are the cave's, and playerCeiling agrees to 1 decimal. 10
		// px past the cave's right end, the ceiling is tileCeiling again.
		Assert.Equal( cave.getCeiling( 0, y ), tiles.getCeiling( 0, y ) );
		Assert.Equal( cave.getCeiling( 0, y ), tiles.playerCeiling, 1 );
		Assert.Equal( cave.getFloor( 0, y ), tiles.getFloor( 0, y ) );
		Assert.Same( cave, tiles.getTileBelow( 0, y ) );
		Assert.Equal( tiles.tileCeiling, tiles.getCeiling( cave.pos.x + cave.rightX + 10, y ) );
	}

	[Fact]
	public void HittingThePitLineRespawnsARiderButLetsTheEndingOrTheDeathPlayOut()
	{
		Launch game = _level( 1 );
		ConstantsApp.OPTION_INFINITY_HEALTH = true;
		Dictionary<EVENT, int> events = GameplayTests.listen();
		TileGenerator tiles = GameplayTests.generator( game );
		BaseEndSetPiece end = (BaseEndSetPiece)((Mission)GameplayTests.get( tiles, "_mission" )).endSetpiece;
		Player player = (Player)GameplayTests.get( GameplayTests.world( game ), "_player" );
		// A riding player hitting the pit line goes to RESPAWN_MERC at y 5000.
		tiles.playerHitGround();
		Assert.Equal( PLAYER_MODE.RESPAWN_MERC, player.mode );
		Assert.Equal( 5000, player.pos.y );

		// Respawned over a set piece, the rider lands on its ground.
		_until( game, () => end.spawned && end.pos.x + end.leftX < -20 && end.endLocationX - 200 > 150 );
		tiles.playerHitGround();
		game.runner.frames( 3 );
		Assert.Equal( PLAYER_MODE.MILES_ON_MERC_NORMAL, player.mode );
		// A smaller y is higher, so the rider stands above the piece's floor.
		Assert.True( player.pos.y < tiles.getFloor( 0, -10000 ) );

		// Falling to the pit line on the frame before the end is reached, the rider still ends it.
		_until( game, () => end.endLocationX - 200 <= 0 );
		// The pit line is hit once endLocationX minus 200 reaches 0. Level 0 still logs its end,
		// and game over fires exactly once.
		tiles.playerHitGround();
		_until( game, () => game.log.Contains( "LEVEL: 0" ) );
		Assert.Equal( 1, events[EVENT.EVENT_GAME_OVER] );

		Launch again = _level( 1 );
		player = (Player)GameplayTests.get( GameplayTests.world( again ), "_player" );
		// A dead player stays in DIE when it hits the pit line.
		player.die();
		GameplayTests.generator( again ).playerHitGround();
		Assert.Equal( PLAYER_MODE.DIE, player.mode );
	}

	[Fact]
	public void ADoubleJumpFromTheHighestTileTheGeneratorMakesRisesAsFarAsFromLowGround()
	{
		Launch game = _level( 9 );
		ConstantsApp.OPTION_INFINITY_HEALTH = true;
		TileGenerator tiles = GameplayTests.generator( game );
		object world = GameplayTests.world( game );
		// A slope may still climb from _maxTileY, so the highest tile is one slope above it.
		float highest = (float)GameplayTests.get( tiles, "_maxTileY" ) + ((Dictionary<TILE_TYPE, WorldTile[]>)GameplayTests.get( tiles, "_tilesByType" ))[TILE_TYPE.SLOPE_UP][0].height;
		Func<Player> rider = () => (Player)GameplayTests.get( world, "_player" );
		// The floor of the flat tile the board rider stands on.
		Func<float> standing = () => rider().mode == PLAYER_MODE.MILES_BLASTBOARD && rider().onGround && tiles.getTileBelow( rider().pos.x, rider().pos.y )?.type == TILE_TYPE.FLAT ? (float)GameplayTests.get( world, "_playerFloor" ) : float.NaN;

		// standing() is NaN unless the rider is on a flat tile. Every comparison with NaN is
		// false, so the loop keeps stepping for up to 20000 frames.
		for( int i = 0; i < 20000 && !( Math.Abs( standing() - highest ) < 0.5f ); i++ )
		{
			game.runner.frames( 1 );
		}
		Assert.Equal( highest, standing(), 1 );
		// The rise from the highest tile is compared with the rise from a floor more than 150
		// lower. Both must exceed 350 and match to 1 decimal.
		float high = _doubleJump( game, rider() );
		_until( game, () => standing() > highest + 150 );
		float low = _doubleJump( game, rider() );
		Assert.True( low > 350 );
		Assert.Equal( low, high, 1 );
	}

	/// <summary>
	/// Jumps, jumps again at the top, and returns how far the rider rose.
	/// </summary>
	private static float _doubleJump( Launch pGame, Player pPlayer )
	{
		// y grows downward, so rest minus the final y is the rise.
		float rest = pPlayer.pos.y;
		pGame.run( "press Space" );
		// velocity.y reaching 0 or more marks a jump's top. The second press comes at the first
		// top, and the result is read at the second.
		_until( pGame, () => pPlayer.velocity.y >= 0 );
		pGame.run( "press Space" );
		_until( pGame, () => pPlayer.velocity.y >= 0 );
		return rest - pPlayer.pos.y;
	}

	/// <summary>
	/// Thurio level n (from 1) chosen at world select, run until the rider has landed.
	/// </summary>
	private static Launch _level( int pLevel )
	{
		// Level 9 uses the save that reaches it, a click at 950 545, and its button at 864. Other
		// levels are 182 px apart, so level 2 is at 96 + 182 = 278.
		Launch game = GameplayTests.worldSelect( pLevel == 9 ? GameplayTests.SAVE_TO_9 : _SAVE );
		game.run( pLevel == 9 ? "click 950 545" : "wait 1", "wait 2", "click " + ( pLevel == 9 ? 864 : 96 + 182 * ( pLevel - 1 ) ) + " 463", "wait 15" );
		return game;
	}

	private static void _until( Launch pGame, System.Func<bool> pDone )
	{
		// Steps up to 3000 frames. The assert fails the test if pDone is still false.
		for( int i = 0; i < 3000 && !pDone(); i++ )
		{
			pGame.runner.frames( 1 );
		}
		Assert.True( pDone() );
	}
}
