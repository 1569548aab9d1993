/*
 * Tunes the basic ice generator for this level. changeBiome replaces the base version without
 * calling it. It sets a 15000 biome distance and default gap settings, then per-biome chances, and
 * finally resets _gapCooldown to the new maximum.
 */
using UnityEngine;

public class TGThurioLevel2 : TGThurioBasic
{
	public TGThurioLevel2()
	{}

	public override void changeBiome(BIOME biome)
	{
		_biome = biome;
		_biomeDistance = 15000;
		
		_gapCooldownMax = 7;
		_gapBaseDist = 512;
		_gapRandDist = 1024;
		
		// A biome with no case here keeps the defaults above and the chances set before.
		switch (_biome)
		{
			case BIOME.TRANSITION_FLAT:
				setTransitionFlatBiome();
				break;
			case BIOME.BALANCED:
				_gapChance = 0.25f;
				_flatChance = 0.75f;
				_plateauChance = 0.25f;
				_gapRandDist = 512;
				break;
			case BIOME.FLAT:
				_gapChance = 0.2f;
				_flatChance = 0.9f;
				_plateauChance = 0.05f;
				_gapRandDist = 512;
				break;
			case BIOME.CLIFFS:
				_gapChance = 0.6f;
				_flatChance = 0.3f;
				_plateauChance = 0.1f;
				_gapCooldownMax = 2;
				_gapBaseDist = 1024;
				_gapRandDist = 2048;
				break;
		}
		_gapCooldown = _gapCooldownMax;
		Debug.Log("[TGThurioLevel2](changeBiome) changing biome to " + _biome + " / " + _mode);
	}
}
