/*
 * Tunes the geyser generator with chances that depend on both biome and mode. changeBiome does not
 * call the base and sets a 10000 biome distance and gap defaults. BALANCED and FLAT have separate
 * settings for BLASTBOARD and MERC, CLIFFS shortens the gap cooldown maximum to 0.25, and HILLS
 * turns off plateaus.
 */
using UnityEngine;

public class TGThurioLevel6 : TGThurioGeyser
{
	public TGThurioLevel6()
	{}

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
				// Blastboard mode lowers the gap chance to 0.1 and sets the random gap distance to
				// zero.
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
		// The reset runs for every biome, so a switch into CLIFFS starts with a cooldown of 0.25.
		_gapCooldown = _gapCooldownMax;
		Debug.Log("[TileGenerator](changeBiome) changing biome to " + _biome + " / " + _mode);
	}
}
