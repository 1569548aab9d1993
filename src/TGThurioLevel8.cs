/*
 * Uses the same per-biome tuning scheme as TGThurioLevel7, but with shorter default gap spacing
 * (512 base, 1024 random) and lower gap chances for MERC on BALANCED and for CLIFFS. The
 * constructor leaves the inherited settings untouched.
 */
using UnityEngine;

public class TGThurioLevel8 : TGThurioGeyserRiver
{
	public TGThurioLevel8()
	{
	}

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
				switch (_mode)
				{
					case TILE_MODE.BLASTBOARD:
						_gapChance = 0.1f;
						_flatChance = 0.75f;
						_plateauChance = 0.25f;
						
						_gapBaseDist = 512;
						_gapRandDist = 0;
						break;

					case TILE_MODE.MERC:
						_gapChance = 0.55f;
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
						
						// FLAT under BLASTBOARD keeps the 512 base from the defaults, so its gaps
						// sit at a fixed 512, like BALANCED and HILLS.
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
				_gapChance = 0.65f;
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
		// Set after the switch so that every biome change restarts the cooldown at its new
		// maximum.
		_gapCooldown = _gapCooldownMax;
		Debug.Log("[TileGenerator](changeBiome) changing biome to " + _biome + " / " + _mode);
	}
}
