/*
 * Routes level queries to the per-planet mission classes by PLANET value. After building a
 * mission, it publishes the mission's voice-over names and, for collection missions, its
 * collectable list through RalnoTec string settings.
 */
using UnityEngine;

public class MissionData {


  public MissionData() {
    
  }

  public void dispose() {}

  public static int getNumLevels(PLANET pPlanet) {
    switch (pPlanet) {
      case PLANET.THURIO:
        return ThurioMissions.getNumLevels();
      case PLANET.SPACE_SIM:
        return SpaceSimMissions.getNumLevels();
      case PLANET.CALANDRA:
        return CalandraMissions.getNumLevels();
      case PLANET.CALPURNIA:
        return CalpurniaMissions.getNumLevels();
    }

    // Planets with no case report 0 levels here and NONE as unlock item, but getMission instead
    // falls back to Thurio's missions.
    return 0;
  }


  public static UNLOCK_ITEM getMissionUnlockItem(int n, PLANET pPlanet) {
    switch (pPlanet) {
      case PLANET.THURIO:
        return ThurioMissions.getMissionUnlockItem(n);
      case PLANET.SPACE_SIM:
        return SpaceSimMissions.getMissionUnlockItem(n);
      case PLANET.CALANDRA:
        return CalandraMissions.getMissionUnlockItem(n);
      case PLANET.CALPURNIA:
        return CalpurniaMissions.getMissionUnlockItem(n);
      default:
        return UNLOCK_ITEM.NONE;
    }
  }

  public static Mission getMission(int n, PLANET pPlanet) {
    Mission mission;
    switch (pPlanet) {
      case PLANET.THURIO:
      default:
        mission = ThurioMissions.getMission(n);
        break;
      case PLANET.SPACE_SIM:
        mission = SpaceSimMissions.getMission(n);
        break;
      case PLANET.CALANDRA:
        mission = CalandraMissions.getMission(n);
        break;
      case PLANET.CALPURNIA:
        mission = CalpurniaMissions.getMission(n);
        break;
    }

    // Only COLLECT_ITEMS missions publish collectables, so these missions must have
    // collectableSetpieces set.
    if(mission.type == MISSION_TYPE.COLLECT_ITEMS) {
      setCloudMissionItems(mission);
    }


    RalnoTec.instance.setString(CLOUD.STRING_MISSION_BRIEFING_VO, mission.missionBriefingVO);
    // The start voice-over is stored under the briefing response key.
    RalnoTec.instance.setString(CLOUD.STRING_MISSION_BRIEFING_RESPONSE_VO, mission.missionStartVO);
    return mission;
  }

  public static void setCloudMissionItems(Mission mission) {
    string collectablesString = string.Empty;
    for(int i = 0; i < mission.collectableSetpieces.Length; i++) {
      // The as cast gives null for a set piece that is not a PickupSetpiece, and reading
      // pickupAsset would then throw, so every collectable must be one. Three pieces give three
      // asset names joined by two semicolons.
      PickupSetpiece tempSet = mission.collectableSetpieces[i] as PickupSetpiece;
      collectablesString += tempSet.pickupAsset.ToString();
      if(i < mission.collectableSetpieces.Length - 1) {
        collectablesString += ";";
      }
    }
    Debug.Log("SETTING MISSION COLLECTABLE ASSET STRING: " + collectablesString);
    RalnoTec.instance.setString(CLOUD.STRING_MISSION_COLLECTABLES, collectablesString);
  }
}
