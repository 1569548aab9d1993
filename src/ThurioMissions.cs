public class ThurioMissions
{
	/// <summary>
	/// Mission index to the item it unlocks. Index 2 has no case, so it and every index past 5,
	/// including endless 8, give NONE.
	/// </summary>
	public static UNLOCK_ITEM getMissionUnlockItem(int pLevel) {
		switch(pLevel) {
			case 0: return UNLOCK_ITEM.LASER_RANG;
			case 1: return UNLOCK_ITEM.BLAST_BOARD;
			case 3: return UNLOCK_ITEM.HEAT_RAY;
			case 4: return UNLOCK_ITEM.SHIELD;
			case 5: return UNLOCK_ITEM.BOOST;
			default: return UNLOCK_ITEM.NONE;
		}
	}
	
	public ThurioMissions()
	{
	}
	public void dispose() {
		
	}
	
	/// <summary>
	/// Count includes the endless slot, so valid indexes run 0 to 8 and story missions are 0 to 7.
	/// </summary>
	public static int getNumLevels() {
		return 9;	// Last one 0-indexed - 8 is endless
	}
	
	/// <summary>
	/// Builds a fresh Mission for the given index. An index outside 0 to 8 hits no case and returns
	/// a Mission with only the unlock item, empty glyph slots and default obstacle data, and no
	/// tile generator.
	/// </summary>
	public static Mission getMission(int pLevel) {
		Mission mission = new Mission();
		
		// Every case fills all three slots, so callers can rely on three glyph set pieces for
		// indexes 0 to 8.
		mission.glyphSetPieces 		= new SetPiece[3];
		// Starts from ObstacleData defaults (base 0, max 5, no meteors); each case overrides only
		// what it sets.
		mission.obstacleData 		= new ObstacleData();
		
		mission.unlockItem			= getMissionUnlockItem(pLevel);
		
		switch(pLevel) {
		    case 0:
				mission.tileGenerator = new TGThurioLevel1();
				// Difficulty climbs from base toward max; keep base at or below max.
				mission.obstacleData.baseDifficulty	= 1.0f;
				mission.obstacleData.maxDifficulty	= 1.5f;
			    mission.backgroundAsset				= "thurio_tileble_bg_1";
				// DISTANCE missions end at this distance, where endSetpiece is placed; the glyph
				// distances below (25, 50, 75) sit inside it.
				mission.distance 					= 120;
				mission.type						= MISSION_TYPE.DISTANCE;
				mission.tutorial					= TUTORIAL_TYPE.MERC;
				mission.endSetpiece					= new ThurioRover();
				mission.blastboard					= false;
				mission.spawnPowerups				= false;
				mission.useSplitPath				= false;
				mission.useBeakTweak				= false;
				mission.useLoop						= false;
				mission.glyphSetPieces[0] 			= new ThurioGlyph1(25);	        // parameter is the distance at which to spawn the set piece
				mission.glyphSetPieces[1] 			= new ThurioGlyph2(50);	        // parameter is the distance at which to spawn the set piece
				mission.glyphSetPieces[2] 			= new ThurioGlyph1(75);	        // parameter is the distance at which to spawn the set piece
				mission.missionSuccessVO		= "vo_gameplay_mission_success";
				mission.missionBriefingVO		= "vo_thurio_briefing_1";
				mission.missionStartVO			= "vo_gameplay_mission_start_generic_2";
				mission.music						= "music_thurio_2";
			    break;
			
			// COLLECT_ITEMS mission: no distance or end set piece is set here, so the goal is the
			// three collectables.
			case 1:
				mission.tileGenerator 				= new TGThurioLevel2();
				mission.obstacleData.baseDifficulty	= 1.0f;
				mission.obstacleData.maxDifficulty	= 2.0f;
	            mission.backgroundAsset = "thurio_tileble_bg_4";
				mission.type						= MISSION_TYPE.COLLECT_ITEMS;
				mission.tutorial					= TUTORIAL_TYPE.LASER_RANG;
				mission.blastboard					= false;
				mission.useSplitPath				= false;
				mission.useBeakTweak				= false;
				mission.useLoop						= false;
				
				// Only missions 1 and 4 set a powerup timer; the others keep the Mission default.
				mission.powerupTimer				= 45;
				
				mission.glyphSetPieces[0] 			= new ThurioGlyph2(30);		    	// parameter is the distance at which to spawn the set piece
				mission.glyphSetPieces[1] 			= new ThurioCave1(75);		    	// parameter is the distance at which to spawn the set piece
				mission.glyphSetPieces[2] 			= new ThurioGlyph4(125);	        // parameter is the distance at which to spawn the set piece
				mission.collectableSetpieces	 	= new SetPiece[3];
				// Pickups at 50, 100 and 150 interleave with the glyphs at 30, 75 and 125 so no
				// two share a distance.
				mission.collectableSetpieces[0] 	= new ThurioMissionPickup1(50, ASSET.thurio_mission_2_1);		// important note, the float passed into the set piece determines where it is placed. also, several classes is cleaner
				mission.collectableSetpieces[1] 	= new ThurioMissionPickup4(100, ASSET.thurio_mission_2_2);		// important note, the float passed into the set piece determines where it is placed. also, several classes is cleaner
				mission.collectableSetpieces[2] 	= new ThurioMissionPickup2(150, ASSET.thurio_mission_2_3);		// important note, the float passed into the set piece determines where it is placed. also, several classes is cleaner
				mission.missionSuccessVO		= "vo_gameplay_mission_success";
				mission.missionBriefingVO		= "vo_thurio_briefing_2";
				mission.missionStartVO			= "vo_gameplay_mission_start_generic_1";
				mission.music						= "music_thurio_2";
			    break;
			
			case 2:
				mission.tileGenerator 				= new TGThurioLevel3();
				mission.obstacleData.baseDifficulty	= 1.5f;
				mission.obstacleData.maxDifficulty	= 2.0f;
	            mission.backgroundAsset				= "thurio_tileble_bg_3";
				mission.type						= MISSION_TYPE.COLLECT_ITEMS;
				mission.tutorial					= TUTORIAL_TYPE.BLASTBOARD;
				mission.blastboard					= true;
				// Starts on the blastboard, so blastboard must also be true.
				mission.startOnBlastboard			= true;
				mission.useSplitPath				= false;
				mission.useBeakTweak				= false;
				mission.useLoop						= true;
				// Mission 2 alternates 300 on foot with 150 on the blastboard, repeating because
				// useLoop is true.
				mission.mercLength					= 300;
				mission.blastBoardLength			= 150;
				
				mission.glyphSetPieces[0] 			= new ThurioGlyph3(75);		    	// parameter is the distance at which to spawn the set piece
				mission.glyphSetPieces[1] 			= new ThurioGlyphCave1(125);		// parameter is the distance at which to spawn the set piece
				mission.glyphSetPieces[2] 			= new ThurioGlyph4(175);	        // parameter is the distance at which to spawn the set piece

				mission.collectableSetpieces	 	= new SetPiece[3];
				mission.collectableSetpieces[0] 	= new ThurioMissionPickup4(50, ASSET.thurio_mission_3_1);		// important note, the float passed into the set piece determines where it is placed. also, several classes is cleaner
				mission.collectableSetpieces[1] 	= new ThurioMissionPickup1(100, ASSET.thurio_mission_3_2);		// important note, the float passed into the set piece determines where it is placed. also, several classes is cleaner
				mission.collectableSetpieces[2] 	= new ThurioMissionPickup2(200, ASSET.thurio_mission_3_3);		// important note, the float passed into the set piece determines where it is placed. also, several classes is cleaner

				mission.missionSuccessVO		= "vo_gameplay_mission_success";
				mission.missionBriefingVO		= "vo_thurio_briefing_3";
				mission.missionStartVO			= "vo_gameplay_mission_start_generic_3";
				mission.music						= "music_thurio_1";
			    break;

			case 3:
				mission.tileGenerator 				= new TGThurioLevel4();
				// Difficulty here (2.0 to 2.5) sits below mission 4 (3.0 to 3.5) but above mission
				// 5 (2.5 to 3.0), so the levels do not rise strictly in order.
				mission.obstacleData.baseDifficulty	= 2.0f;
				mission.obstacleData.maxDifficulty	= 2.5f;
	            mission.backgroundAsset = "thurio_tileble_bg_4";
				mission.type						= MISSION_TYPE.COLLECT_ITEMS;
				mission.blastboard					= false;
				mission.useBeakTweak				= true;
				mission.useLoop						= false;

				mission.glyphSetPieces[0] 			= new ThurioGlyph4(75);		    	// parameter is the distance at which to spawn the set piece
				mission.glyphSetPieces[1] 			= new ThurioGlyph1(100);		    // parameter is the distance at which to spawn the set piece
				mission.glyphSetPieces[2] 			= new ThurioGlyph2(175);	        // parameter is the distance at which to spawn the set piece

				mission.collectableSetpieces 		= new SetPiece[3];
				mission.collectableSetpieces[0] 	= new ThurioMissionPickup7(50, ASSET.thurio_mission_4_1);		// important note, the float passed into the set piece determines where it is placed. also, several classes is cleaner
				mission.collectableSetpieces[1] 	= new ThurioMissionPickup8(150, ASSET.thurio_mission_4_2);		// important note, the float passed into the set piece determines where it is placed. also, several classes is cleaner
				mission.collectableSetpieces[2] 	= new ThurioMissionPickup9(250, ASSET.thurio_mission_4_3);		// important note, the float passed into the set piece determines where it is placed. also, several classes is cleaner

				mission.missionSuccessVO		= "vo_gameplay_mission_success";
				mission.missionBriefingVO		= "vo_thurio_briefing_4";
				mission.missionStartVO			= "vo_gameplay_mission_start_generic_1";
				mission.music						= "music_thurio_1";
			    break;

			case 4:
				mission.tileGenerator				= new TGThurioLevel5();
				mission.obstacleData.baseDifficulty	= 3.0f;
				mission.obstacleData.maxDifficulty	= 3.5f;
	            mission.backgroundAsset = "thurio_tileble_bg_2";
				// Last glyph at 250 stays inside the 350 distance.
				mission.distance 					= 350;
				mission.type						= MISSION_TYPE.DISTANCE;
				mission.endSetpiece					= new ThurioEndPiece();
				mission.tutorial					= TUTORIAL_TYPE.HEATRAY;
				
				mission.blastboard					= true;
				mission.startOnBlastboard			= true;
				mission.blastBoardLength			= 250;
				mission.useSplitPath				= false;
				
				mission.powerupTimer				= 15;

				mission.glyphSetPieces[0] 			= new ThurioGlyph1(100);		    // parameter is the distance at which to spawn the set piece
				mission.glyphSetPieces[1] 			= new ThurioGlyphCave1(175);	// parameter is the distance at which to spawn the set piece
				mission.glyphSetPieces[2] 			= new ThurioGlyph3(250);		// parameter is the distance at which to spawn the set piece
				mission.missionSuccessVO		= "vo_gameplay_mission_success";
				mission.missionBriefingVO		= "vo_thurio_briefing_5";
				mission.missionStartVO			= "vo_gameplay_mission_start_generic_2";
				mission.music						= "music_thurio_2";
			    break;

			case 5:
				mission.tileGenerator 				= new TGThurioLevel6();
				mission.obstacleData.baseDifficulty	= 2.5f;
				mission.obstacleData.maxDifficulty	= 3.0f;
				mission.type						= MISSION_TYPE.DISTANCE;
				mission.endSetpiece					= new ThurioEndPiece();
				mission.distance 					= 400;
				mission.tutorial					= TUTORIAL_TYPE.SHIELD;
				// Meteors are turned on only in mission 5 and endless; mission 7 clears the flag
				// explicitly.
				mission.obstacleData.meteors		= true;
	            mission.backgroundAsset = "thurio_tileble_bg_3";

				mission.blastboard					= true;
				mission.mercLength					= 200;
				mission.blastBoardLength			= 100;
				
				mission.glyphSetPieces[0]			= new ThurioCave2(30);			// Thurio looping cave, well and chasm	parameter is the distance at which to spawn the set piece
				mission.glyphSetPieces[1]			= new ThurioGlyph3(125);		// parameter is the distance at which to spawn the set piece
				mission.glyphSetPieces[2]			= new ThurioGlyph4(200);	    // parameter is the distance at which to spawn the set piece
				mission.missionSuccessVO		= "vo_gameplay_mission_success";
				mission.missionBriefingVO		= "vo_thurio_briefing_6";
				mission.missionStartVO			= "vo_gameplay_mission_start_generic_3";
				mission.music						= "music_thurio_2";
			    break;

			case 6:
				mission.tileGenerator = new TGThurioLevel7();
				mission.obstacleData.baseDifficulty	= 3.0f;
				mission.obstacleData.maxDifficulty	= 3.5f;
	            mission.backgroundAsset = "thurio_tileble_bg_1";
				mission.type						= MISSION_TYPE.DISTANCE;
				mission.tutorial					= TUTORIAL_TYPE.BOOST;
				mission.endSetpiece					= new ThurioEndPiece();
				mission.distance 					= 400;
				mission.blastboard					= false;
				
				mission.glyphSetPieces[0]			= new ThurioGlyphWater1(75);	// parameter is the distance at which to spawn the set piece
				mission.glyphSetPieces[1]			= new ThurioCave3(100);			// epic cave here		parameter is the distance at which to spawn the set piece
				mission.glyphSetPieces[2]			= new ThurioGlyph2(200);	    // parameter is the distance at which to spawn the set piece
				mission.missionSuccessVO		= "vo_gameplay_mission_success";
				mission.missionBriefingVO		= "vo_thurio_briefing_7";
				mission.missionStartVO			= "vo_gameplay_mission_start_generic_1";
				mission.music						= "music_thurio_3";
			    break;
			    
			case 7:
				mission.tileGenerator				= new TGThurioLevel8();
				mission.obstacleData.baseDifficulty	= 3.0f;
				mission.obstacleData.maxDifficulty	= 4.0f;
	            mission.backgroundAsset				= "thurio_tileble_bg_2";
				mission.distance 					= 500;
				mission.type						= MISSION_TYPE.DISTANCE;
				
				mission.blastboard					= true;
				mission.startOnBlastboard			= true;
				mission.obstacleData.meteors		= false;
				mission.blastBoardLength			= 300;
				// Mission 7 ends on a rescue rather than the plain end piece, so its success voice
				// line is the Loretta one, not the generic success line.
				mission.mercLength					= 600;
				
				mission.endSetpiece					= new ThurioLoretta();
				mission.endType						= END_TYPE.SAVE_LORETTA_THURIO;
				
				mission.glyphSetPieces[0]			= new ThurioGlyphWater1(100);	// parameter is the distance at which to spawn the set piece
				mission.glyphSetPieces[1]			= new ThurioGlyphWater2(250);	// Loretta Pyramid		parameter is the distance at which to spawn the set piece
				mission.glyphSetPieces[2]			= new ThurioGlyphCave1(350);	// parameter is the distance at which to spawn the set piece
				mission.missionSuccessVO		= "vo_thurio_loretta_saved";
				mission.missionBriefingVO		= "vo_thurio_briefing_8";
				mission.missionStartVO			= "vo_thurio_mission_start_save_loretta";
				mission.music						= "music_thurio_3";
			    break;

		    // Endless has no distance, tutorial or end set piece; difficulty spans the full 1 to 5
		    // range and glyphs are spaced wider (250, 500, 1000).
		    case 8: // ENDLLESS MODE
				mission.backgroundAsset				= "thurio_tileble_bg_3";
				mission.obstacleData.baseDifficulty	= 1.0f;
				mission.obstacleData.maxDifficulty	= 5.0f;
				mission.obstacleData.meteors = true;
				mission.glyphSetPieces[0]			= new ThurioGlyph1(250);	// parameter is the distance at which to spawn the set piece
				mission.glyphSetPieces[1]			= new ThurioGlyphCave1(500);
				mission.glyphSetPieces[2]			= new ThurioGlyphWater2(1000);
				mission.blastboard					= true;
				mission.type						= MISSION_TYPE.ENDLESS;
				mission.tileGenerator 				= new TGThurioEndless();
				mission.missionSuccessVO		= "vo_gameplay_mission_success";
				mission.missionBriefingVO		= "vo_gameplay_briefing_generic";
				mission.missionStartVO			= "vo_gameplay_mission_start_endless";
				mission.music						= "music_thurio_1";
			    break;
		}
		
		// A tutorial plays only the first time a level is played on this planet; replays clear it
		// after the case has set it.
		if(SaveData.instance.levelPlayed(pLevel, PLANET.THURIO)) {
			mission.tutorial = TUTORIAL_TYPE.NONE;
		}

		UnityEngine.Debug.Log("MISSION TUTORIAL TYPE: " + mission.tutorial);
		
		return mission;
	}
}
