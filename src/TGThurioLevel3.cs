/*
 * Tunes the basic ice generator with early cooldowns and chances that depend on both biome and
 * mode. The constructor delays split paths, beak tweaks and trick ramps, and makes the gap
 * cooldown five times its maximum. changeBiome does not call the base, and it sets chances for
 * BALANCED and FLAT separately for BLASTBOARD and MERC.
 */
using UnityEngine;

public class TGThurioLevel3 : TGThurioBasic
{
	/// <summary>
	/// These values are built from _specialTileDistMax and _gapCooldownMax as they stand when this
	/// constructor runs.
	/// </summary>
	public TGThurioLevel3()
	{
		_spawnSplitPathCooldown = _specialTileDistMax;
		_spawnBeakTweakCooldown = _specialTileDistMax;
		_spawnLoopCooldown = 0;
		_spawnTrickrampCooldown = _specialTileDistMax * 2;
		_specialTileDist = 400;
		_gapCooldown = _gapCooldownMax * 5;
	}

	/// <summary>
	/// This version does not reset _gapCooldown after the switch, so the constructor's longer gap
	/// cooldown carries over. A mode other than BLASTBOARD or MERC keeps the defaults set before
	/// the switch.
	/// </summary>
	public override void changeBiome(BIOME biome)
	{
		_biome = biome;
		_biomeDistance = 10000;
		_gapCooldownMax = 5;
		_gapBaseDist = 512;
		_gapRandDist = 1024;
		switch (_biome)
		{
		case BIOME.TRANSITION_FLAT:
			setTransitionFlatBiome();
			break;
		case BIOME.BALANCED:
			{
				switch (_mode)
				{
				case TILE_MODE.BLASTBOARD:
				{
					_gapChance = 0.1f;
					_flatChance = 0.75f;
					_plateauChance = 0.25f;
					_gapBaseDist = 512;
					_gapRandDist = 0;
				}
					break;
				case TILE_MODE.MERC:
				{
					_gapChance = 0.55f;
					_flatChance = 0.75f;
					_plateauChance = 0.25f;
					_gapRandDist = 1024;
				}
					break;
				}
			}
			break;
		case BIOME.FLAT:
			{
				switch (_mode)
				{
				case TILE_MODE.BLASTBOARD:
				{
					_gapChance = 0.1f;
					_flatChance = 0.9f;
					_plateauChance = 0.05f;
					_gapRandDist = 0;
				}
					break;
				case TILE_MODE.MERC:
				{
					_gapChance = 0.4f;
					_flatChance = 0.9f;
					_plateauChance = 0.05f;
					_gapRandDist = 1024;
				}
					break;
				}
			}
			break;
		case BIOME.CLIFFS:
			_gapChance = 0.65f;
			_flatChance = 0.1f;
			_plateauChance = 0.1f;
			// The gap cooldown maximum drops to 0.25, so gaps can come much closer together in
			// cliffs.
			_gapCooldownMax = 0.25f;
			_gapBaseDist = 1024;
			_gapRandDist = 2048;
			break;
		case BIOME.HILLS:
			_gapChance = 0.1f;
			_flatChance = 0.2f;
			_plateauChance = 0;
			_gapBaseDist = 512;
			_gapRandDist = 0;
			break;
		}

		Debug.Log("[TileGenerator](changeBiome) changing biome to " + _biome + " / " + _mode);
	}
}
