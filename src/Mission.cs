/*
 * Holds one level's configuration: mission type and length, blastboard and path options, obstacle
 * settings, voice-over and music names, and the set pieces placed along the run. The constructor
 * supplies defaults that the per-planet mission builders then override. dispose releases the
 * obstacle data and every set piece the mission holds.
 */
using UnityEngine;


public class Mission {
  /// <summary>
  /// Static and mutable, so one value is shared by every Mission rather than set per level.
  /// </summary>
  public static float MAX_DIFFICULTY = 5f;

  public MISSION_TYPE type;

  public string backgroundAsset;
  public float backgroundAssetWidth;
  
  public bool blastboard;
  public float blastBoardLength;
  public float mercLength;
  public ObstacleData obstacleData;

  //powerup props
  public bool spawnPowerups;
  public float powerupTimer;
  public bool useSplitPath;
  public bool useBeakTweak;
  public bool useLoop;
  public UNLOCK_ITEM unlockItem;
  public TUTORIAL_TYPE tutorial;
  public END_TYPE endType;

  public string missionSuccessVO;
  public string missionBriefingVO;
  public string missionStartVO;

  public string music;

  public bool startOnBlastboard;

  public ASSET collectableAsset;

  public SetPiece[] collectableSetpieces;
  public float distance;
  public BaseEndSetPiece endSetpiece;
  public SetPiece[] glyphSetPieces;

  /// <summary>
  /// Counts come from array lengths, so a missing array reads as 0 rather than throwing.
  /// </summary>
  public int collectables {
    get {
      if(collectableSetpieces != null)
        return collectableSetpieces.Length;

      return 0;
    }
  }

  public int glyphs {
    get {
      if(glyphSetPieces != null)
        return glyphSetPieces.Length;

      return 0;
    }
  }

  
  public TileGenerator tileGenerator;


  public Mission() {
    music = "music_thurio_1";

    missionSuccessVO = "vo_gameplay_mission_success";
    missionBriefingVO = "vo_gameplay_briefing_generic";
    missionStartVO = "vo_gameplay_mission_start_generic_1";

    tutorial = TUTORIAL_TYPE.NONE;

    backgroundAsset = "thurio_tileble_bg_2";
    backgroundAssetWidth = 1000f;

    distance = 0f;

    blastboard = true;
    startOnBlastboard = false;

    useBeakTweak = true;
    spawnPowerups = true;
    useSplitPath = true;
    useLoop = true;
    type = MISSION_TYPE.ENDLESS;
    endType = END_TYPE.NORMAL;
    unlockItem = UNLOCK_ITEM.NONE;

    mercLength = 250f;
    blastBoardLength = 150f;
    powerupTimer = 40f;
  }

  public void dispose() {
    tileGenerator = null;
    // obstacleData is disposed without a null check, so dispose expects it to be set, as every
    // getMission builder does. dispose also expects every array slot to hold a set piece, since
    // each element is disposed in turn.
    obstacleData.dispose();
    obstacleData = null;
    if(endSetpiece != null) {
      Debug.Log("MISSION disposing endSetpiece");
      endSetpiece.dispose();
      endSetpiece = null;

    }


    if(collectableSetpieces != null) {
      Debug.Log("MISSION disposing collectableSetpieces");
      for(int i = 0; i < collectableSetpieces.Length; i++) {
        collectableSetpieces[i].dispose();
        collectableSetpieces[i] = null;
      }
      collectableSetpieces = null;

    }
    if(glyphSetPieces != null) {
      Debug.Log("MISSION disposing glyphSetPieces");
      for(int i = 0; i < glyphSetPieces.Length; i++) {
        glyphSetPieces[i].dispose();
        glyphSetPieces[i] = null;
      }
      glyphSetPieces = null;
      
    }
  }
}
