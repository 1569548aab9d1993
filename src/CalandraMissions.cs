/*
 * Builds the configuration for each of the seven Calandra missions, chosen by index. getMission
 * fills a fresh Mission with shared defaults, then a switch sets the terrain generator, difficulty
 * range, mission type, set pieces, voice lines and, for some missions, a different background and
 * music. getNumLevels gives the count that the switch covers, and getMissionUnlockItem supplies
 * the unlock item for every mission. Each call also reports the index to SaveData before returning
 * the mission.
 */
using UnityEngine;

public class CalandraMissions
{
	public CalandraMissions ()
	{
	}

	public void dispose()
	{
	}

	/// <summary>
	/// Ignores n, so every mission built by getMission ends up with an unlock item of NONE.
	/// </summary>
	public static UNLOCK_ITEM getMissionUnlockItem(int n)
	{
		return UNLOCK_ITEM.NONE;
	}

	/// <summary>
	/// 7 matches cases 0 through 6 in getMission. If a case is added without raising this count, or
	/// the reverse, indices past the last case fall into the default branch.
	/// </summary>
	public static int getNumLevels()
	{
		return 7;
	}

	/// <summary>
	/// Returns a new Mission on every call, so callers never share one instance between loads.
	/// </summary>
	public static Mission getMission(int n)
	{
		Mission mission = new Mission();
		// Always three glyph set pieces, and every case fills indices 0 to 2. Collectable set
		// pieces get their own array, which only the collect missions allocate.
		mission.glyphSetPieces = new SetPiece[3];
		mission.obstacleData = new ObstacleData();
		mission.unlockItem = getMissionUnlockItem(n);
		// Background, tutorial and music are set here as defaults so each case only overrides what
		// differs. Cases 2, 3, 5 and 6 replace the background, and cases 2, 5 and 6 replace the
		// music.
		mission.backgroundAsset = "calandra_bg_plate_1";
		mission.tutorial = TUTORIAL_TYPE.NONE;
		mission.music = "music_calandra_2";
		switch(n)
		{
			case 0:
			// Default shares case 0, so an index outside 0 to 6, such as 7 or -1, gets mission 0's
			// setup while playLevel below still receives the unchanged index.
			default:
				mission.tileGenerator = new TGCalandraBasic();
				mission.obstacleData.baseDifficulty = 1f;
				mission.obstacleData.maxDifficulty = 2f;

				mission.type = MISSION_TYPE.DISTANCE;
				mission.distance = 200;
				mission.useSplitPath = true;


				// The distance missions (0, 2, 3, 5) assign an end set piece. The collect missions
				// (1, 4) and the endless mission (6) leave it unset.
				mission.endSetpiece = new CalandraMSS2();
				
				mission.glyphSetPieces[0] = new CalandraCave1(50);
				mission.glyphSetPieces[1] = new CalandraGlyph1(80);
				mission.glyphSetPieces[2] = new CalandraGlyph1(125);
				mission.missionSuccessVO = "vo_gameplay_mission_success";
				mission.missionBriefingVO = "vo_calandra_briefing_1";
				mission.missionStartVO = "vo_gameplay_mission_start_generic_2";
				break;
			case 1:
				mission.tileGenerator = new TGCalandraBasic();
				mission.obstacleData.baseDifficulty = 2f;
				mission.obstacleData.maxDifficulty = 2.5f;

				// Collect missions pair three glyph pieces with three collectable pieces. Case 1
				// uses the same asset for all three, while case 4 gives each piece a distinct
				// asset.
				mission.type = MISSION_TYPE.COLLECT_ITEMS;
				mission.blastboard = true;
				mission.startOnBlastboard = true;
				mission.mercLength = 1000;
				mission.blastBoardLength = 200;
				mission.useSplitPath = false;


				mission.glyphSetPieces[0] = new CalandraGlyph1(30);
				mission.glyphSetPieces[1] = new CalandraGlyph1(100);
				mission.glyphSetPieces[2] = new CalandraGlyph1(200);

				mission.collectableSetpieces = new SetPiece[3];
				mission.collectableSetpieces[0] = new CalandraMission1(50, ASSET.calandra_solarchip);
				mission.collectableSetpieces[1] = new CalandraMission1(150, ASSET.calandra_solarchip);
				mission.collectableSetpieces[2] = new CalandraMission1(300, ASSET.calandra_solarchip);
				mission.missionSuccessVO = "vo_gameplay_mission_success";
				mission.missionBriefingVO = "vo_calandra_briefing_2";
				mission.missionStartVO = "vo_gameplay_mission_start_generic_1";
				break;
			case 2:
				mission.tileGenerator = new TGCalandraWave();
				mission.obstacleData.baseDifficulty = 3f;
				mission.obstacleData.maxDifficulty = 3.5f;

				mission.type = MISSION_TYPE.DISTANCE;
				mission.distance = 200;

				mission.blastboard = false;
				mission.useSplitPath = false;
				mission.useBeakTweak = false;
				mission.backgroundAsset = "calandra_bg_plate_1_water";

				mission.endSetpiece = new CalandraWaveEnd();

				mission.glyphSetPieces[0] = new CalandraGlyph1(50);
				mission.glyphSetPieces[1] = new CalandraGlyph1(80);
				mission.glyphSetPieces[2] = new CalandraGlyph1(125);
				mission.missionSuccessVO = "vo_gameplay_mission_success";
				mission.missionBriefingVO = "vo_calandra_briefing_4";
				mission.missionStartVO = "vo_gameplay_mission_start_generic_3";
				mission.music = "music_calandra_1";
				break;
			case 3:
				mission.tileGenerator = new TGCalandraWater();
				mission.obstacleData.baseDifficulty = 3f;
				mission.obstacleData.maxDifficulty = 4f;

				mission.type = MISSION_TYPE.DISTANCE;
				mission.endSetpiece = new CalandraMSS();
				mission.distance = 200;
				mission.useSplitPath = false;
				mission.backgroundAsset = "calandra_bg_plate_1_water";


				mission.glyphSetPieces[0] = new CalandraGlyph1(50);
				mission.glyphSetPieces[1] = new CalandraGlyph1(80);
				mission.glyphSetPieces[2] = new CalandraGlyph1(125);
				mission.missionSuccessVO = "vo_gameplay_mission_success";
				mission.missionBriefingVO = "vo_calandra_briefing_5";
				mission.missionStartVO = "vo_calandra_briefing_5_reply";
				break;

			case 4:
				mission.tileGenerator = new TGCalandraBasic();
				mission.obstacleData.baseDifficulty = 3f;
				mission.obstacleData.maxDifficulty = 4f;

				mission.type = MISSION_TYPE.COLLECT_ITEMS;
				mission.blastboard = true;
				mission.startOnBlastboard = true;
				mission.blastBoardLength = 250;
				mission.mercLength = 1000;
				mission.useSplitPath = false;


				mission.glyphSetPieces[0] = new CalandraGlyph1(30);
				mission.glyphSetPieces[1] = new CalandraGlyph1(75);
				mission.glyphSetPieces[2] = new CalandraGlyph1(125);

				mission.collectableSetpieces = new SetPiece[3];
				mission.collectableSetpieces[0] = new CalandraMission1(100, ASSET.calandra_MSS_piece_1);
				mission.collectableSetpieces[1] = new CalandraMission1(250, ASSET.calandra_MSS_piece_2);
				mission.collectableSetpieces[2] = new CalandraMission1(400, ASSET.calandra_MSS_piece_3);
				mission.missionSuccessVO = "vo_gameplay_mission_success";
				mission.missionBriefingVO = "vo_calandra_briefing_6";
				mission.missionStartVO = "vo_gameplay_mission_start_generic_1";
				break;
			case 5:
				mission.tileGenerator = new TGCalandraWave();
				mission.obstacleData.baseDifficulty = 4.5f;
				mission.obstacleData.maxDifficulty = 5f;

				mission.type = MISSION_TYPE.DISTANCE;
				mission.endSetpiece = new CalandraWaveEnd();
				mission.distance = 400;

				mission.useSplitPath = false;
				mission.blastboard = false;
				mission.useBeakTweak = false;
				mission.backgroundAsset = "calandra_bg_plate_1_water";

				mission.glyphSetPieces[0] = new CalandraGlyph1(100);
				mission.glyphSetPieces[1] = new CalandraGlyph1(200);
				mission.glyphSetPieces[2] = new CalandraGlyph1(300);
				mission.missionSuccessVO = "vo_gameplay_mission_success";
				mission.missionBriefingVO = "vo_calandra_briefing_8";
				mission.missionStartVO = "vo_calandra_briefing_8_reply";
				mission.music = "music_calandra_1";
				break;
			case 6:
				mission.tileGenerator = new TGCalandraWater();
				mission.obstacleData.baseDifficulty = 3f;
				mission.obstacleData.maxDifficulty = 5f;
				mission.obstacleData.meteors = false;
				mission.obstacleData.meteorTimer = 3;

				mission.type = MISSION_TYPE.ENDLESS;
				mission.useSplitPath = true;
				mission.tutorial = TUTORIAL_TYPE.NONE;
				mission.backgroundAsset = "calandra_bg_plate_1_water";


				// The endless mission uses cave pieces instead of glyph pieces, with the
				// constructor numbers doubling from 500 to 2000.
				mission.glyphSetPieces[0] = new CalandraCave1(500);
				mission.glyphSetPieces[1] = new CalandraCave1(1000);
				mission.glyphSetPieces[2] = new CalandraCave1(2000);
				mission.missionSuccessVO = "vo_gameplay_mission_success";
				mission.missionBriefingVO = "vo_gameplay_briefing_generic";
				// Random.value lies in 0 to 1, so the argument spans 1 to 3 and the suffix is 1, 2
				// or 3. Mathf.RoundToInt rounds halves to even, so 1.5 and 2.5 both give 2. That
				// makes 2 come up about half the time and 1 or 3 about a quarter each.
				mission.missionStartVO = "vo_gameplay_mission_start_generic_" + (Mathf.RoundToInt(Random.value*2+1));
				mission.music = "music_space_sim";
				break;
		}
		
		// Runs on every call after the switch, so building a mission only to inspect it still
		// reports the level to SaveData.
		SaveData.instance.playLevel(n, PLANET.CALANDRA);
		return mission;
	}
}
