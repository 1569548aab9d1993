/*
 * Tunes the gap and terrain-shape chances of TGThurioGeyserRiver for this level. changeBiome first
 * resets the shared defaults, then overrides them by biome and, for BALANCED and FLAT, by the
 * current tile mode, and finally restarts the gap cooldown.
 */
using UnityEngine;

public class TGThurioLevel7 : TGThurioGeyserRiver
{
	public TGThurioLevel7()
	{
		_splitPathDistMax = 1500;
	}

	public override void changeBiome(BIOME biome)
	{
		_biome = biome;
		_biomeDistance = 10000;

		_gapCooldownMax = 5;
		_gapBaseDist = 1024;
		_gapRandDist = 2048;

		switch (_biome)
		{
			case BIOME.TRANSITION_FLAT:
				setTransitionFlatBiome();
				break;	

			case BIOME.BALANCED:
				// For tile modes other than BLASTBOARD and MERC, BALANCED and FLAT leave all three
				// chances at whatever the previous biome set.
				switch (_mode)
				{
					case TILE_MODE.BLASTBOARD:
						_gapChance = 0.1f;
						_flatChance = 0.75f;
						_plateauChance = 0.25f;
						
						// Under BLASTBOARD, BALANCED gets a fixed 512 gap spacing with no random
						// part, while FLAT keeps the 1024 base set above.
						_gapBaseDist = 512;
						_gapRandDist = 0;
						break;

					case TILE_MODE.MERC:
						_gapChance = 0.65f;
						_flatChance = 0.75f;
						_plateauChance = 0.25f;
						
						_gapRandDist = 1024;
						break;
				}
				break;


			case BIOME.FLAT:
				switch (_mode)
				{
					case TILE_MODE.BLASTBOARD:
						_gapChance = 0.1f;
						_flatChance = 0.9f;
						_plateauChance = 0.05f;
						
						_gapRandDist = 0;
						break;

					case TILE_MODE.MERC:
						_gapChance = 0.4f;
						_flatChance = 0.9f;
						_plateauChance = 0.05f;

						_gapRandDist = 1024;
						break;
				}
				break;


			case BIOME.CLIFFS:
				_gapChance = 0.85f;
				_flatChance = 0.1f;
				_plateauChance = 0.10f;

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
		// Runs after every case, so each biome change starts with a full cooldown: 0.25 for CLIFFS
		// and 5 otherwise.
		_gapCooldown = _gapCooldownMax;
		Debug.Log("[TileGenerator](changeBiome) changing biome to " + _biome + " / " + _mode);
	}
}
