/*
 * Builds the single Space Sim level and marks it as played in SaveData on every call. The level is
 * an endless run with meteors, three glyph set pieces and a randomly chosen start voice-over.
 */
using UnityEngine;

public class SpaceSimMissions {


  public SpaceSimMissions() {

  }

  public void dispose() {}

  public static UNLOCK_ITEM getMissionUnlockItem(int n) {
    return UNLOCK_ITEM.NONE;
  }

  public static int getNumLevels() {
    return 1;
  }

  public static Mission getMission(int n) {
    Mission mission = new Mission();
    mission.glyphSetPieces = new SetPiece[3];
    mission.obstacleData = new ObstacleData();
    // Meteors are set before the switch, so they apply for every n.
    mission.obstacleData.meteors = true;
    mission.obstacleData.meteorTimer = 3f;
    mission.unlockItem = getMissionUnlockItem(n);

    switch(n) {

      // default shares case 0, so any n builds the same mission, but playLevel still indexes the 2
      // saved slots with n.
      default:
      case 0:
        mission.tileGenerator = new TGSpaceSim();
        mission.obstacleData.baseDifficulty = 3f;
        mission.obstacleData.maxDifficulty = 5f;
        
        mission.type = MISSION_TYPE.ENDLESS;
       
        mission.useSplitPath = true;
        mission.tutorial = TUTORIAL_TYPE.NONE;

        mission.glyphSetPieces[0] = new SimGlyph1(500f);
        mission.glyphSetPieces[1] = new SimGlyph1(1000);
        mission.glyphSetPieces[2] = new SimGlyph1(2000);

        mission.missionSuccessVO = "vo_gameplay_mission_success";
        mission.missionBriefingVO = "vo_gameplay_briefing_generic";
        mission.missionStartVO = "vo_gameplay_mission_start_generic_" + Mathf.RoundToInt((UnityEngine.Random.value * 2f + 1f));
        mission.music = "music_space_sim";
        break;
    }

    SaveData.instance.playLevel(n, PLANET.SPACE_SIM);
    return mission;
  }



}
