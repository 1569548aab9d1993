/*
 * Keeps the player's persistent progress, stored as strings in PlayerPrefs: per-planet level
 * progress and best scores, item unlocks, last save time, a mail-checked flag and the audio mute
 * settings. A single lazily created instance is shared. Its constructor only sets defaults, and
 * load re-runs that setup before overlaying whatever PlayerPrefs holds. Each progress value
 * encodes state: 0 means never played, 1 means played, and 2 plus the glyph count means completed.
 * Mutators call save when they change something, and save rewrites every key each time.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class SaveData {
  //instance
  private static SaveData _instance;
  public static SaveData instance {
    get {
      if(_instance == null) {
        _instance = new SaveData();
      }
      return _instance;
    }
  }

  /// <summary>
  /// _unlocks is indexed by casting an UNLOCK_ITEM to int, so it relies on the enum values running
  /// from 0 up to the count returned by Enum.GetValues.
  /// </summary>
  protected UNLOCK_ITEM[] _unlockEnums;
  //items
  protected bool[] _unlocks;
  protected Dictionary<PLANET, PlanetSaveData> _planets;

  protected DateTime _lastSaveTime;

  public DateTime lastSaveTime {
    get {
      return _lastSaveTime;
    }
  }

  protected bool _hasCheckedMail;
  public bool hasCheckedMail {
    get {
      return _hasCheckedMail;
    }
    set {
      // Once true, the flag can no longer be changed through this setter, and each accepted
      // assignment saves; only clearSaveData resets it.
      if(!_hasCheckedMail) {
        _hasCheckedMail = value;
        save();
      }
    }
  }

  public SaveData() {
    initData();
  }

  public void dispose() {
    _unlockEnums = null;
    _planets = null;
    _unlocks = null;

	}

  private void initData() {
    _planets = new Dictionary<PLANET, PlanetSaveData>();
    // These fixed sizes bound every level index used below: 2 slots for SPACE_SIM and 9 for each
    // other planet.
    _planets[PLANET.SPACE_SIM] = new PlanetSaveData(PLANET.SPACE_SIM, 2);
    _planets[PLANET.THURIO] = new PlanetSaveData(PLANET.THURIO, 9);
    _planets[PLANET.CALANDRA] = new PlanetSaveData(PLANET.CALANDRA, 9);
    _planets[PLANET.CALPURNIA] = new PlanetSaveData(PLANET.CALPURNIA, 9);

    _unlockEnums = (UNLOCK_ITEM[])Enum.GetValues(typeof(UNLOCK_ITEM));
    _unlocks = new bool[_unlockEnums.Length];
    for(int i = 0; i < _unlockEnums.Length; i++) {
      _unlocks[i] = false;
    }

    _lastSaveTime = DateTime.Now;

    //audio settings
    RalnoTec.instance.setBool(CLOUD.BOOL_MUSIC_OFF, false);
    RalnoTec.instance.setBool(CLOUD.BOOL_SOUND_OFF, false);

    _hasCheckedMail = false;
  }

  public void unlockItem(UNLOCK_ITEM item) {
    if(!_unlocks[(int)item]) {
      _unlocks[(int)item] = true;
      Debug.Log("SAVING " + item);
      save();
    }
  }

  public bool itemUnlocked(UNLOCK_ITEM item) {
    return _unlocks[(int)item];
  }

  public void playLevel(int level, PLANET pPlanet) {
    PlanetSaveData planet = _planets[pPlanet];

    // Only moves a never-played level to 1, and saves only then; a completed level keeps its
    // higher value.
    if(planet.levelProgress[level] < 1 ) {
      planet.levelProgress[level] = 1;
      save();
    }
  }

  public void completeLevel(int level, int glyphs, int score, PLANET pPlanet) {
    PlanetSaveData planet = _planets[pPlanet];
    // Progress and score only ever rise. Completing with 3 glyphs gives 2 + 3 = 5, and a later run
    // with 1 glyph (3) leaves it at 5. save runs even when nothing changed.
    int newProgress = 2 + glyphs;
    Debug.Log("LEVEL: " + level + " SCORE! " + score + " GLYPHS: " + glyphs + " new progress: " + newProgress);
    if(planet.levelProgress[level] < newProgress)
      planet.levelProgress[level] = newProgress;

    if(score > planet.scores[level])
      planet.scores[level] = score;

    save();
  }

  public bool levelPlayed(int level, PLANET pPlanet) {
    Debug.Log("PLANET LEVEL" + level);
    PlanetSaveData planet = _planets[pPlanet];

    return planet.levelProgress[level] > 0;
  }

  public bool levelLocked(int level, PLANET pPlanet) {
    PlanetSaveData planet = _planets[pPlanet];
    // Level 0 is always open and any index past the array is locked. Otherwise a level opens once
    // the previous one reaches 2, that is, once it has been completed, even with no glyphs.
    if(level == 0)
      return false;

    if(level >= planet.levelProgress.Length)
      return true;

    if(planet.levelProgress[level - 1] >= 2)
      return false;

    return true;
  }

  public int getLevelStars(int level, PLANET pPlanet) {
    PlanetSaveData planet = _planets[pPlanet];
    if(level >= planet.levelProgress.Length)
      return 0;

    // Stars are progress minus 2. A completed level with 3 glyphs gives 3, while a played but
    // unfinished level gives -1 and an unplayed one -2.
    return planet.levelProgress[level] - 2;
  }

  public int getLevelScore(int level, PLANET pPlanet) {
    PlanetSaveData planet = _planets[pPlanet];
    if(level >= planet.scores.Length)
      return 0;
    return planet.scores[level];
  }


  public bool showIAPWarning() {
    // Stored outside save and clearSaveData. With no stored key the warning shows; otherwise only
    // the exact string "true" shows it.
    if(PlayerPrefs.HasKey("show_iap_warning")) {
      string data = PlayerPrefs.GetString("show_iap_warning");
      if(data == "true") {
        return true;
      }

      return false;

    }
    return true;
  }

  public void setShowIAPWarning(bool val) {
    if(val) {
      PlayerPrefs.SetString("show_iap_warning", "true");
    }
    else {
      PlayerPrefs.SetString("show_iap_warning", "false");
    }
  }


 public void load() {
    initData();

    // Stored entries are written back by position. Fewer entries than slots leave the rest at the
    // zeros from initData, while more entries would index past the fixed array size.
    foreach(KeyValuePair<PLANET,PlanetSaveData> kv in _planets) {
      PlanetSaveData planetSave = kv.Value;
      string key = planetSave.planet.ToString() + "_progress";
      string keyScore = planetSave.planet.ToString() + "_scores";

      if(PlayerPrefs.HasKey(key)) {
        string data = PlayerPrefs.GetString(key);
        Debug.Log("LOADING " + key + ": " + data);
        string[] progs = data.Split(new char[]{';'});
        for(int i = 0; i < progs.Length; i++) {
          
          planetSave.levelProgress[i] = int.Parse(progs[i]);
        }
      }
      else {
        Debug.Log("[SaveData](load) no planet data for " + key);
      }

      if(PlayerPrefs.HasKey(keyScore)) {
        string scoreData = PlayerPrefs.GetString(keyScore);
        Debug.Log("LOADING " + keyScore + ": " + scoreData);
        string[] scores = scoreData.Split(new char[]{';'});
        for(int i = 0; i < scores.Length; i++) {

          planetSave.scores[i] = int.Parse(scores[i]);
        }
      }
      else {
        Debug.Log("[SaveData](load) no planet data for " + keyScore);
      }

    }

    if(PlayerPrefs.HasKey("unlocks")) {
      string unlockData = PlayerPrefs.GetString("unlocks");
      Debug.Log("LOADING UNLOCKS: " + unlockData);
      string[] unlocks = unlockData.Split(new char[]{';'});
      for(int i = 0; i < unlocks.Length; i++) {
        int val = int.Parse(unlocks[i]);
        // Only "1" marks an item unlocked; every other value leaves the false set by initData.
        if(val == 1) {
          _unlocks[i] = true;
        }
      }
    }
    else {
      Debug.Log("[SaveData](load) no unlock data");
    }

    if(PlayerPrefs.HasKey("last_save_time")) {
      string lastSaveTime = PlayerPrefs.GetString("last_save_time");
      Debug.Log("LOADING LAST SAVE TIME: " + lastSaveTime);
      _lastSaveTime = DateTime.Parse(lastSaveTime);
    }
    else {
      Debug.Log("[SaveData](load) no last save time data");
    }

    if(PlayerPrefs.HasKey("music_enabled")) {
      // As save writes them, the music_enabled key carries the BOOL_MUSIC_OFF value, and
      // sound_effects_enabled carries BOOL_SOUND_OFF.
      RalnoTec.instance.setBool(CLOUD.BOOL_MUSIC_OFF, bool.Parse(PlayerPrefs.GetString("music_enabled")));    
    }
    else {
      Debug.Log("[SaveData](load) no music enable save data");
    }


    if(PlayerPrefs.HasKey("sound_effects_enabled")) {
      RalnoTec.instance.setBool(CLOUD.BOOL_SOUND_OFF, bool.Parse(PlayerPrefs.GetString("sound_effects_enabled")));
    }
    else {
      Debug.Log("[SaveData](load) no sound effects enable save data");
    }   
    // The mute state is applied from the flags, whether they were loaded or left at initData's
    // false.
    RalnoTec.instance.sound.setMuteMusic(RalnoTec.instance.getBool(CLOUD.BOOL_MUSIC_OFF));
    RalnoTec.instance.sound.setMuteSfx(RalnoTec.instance.getBool(CLOUD.BOOL_SOUND_OFF));


    if(PlayerPrefs.HasKey("checked_mail")) {
      bool chkMailData = bool.Parse(PlayerPrefs.GetString("checked_mail"));
      Debug.Log("LOADING MAIL CHECKED: " + chkMailData);
      _hasCheckedMail = chkMailData;
    }
    else {
      Debug.Log("[SaveData](load) mail hasn't been checked");
    }
  }

  public void save() {
    foreach(KeyValuePair<PLANET,PlanetSaveData> kv in _planets) {
      PlanetSaveData planetSave = kv.Value;
      string key = planetSave.planet.ToString() + "_progress";
      string keyScore = planetSave.planet.ToString() + "_scores";

      string data = getLevelString(planetSave.levelProgress);
      Debug.Log("SAVING " + key + " STRING: " + data);
      PlayerPrefs.SetString(key, data);

      string scoreData = getScoreString(planetSave.scores);
      Debug.Log("SAVING " + keyScore + " STRING: " + scoreData);
      PlayerPrefs.SetString(keyScore, scoreData);
    }

    string unlockData = getUnlockString();
    Debug.Log("SAVING UNLOCK STRING: " + unlockData);
    PlayerPrefs.SetString("unlocks", unlockData);

    // The timestamp goes only to PlayerPrefs. _lastSaveTime is not updated here, so lastSaveTime
    // reports the value from load, initData or clearSaveData.
    string time = DateTime.Now.ToString();
    Debug.Log("SAVING LAST SAVE TIME STRING: " + time);
    PlayerPrefs.SetString("last_save_time", time);

    PlayerPrefs.SetString("music_enabled", RalnoTec.instance.getBool(CLOUD.BOOL_MUSIC_OFF).ToString());
    PlayerPrefs.SetString("sound_effects_enabled", RalnoTec.instance.getBool(CLOUD.BOOL_SOUND_OFF).ToString());

    PlayerPrefs.SetString("checked_mail", _hasCheckedMail.ToString());
  }

  public void clearSaveData() {

    for(int i = 0; i < _unlockEnums.Length; i++) {
      _unlocks[i] = false;
    }

    foreach(KeyValuePair<PLANET,PlanetSaveData> kv in _planets) {
      PlanetSaveData planet = kv.Value;
      for(int i = 0; i < planet.levelProgress.Length; i++) {
        planet.levelProgress[i] = 0;
      }
      for(int i = 0; i < planet.scores.Length; i++) {
        planet.scores[i] = 0;
      }
    }
    _lastSaveTime = DateTime.Now;

    // Each audio flag is reset to false, and the result of setBool is passed straight to the
    // matching mute setter.
    RalnoTec.instance.sound.setMuteMusic(RalnoTec.instance.setBool(CLOUD.BOOL_MUSIC_OFF, false));
    RalnoTec.instance.sound.setMuteSfx(RalnoTec.instance.setBool(CLOUD.BOOL_SOUND_OFF, false));

    _hasCheckedMail = false;

    save();
  }

  public void unlockAll() {
    foreach(KeyValuePair<PLANET,PlanetSaveData> kv in _planets) {
      PlanetSaveData planet = kv.Value;

      for(int i = 0; i < planet.levelProgress.Length; i++) {
        // 5 means completed with 3 glyphs, so getLevelStars reports 3 for every level.
        planet.levelProgress[i] = 5;
      }
      for(int i = 0; i < planet.scores.Length; i++) {
        planet.scores[i] = 10000;
      }
    }
    for(int i = 0; i < _unlockEnums.Length; i++) {
      _unlocks[i] = true;
    }


    save();
  }

  protected string getLevelString(int[] planet) {
    string data = string.Empty;
    // Joins the values with semicolons and no trailing one: for example, {5, 1, 0} gives "5;1;0",
    // the format that load splits back apart.
    for(int i = 0; i < planet.Length; i++) {

      data += planet[i];
      if(i < planet.Length - 1) {
        data += ";";
      }
    }
    return data;
  }

  protected string getScoreString(int[] scores) {
    string data = string.Empty;
    for(int i = 0; i < scores.Length; i++) {

      data += scores[i];
      if(i < scores.Length - 1) {
        data += ";";
      }
    }
    return data;
  }

  protected string getUnlockString() {
    string data = string.Empty;
    for(int i = 0; i < _unlocks.Length; i++) {
      // Each flag becomes 1 or 0, so three items with only the second unlocked give "0;1;0".
      if(_unlocks[i]) {
        data += 1;
      }
      else {
        data += 0;
      }
      if(i < _unlocks.Length - 1) {
        data += ";";
      }
    }

    return data;
  }
}
