/*
 * Holds one planet's per-level progress codes and best scores in two equal-length arrays, all
 * starting at zero, which SaveData reads, updates and serializes.
 */
using UnityEngine;

public class PlanetSaveData {
  public int[] levelProgress;
  public int[] scores;
  public PLANET planet;
  
  public PlanetSaveData(PLANET planet, int numLevels) {
    this.planet = planet;
    levelProgress = new int[numLevels];
    scores = new int[numLevels];
    for(int i =0; i < levelProgress.Length; i++) {
      levelProgress[i] = 0;
    }
    for(int i =0; i < scores.Length; i++) {
      scores[i] = 0;
    }
  }

  public void dispose() {
    levelProgress = null;
    scores = null;
  }

}
