/*
 * Builds the configured Mission for each numbered Calpurnia level, and reports how many levels
 * there are and which item each level unlocks. getMission fills shared defaults first, and then a
 * switch overrides them for each level. Finally it consults and updates SaveData so that a level's
 * tutorial plays only on its first run. MissionData dispatches to these static methods by planet.
 * Every call to getMission records the level as played, so it is not a side-effect-free lookup.
 */
using UnityEngine;

public class CalpurniaMissions {

  public CalpurniaMissions() {
  }

  public void dispose() {
  }


  /// <summary>
  /// Only level 0 has an unlock item; every other number, including out-of-range ones, gives NONE.
  /// </summary>
  public static UNLOCK_ITEM getMissionUnlockItem(int n) {
    switch (n) {
      case 0:
        return UNLOCK_ITEM.GLOW;
    }

    return UNLOCK_ITEM.NONE;
  }

  /// <summary>
  /// The reported count is 7, while SaveData reserves 9 progress slots for this planet.
  /// </summary>
  public static int getNumLevels() {
    return 7;
  }

  public static Mission getMission(int n) {
    // Settings made before the switch apply to every level unless a case overrides them. Fields
    // that no case sets keep the Mission constructor defaults: for example, blastboard stays true
    // in case 0 and distance stays 0 in the endless case 6.
    Mission mission = new Mission();
    mission.glyphSetPieces = new SetPiece[3];
    mission.obstacleData = new ObstacleData();
    mission.unlockItem = getMissionUnlockItem(n);
    mission.tutorial = TUTORIAL_TYPE.NONE;
    mission.powerupTimer = 25f;
    mission.music = "music_space_sim";
    switch(n) {
      // default shares case 0, so any number outside 0 to 6 builds level 0's configuration. The
      // save calls below still use the original n as an array index, so n must lie within the
      // planet's 9 saved slots.
      default:
      case 0:
        mission.tileGenerator = new TGCalpurnia1();
        mission.obstacleData.baseDifficulty = 2.5f;
        mission.obstacleData.maxDifficulty = 3.5f;
        mission.type = MISSION_TYPE.DISTANCE;
        mission.distance = 200f;
        mission.useSplitPath = true;
        mission.startOnBlastboard = true;
        mission.blastBoardLength = 100f;
        mission.mercLength = 1000f;

        //Mission Setpieces
        mission.endSetpiece = new CalpurniaEnd1();
        mission.glyphSetPieces[0] = new CalpurniaGlyph1(50f);
        mission.glyphSetPieces[1] = new CalpurniaGlyph1(80);
        mission.glyphSetPieces[2] = new CalpurniaGlyph1(125);

        mission.missionSuccessVO = "vo_gameplay_mission_success";
        mission.missionBriefingVO = "vo_calpurnia_briefing_1";
        mission.missionStartVO = "vo_gameplay_mission_start_generic_2";
        break;
      case 1:
        mission.tileGenerator = new TGCalpurniaRax();
        mission.obstacleData.baseDifficulty = 2f;
        mission.obstacleData.maxDifficulty = 3f;
        mission.type = MISSION_TYPE.DISTANCE;
        mission.distance = 300f;
        mission.blastboard = false;
        mission.useSplitPath = false;
        mission.endSetpiece = new CalpurniaEnd1();
        // Only this level requests the GLOW tutorial; the check after the switch turns it off
        // again once the level has been played before.
        mission.tutorial = TUTORIAL_TYPE.GLOW;

        mission.glyphSetPieces[0] = new CalpurniaGlyph1(30f);
        mission.glyphSetPieces[1] = new CalpurniaGlyph1(100f);
        mission.glyphSetPieces[2] = new CalpurniaGlyph1(200f);

        mission.music = "music_thurio_3"; 
        mission.missionSuccessVO = "vo_gameplay_mission_success";
        mission.missionBriefingVO = "vo_calpurnia_briefing_2";
        mission.missionStartVO = "vo_gameplay_mission_start_generic_1";
        break;
      case 2:
        mission.tileGenerator = new TGCalpurniaBasic();
        mission.obstacleData.baseDifficulty = 3f;
        mission.obstacleData.maxDifficulty = 4.5f;
        // Collection levels set no endSetpiece, so it stays null. MissionData.getMission reads the
        // three collectable set pieces below through PickupSetpiece casts to publish the
        // collectable list.
        mission.type = MISSION_TYPE.COLLECT_ITEMS;
        mission.distance = 200f;
        mission.blastboard = false;
        mission.useSplitPath = true;

        mission.glyphSetPieces[0] = new CalpurniaGlyph1(50f);
        mission.glyphSetPieces[1] = new CalpurniaGlyph1(80);
        mission.glyphSetPieces[2] = new CalpurniaGlyph1(125);

        mission.collectableSetpieces = new SetPiece[3];
        mission.collectableSetpieces[0] = new CalpurniaMission1(100f, ASSET.calpurnia_rocket_part_1);
        mission.collectableSetpieces[1] = new CalpurniaMission1(250f, ASSET.calpurnia_rocket_part_2);
        mission.collectableSetpieces[2] = new CalpurniaMission1(400f, ASSET.calpurnia_rocket_part_3);
        mission.missionSuccessVO = "vo_gameplay_mission_success";
        mission.missionBriefingVO = "vo_calpurnia_briefing_3";
        mission.missionStartVO = "vo_gameplay_mission_start_generic_3";
        break;
      case 3:
        mission.tileGenerator = new TGCalpurnia4();
        mission.obstacleData.baseDifficulty = 3f;
        mission.obstacleData.maxDifficulty = 4.5f;
        mission.type = MISSION_TYPE.DISTANCE;
        mission.endSetpiece = new CalpurniaEndNest();
        mission.distance = 200f;
        mission.useSplitPath = true;

        // Meteors are enabled here with a timer value of 7; later levels shorten it to 5 (case 5)
        // and 4 (case 6).
        mission.obstacleData.meteors = true;
        mission.obstacleData.meteorTimer = 7f;
        
        mission.glyphSetPieces[0] = new CalpurniaGlyph1(50f);
        mission.glyphSetPieces[1] = new CalpurniaGlyph1(80);
        mission.glyphSetPieces[2] = new CalpurniaGlyph1(125);

        mission.missionSuccessVO = "vo_gameplay_mission_success";
        mission.missionBriefingVO = "vo_calpurnia_briefing_6";
        mission.missionStartVO = "vo_gameplay_mission_start_generic_2";  
        break;      
      case 4:
        mission.tileGenerator = new TGCalpurnia4();
        mission.obstacleData.baseDifficulty = 3f;
        mission.obstacleData.maxDifficulty = 4.5f;
        mission.type = MISSION_TYPE.DISTANCE;
        mission.distance = 400f;
        mission.endSetpiece = new CalpurniaEnd1();
        // Unlike cases 1, 2 and 5, this level keeps the blastboard and starts on it, with a board
        // length of 200 against case 0's 100.
        mission.blastboard = true;
        mission.useSplitPath = true;
        mission.startOnBlastboard = true;
        mission.blastBoardLength = 200f;
        mission.mercLength = 1000f;

        mission.glyphSetPieces[0] = new CalpurniaGlyph1(30f);
        mission.glyphSetPieces[1] = new CalpurniaGlyph1(75f);
        mission.glyphSetPieces[2] = new CalpurniaGlyph1(125f);

        mission.missionSuccessVO = "vo_gameplay_mission_success";
        mission.missionBriefingVO = "vo_calpurnia_briefing_7";
        mission.missionStartVO = "vo_gameplay_mission_start_generic_1";    
        break;
      case 5:
        mission.tileGenerator = new TGCalpurniaRax();
        mission.obstacleData.baseDifficulty = 4.5f;
        mission.obstacleData.maxDifficulty = 5f;
        mission.type = MISSION_TYPE.DISTANCE;
        mission.endSetpiece = new CalpurniaEnd1();
        mission.distance = 400f;
        mission.blastboard = false;
        mission.useSplitPath = false;
        mission.music = "music_thurio_3";

        //obstacles
        mission.obstacleData.meteors = true;
        mission.obstacleData.meteorTimer = 5f;

        mission.glyphSetPieces[0] = new CalpurniaGlyph1(100f);
        mission.glyphSetPieces[1] = new CalpurniaGlyph1(200f);
        mission.glyphSetPieces[2] = new CalpurniaGlyph1(300f);
        mission.missionSuccessVO = "vo_gameplay_mission_success";
        mission.missionBriefingVO = "vo_calpurnia_briefing_8";
        mission.missionStartVO = "vo_calpurnia_briefing_8_reply";
        break;
      case 6:
        //GlyphHunt 1
        mission.tileGenerator = new TGCalpurniaBasic();
        mission.obstacleData.baseDifficulty = 3f;
        mission.obstacleData.maxDifficulty = 5f;

        mission.obstacleData.meteors = true;
        mission.obstacleData.meteorTimer = 4f;

        // ENDLESS, with no distance and no end set piece; the glyph set pieces get much larger
        // values than in the distance levels.
        mission.type = MISSION_TYPE.ENDLESS;
        mission.useSplitPath = true;
        mission.tutorial = TUTORIAL_TYPE.NONE;
        mission.glyphSetPieces[0] = new CalpurniaGlyph1(500f);
        mission.glyphSetPieces[1] = new CalpurniaGlyph1(1000);
        mission.glyphSetPieces[2] = new CalpurniaGlyph1(2000);

        mission.missionSuccessVO = "vo_gameplay_mission_success";
        mission.missionBriefingVO = "vo_gameplay_briefing_generic";
        // Random.value lies in 0 to 1, so value * 2 + 1 lies in 1 to 3 and rounds to 1, 2 or 3.
        // For example, 0.3 gives 1.6, which rounds to 2 and selects the _2 start line.
        mission.missionStartVO = "vo_gameplay_mission_start_generic_" + Mathf.RoundToInt((UnityEngine.Random.value * 2f + 1f));
        mission.music = "music_space_sim";
        break;
    }

    // The played check must run before playLevel below. playLevel raises the level's progress to
    // at least 1, after which levelPlayed would always report true and the tutorial would never
    // show.
    if(SaveData.instance.levelPlayed(n, PLANET.CALPURNIA))
      mission.tutorial = TUTORIAL_TYPE.NONE;

    SaveData.instance.playLevel(n, PLANET.CALPURNIA);
    return mission;
  }



}
