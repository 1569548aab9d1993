/*
 * Holds a fixed lookup table from each listed ASSET key to a relative path string, and a second
 * table from each FONT key to the ASSET key of its font. The constructor fills both tables once,
 * and the class has no other code that changes them. To find a font's path you look up twice:
 * fonts gives the ASSET for a FONT, then paths gives the string for that ASSET. The static
 * stringToAsset turns a key name back into an ASSET and treats the empty string as ASSET.NONE,
 * which matches the empty path stored for ASSET.NONE. Both properties hand out the live
 * dictionaries, so the instance and its callers share one copy.
 */
using System.Collections.Generic;

/// <summary>
/// An instance holds nothing but the two tables, and each new instance rebuilds both from scratch.
/// Nothing in the class shares tables between instances, so code that needs one shared table must
/// keep one instance.
/// </summary>
public class WMManifest {
	/// <summary>
	/// Path table keyed by ASSET. Every value is a forward-slash path with no file extension that
	/// starts with "Prefabs/", except the empty string stored for ASSET.NONE.
	/// </summary>
	private Dictionary<ASSET,string> _paths;
	/// <summary>
	/// Font table whose values are ASSET keys, not paths. Each value must also be a key in _paths
	/// for the second lookup to succeed, and all three values added below are.
	/// </summary>
	private Dictionary<FONT, ASSET> _fonts;
	
	/// <summary>
	/// Fills both tables with Dictionary.Add, which throws ArgumentException on a repeated key.
	/// Listing the same ASSET twice therefore makes construction fail instead of replacing the
	/// earlier path. The order of the calls has no effect on lookups; it only groups the entries by
	/// folder for reading.
	/// </summary>
	public WMManifest() {
		// ASSETS
		_paths = new Dictionary<ASSET, string>();
		// ASSET.NONE maps to the empty string, the same value stringToAsset treats as NONE, so the
		// pair round-trips: stringToAsset(paths[ASSET.NONE]) returns ASSET.NONE. An empty path
		// from this table means the "no asset" entry, not a missing key.
		_paths.Add( ASSET.NONE, string.Empty );
		// The ASSET key carries no folder, and the folders in front of the file name exist only in
		// the string. A file can therefore be moved to another folder by editing this string
		// alone, without touching any code that refers to the key.
		_paths.Add( ASSET.FillLight, "Prefabs/Models/splash_skull/FillLight" );
		_paths.Add( ASSET.skull_with_gaps, "Prefabs/Models/splash_skull/skull_with_gaps" );
		// A sound entry stored in the same table as models and sprites. The table does not record
		// what kind of asset a path names, so a caller must already know how to load each key it
		// asks for.
		_paths.Add( ASSET.MainGameSound, "Prefabs/Sound/MainGameSound" );
		// The key names calandra_flow and flickerax drop the folder names in front of them
		// (calandra, calpurnia). The key alone does not say which folder the file sits in; only
		// this path string records that.
		_paths.Add( ASSET.calandra_flow, "Prefabs/Sprites/Gameplay/animations/calandra/calandra_flow" );
		_paths.Add( ASSET.flickerax, "Prefabs/Sprites/Gameplay/animations/calpurnia/flickerax" );
		_paths.Add( ASSET.SimpleParticleAnimations, "Prefabs/Sprites/Gameplay/animations/particles/simple/SimpleParticleAnimations" );
		_paths.Add( ASSET.trickRampArrow, "Prefabs/Sprites/Gameplay/animations/particles/trickramp/trickRampArrow" );
		// Example lookup: paths[ASSET.pickups] returns
		// "Prefabs/Sprites/Gameplay/animations/pickups/pickups". stringToAsset("pickups") returns
		// that same key.
		_paths.Add( ASSET.pickups, "Prefabs/Sprites/Gameplay/animations/pickups/pickups" );
		// merc_no_miles, miles_on_BB and miles_on_MERC share one folder. The upper-case BB and
		// MERC are part of the key names, and stringToAsset needs that exact case.
		_paths.Add( ASSET.merc_no_miles, "Prefabs/Sprites/Gameplay/animations/players/merc_no_miles" );
		_paths.Add( ASSET.miles_on_BB, "Prefabs/Sprites/Gameplay/animations/players/miles_on_BB" );
		_paths.Add( ASSET.miles_on_MERC, "Prefabs/Sprites/Gameplay/animations/players/miles_on_MERC" );
		_paths.Add( ASSET.questcom_loretta, "Prefabs/Sprites/Gameplay/animations/ui/questcom/questcom_loretta" );
		_paths.Add( ASSET.tutorial_hand, "Prefabs/Sprites/Gameplay/animations/ui/tutorial/tutorial_hand" );
		// sim_lax_bg sits in a backgrounds folder under Gameplay, away from the other sim_ entries
		// under environment/space_sim. A shared prefix in a key name does not mean a shared
		// folder.
		_paths.Add( ASSET.sim_lax_bg, "Prefabs/Sprites/Gameplay/backgrounds/sim_lax_bg" );
		// Start of the calandra folder entries. All ASSET keys share one flat namespace across
		// folders, so file names that repeat in several areas carry an area prefix in the key. For
		// example, calandra_ramp_down, calpurnia_ramp_down and thurio_ramp_down are three keys for
		// three different paths.
		_paths.Add( ASSET.calandra_bg_planet, "Prefabs/Sprites/Gameplay/calandra/calandra_bg_planet" );
		_paths.Add( ASSET.calandra_bg_plate_1, "Prefabs/Sprites/Gameplay/calandra/calandra_bg_plate_1" );
		_paths.Add( ASSET.calandra_bg_plate_1_water, "Prefabs/Sprites/Gameplay/calandra/calandra_bg_plate_1_water" );
		_paths.Add( ASSET.calandra_bg_plate_2, "Prefabs/Sprites/Gameplay/calandra/calandra_bg_plate_2" );
		_paths.Add( ASSET.calandra_bg_plate_3, "Prefabs/Sprites/Gameplay/calandra/calandra_bg_plate_3" );
		_paths.Add( ASSET.calandra_bg_plate_3A, "Prefabs/Sprites/Gameplay/calandra/calandra_bg_plate_3A" );
		_paths.Add( ASSET.calandra_bg_rock_1, "Prefabs/Sprites/Gameplay/calandra/calandra_bg_rock_1" );
		_paths.Add( ASSET.calandra_bg_rock_2, "Prefabs/Sprites/Gameplay/calandra/calandra_bg_rock_2" );
		_paths.Add( ASSET.calandra_bg_rock_3, "Prefabs/Sprites/Gameplay/calandra/calandra_bg_rock_3" );
		_paths.Add( ASSET.calandra_bg_rock_4, "Prefabs/Sprites/Gameplay/calandra/calandra_bg_rock_4" );
		_paths.Add( ASSET.calandra_bg_rock_5, "Prefabs/Sprites/Gameplay/calandra/calandra_bg_rock_5" );
		_paths.Add( ASSET.calandra_bg_sun, "Prefabs/Sprites/Gameplay/calandra/calandra_bg_sun" );
		_paths.Add( ASSET.calandra_ceiling_rock_1, "Prefabs/Sprites/Gameplay/calandra/calandra_ceiling_rock_1" );
		_paths.Add( ASSET.calandra_ceiling_rock_2, "Prefabs/Sprites/Gameplay/calandra/calandra_ceiling_rock_2" );
		_paths.Add( ASSET.calandra_ceiling_rock_3, "Prefabs/Sprites/Gameplay/calandra/calandra_ceiling_rock_3" );
		_paths.Add( ASSET.calandra_cliff_end_left, "Prefabs/Sprites/Gameplay/calandra/calandra_cliff_end_left" );
		_paths.Add( ASSET.calandra_cliff_end_ramp_left, "Prefabs/Sprites/Gameplay/calandra/calandra_cliff_end_ramp_left" );
		_paths.Add( ASSET.calandra_cliff_end_ramp_right, "Prefabs/Sprites/Gameplay/calandra/calandra_cliff_end_ramp_right" );
		_paths.Add( ASSET.calandra_cliff_end_right, "Prefabs/Sprites/Gameplay/calandra/calandra_cliff_end_right" );
		_paths.Add( ASSET.calandra_flat_land_1, "Prefabs/Sprites/Gameplay/calandra/calandra_flat_land_1" );
		_paths.Add( ASSET.calandra_flat_land_2, "Prefabs/Sprites/Gameplay/calandra/calandra_flat_land_2" );
		_paths.Add( ASSET.calandra_floating_rock_obstacle_1, "Prefabs/Sprites/Gameplay/calandra/calandra_floating_rock_obstacle_1" );
		_paths.Add( ASSET.calandra_floating_rock_obstacle_2, "Prefabs/Sprites/Gameplay/calandra/calandra_floating_rock_obstacle_2" );
		_paths.Add( ASSET.calandra_floating_rock_obstacle_3, "Prefabs/Sprites/Gameplay/calandra/calandra_floating_rock_obstacle_3" );
		_paths.Add( ASSET.calandra_geyser_plume1, "Prefabs/Sprites/Gameplay/calandra/calandra_geyser_plume1" );
		_paths.Add( ASSET.calandra_geyser_plume2, "Prefabs/Sprites/Gameplay/calandra/calandra_geyser_plume2" );
		_paths.Add( ASSET.calandra_geyser_plume3, "Prefabs/Sprites/Gameplay/calandra/calandra_geyser_plume3" );
		_paths.Add( ASSET.calandra_ground_flat_1, "Prefabs/Sprites/Gameplay/calandra/calandra_ground_flat_1" );
		_paths.Add( ASSET.calandra_ground_flat_2, "Prefabs/Sprites/Gameplay/calandra/calandra_ground_flat_2" );
		_paths.Add( ASSET.calandra_ground_flat_3, "Prefabs/Sprites/Gameplay/calandra/calandra_ground_flat_3" );
		_paths.Add( ASSET.calandra_ground_plateau, "Prefabs/Sprites/Gameplay/calandra/calandra_ground_plateau" );
		// Both the key and the file name keep the upper-case MSS. stringToAsset matches names
		// case-sensitively, so "calandra_mss" would not parse to this key.
		_paths.Add( ASSET.calandra_MSS, "Prefabs/Sprites/Gameplay/calandra/calandra_MSS" );
		_paths.Add( ASSET.calandra_MSS_damaged, "Prefabs/Sprites/Gameplay/calandra/calandra_MSS_damaged" );
		_paths.Add( ASSET.calandra_MSS_piece_1, "Prefabs/Sprites/Gameplay/calandra/calandra_MSS_piece_1" );
		// Several pieces come in pairs: a plain entry and an _empty entry at neighbouring paths.
		// Each is a separate key, so adding one does not add the other, and both must be listed if
		// code looks up both.
		_paths.Add( ASSET.calandra_MSS_piece_1_empty, "Prefabs/Sprites/Gameplay/calandra/calandra_MSS_piece_1_empty" );
		_paths.Add( ASSET.calandra_MSS_piece_2, "Prefabs/Sprites/Gameplay/calandra/calandra_MSS_piece_2" );
		_paths.Add( ASSET.calandra_MSS_piece_2_empty, "Prefabs/Sprites/Gameplay/calandra/calandra_MSS_piece_2_empty" );
		_paths.Add( ASSET.calandra_MSS_piece_3, "Prefabs/Sprites/Gameplay/calandra/calandra_MSS_piece_3" );
		_paths.Add( ASSET.calandra_MSS_piece_3_empty, "Prefabs/Sprites/Gameplay/calandra/calandra_MSS_piece_3_empty" );
		_paths.Add( ASSET.calandra_ramp_down, "Prefabs/Sprites/Gameplay/calandra/calandra_ramp_down" );
		_paths.Add( ASSET.calandra_ramp_up, "Prefabs/Sprites/Gameplay/calandra/calandra_ramp_up" );
		_paths.Add( ASSET.calandra_rock_arch, "Prefabs/Sprites/Gameplay/calandra/calandra_rock_arch" );
		_paths.Add( ASSET.calandra_rock_filler, "Prefabs/Sprites/Gameplay/calandra/calandra_rock_filler" );
		_paths.Add( ASSET.calandra_rock_filler_1, "Prefabs/Sprites/Gameplay/calandra/calandra_rock_filler_1" );
		_paths.Add( ASSET.calandra_rock_filler_2, "Prefabs/Sprites/Gameplay/calandra/calandra_rock_filler_2" );
		_paths.Add( ASSET.calandra_rock_filler_3, "Prefabs/Sprites/Gameplay/calandra/calandra_rock_filler_3" );
		_paths.Add( ASSET.calandra_rock_geyser, "Prefabs/Sprites/Gameplay/calandra/calandra_rock_geyser" );
		_paths.Add( ASSET.calandra_rock_loop, "Prefabs/Sprites/Gameplay/calandra/calandra_rock_loop" );
		_paths.Add( ASSET.calandra_rock_obstacle_1, "Prefabs/Sprites/Gameplay/calandra/calandra_rock_obstacle_1" );
		_paths.Add( ASSET.calandra_rock_obstacle_2, "Prefabs/Sprites/Gameplay/calandra/calandra_rock_obstacle_2" );
		_paths.Add( ASSET.calandra_rock_obstacle_3, "Prefabs/Sprites/Gameplay/calandra/calandra_rock_obstacle_3" );
		_paths.Add( ASSET.calandra_rock_obstacle_fragment_1, "Prefabs/Sprites/Gameplay/calandra/calandra_rock_obstacle_fragment_1" );
		_paths.Add( ASSET.calandra_rock_obstacle_fragment_2, "Prefabs/Sprites/Gameplay/calandra/calandra_rock_obstacle_fragment_2" );
		_paths.Add( ASSET.calandra_rock_obstacle_fragment_3, "Prefabs/Sprites/Gameplay/calandra/calandra_rock_obstacle_fragment_3" );
		_paths.Add( ASSET.calandra_rock_obstacle_fragment_4, "Prefabs/Sprites/Gameplay/calandra/calandra_rock_obstacle_fragment_4" );
		_paths.Add( ASSET.calandra_rock_obstacle_fragment_5, "Prefabs/Sprites/Gameplay/calandra/calandra_rock_obstacle_fragment_5" );
		_paths.Add( ASSET.calandra_rock_tower, "Prefabs/Sprites/Gameplay/calandra/calandra_rock_tower" );
		_paths.Add( ASSET.calandra_rock_tunnel_ceiling_end, "Prefabs/Sprites/Gameplay/calandra/calandra_rock_tunnel_ceiling_end" );
		_paths.Add( ASSET.calandra_rock_tunnel_ceiling_section, "Prefabs/Sprites/Gameplay/calandra/calandra_rock_tunnel_ceiling_section" );
		_paths.Add( ASSET.calandra_rock_tunnel_ceiling_start, "Prefabs/Sprites/Gameplay/calandra/calandra_rock_tunnel_ceiling_start" );
		_paths.Add( ASSET.calandra_rock_tunnel_end, "Prefabs/Sprites/Gameplay/calandra/calandra_rock_tunnel_end" );
		_paths.Add( ASSET.calandra_rock_tunnel_raised_ramp_down, "Prefabs/Sprites/Gameplay/calandra/calandra_rock_tunnel_raised_ramp_down" );
		_paths.Add( ASSET.calandra_rock_tunnel_raised_ramp_up, "Prefabs/Sprites/Gameplay/calandra/calandra_rock_tunnel_raised_ramp_up" );
		_paths.Add( ASSET.calandra_rock_tunnel_raised_section, "Prefabs/Sprites/Gameplay/calandra/calandra_rock_tunnel_raised_section" );
		_paths.Add( ASSET.calandra_rock_tunnel_section_1, "Prefabs/Sprites/Gameplay/calandra/calandra_rock_tunnel_section_1" );
		_paths.Add( ASSET.calandra_rock_tunnel_section_2, "Prefabs/Sprites/Gameplay/calandra/calandra_rock_tunnel_section_2" );
		_paths.Add( ASSET.calandra_rock_tunnel_start, "Prefabs/Sprites/Gameplay/calandra/calandra_rock_tunnel_start" );
		_paths.Add( ASSET.calandra_rolling_rock, "Prefabs/Sprites/Gameplay/calandra/calandra_rolling_rock" );
		_paths.Add( ASSET.calandra_seaweed, "Prefabs/Sprites/Gameplay/calandra/calandra_seaweed" );
		_paths.Add( ASSET.calandra_seaweed_empty, "Prefabs/Sprites/Gameplay/calandra/calandra_seaweed_empty" );
		_paths.Add( ASSET.calandra_sky, "Prefabs/Sprites/Gameplay/calandra/calandra_sky" );
		_paths.Add( ASSET.calandra_sky_upper, "Prefabs/Sprites/Gameplay/calandra/calandra_sky_upper" );
		_paths.Add( ASSET.calandra_solarchip, "Prefabs/Sprites/Gameplay/calandra/calandra_solarchip" );
		_paths.Add( ASSET.calandra_solarchip_empty, "Prefabs/Sprites/Gameplay/calandra/calandra_solarchip_empty" );
		// calandra_splash_particle has no number, and the next two put their digit directly after
		// the name without an underscore. Each name has to be passed to stringToAsset exactly as
		// declared.
		_paths.Add( ASSET.calandra_splash_particle, "Prefabs/Sprites/Gameplay/calandra/calandra_splash_particle" );
		_paths.Add( ASSET.calandra_splash_particle2, "Prefabs/Sprites/Gameplay/calandra/calandra_splash_particle2" );
		_paths.Add( ASSET.calandra_splash_particle3, "Prefabs/Sprites/Gameplay/calandra/calandra_splash_particle3" );
		_paths.Add( ASSET.calandra_tidal_wave, "Prefabs/Sprites/Gameplay/calandra/calandra_tidal_wave" );
		_paths.Add( ASSET.calandra_trick_ramp, "Prefabs/Sprites/Gameplay/calandra/calandra_trick_ramp" );
		_paths.Add( ASSET.calandra_water_transfer, "Prefabs/Sprites/Gameplay/calandra/calandra_water_transfer" );
		_paths.Add( ASSET.calandra_wave_tile, "Prefabs/Sprites/Gameplay/calandra/calandra_wave_tile" );
		_paths.Add( ASSET.calandra_wave_tile_smooth, "Prefabs/Sprites/Gameplay/calandra/calandra_wave_tile_smooth" );
		// Calpurnia entries sit directly under Gameplay/calpurnia, while the thurio and space_sim
		// entries further down sit one level deeper under Gameplay/environment. Because the depth
		// differs by area, a path cannot be built from the key plus a fixed prefix; it must be
		// read from this table.
		_paths.Add( ASSET.calpurnia_air_obstacle_1, "Prefabs/Sprites/Gameplay/calpurnia/calpurnia_air_obstacle_1" );
		_paths.Add( ASSET.calpurnia_air_obstacle_2, "Prefabs/Sprites/Gameplay/calpurnia/calpurnia_air_obstacle_2" );
		_paths.Add( ASSET.calpurnia_bg_land_1, "Prefabs/Sprites/Gameplay/calpurnia/calpurnia_bg_land_1" );
		_paths.Add( ASSET.calpurnia_bg_land_2, "Prefabs/Sprites/Gameplay/calpurnia/calpurnia_bg_land_2" );
		_paths.Add( ASSET.calpurnia_bg_land_3, "Prefabs/Sprites/Gameplay/calpurnia/calpurnia_bg_land_3" );
		_paths.Add( ASSET.calpurnia_bg_land_starport, "Prefabs/Sprites/Gameplay/calpurnia/calpurnia_bg_land_starport" );
		_paths.Add( ASSET.calpurnia_bg_planet, "Prefabs/Sprites/Gameplay/calpurnia/calpurnia_bg_planet" );
		_paths.Add( ASSET.calpurnia_booster_rocket, "Prefabs/Sprites/Gameplay/calpurnia/calpurnia_booster_rocket" );
		_paths.Add( ASSET.calpurnia_craters_tile, "Prefabs/Sprites/Gameplay/calpurnia/calpurnia_craters_tile" );
		_paths.Add( ASSET.calpurnia_end_piece_left, "Prefabs/Sprites/Gameplay/calpurnia/calpurnia_end_piece_left" );
		_paths.Add( ASSET.calpurnia_end_piece_ramp_left, "Prefabs/Sprites/Gameplay/calpurnia/calpurnia_end_piece_ramp_left" );
		_paths.Add( ASSET.calpurnia_end_piece_ramp_right, "Prefabs/Sprites/Gameplay/calpurnia/calpurnia_end_piece_ramp_right" );
		_paths.Add( ASSET.calpurnia_end_piece_right, "Prefabs/Sprites/Gameplay/calpurnia/calpurnia_end_piece_right" );
		_paths.Add( ASSET.calpurnia_firey_meteor_1, "Prefabs/Sprites/Gameplay/calpurnia/calpurnia_firey_meteor_1" );
		_paths.Add( ASSET.calpurnia_firey_meteor_2, "Prefabs/Sprites/Gameplay/calpurnia/calpurnia_firey_meteor_2" );
		_paths.Add( ASSET.calpurnia_firey_particle, "Prefabs/Sprites/Gameplay/calpurnia/calpurnia_firey_particle" );
		// The two flickorax keys use two-digit numbering, while most other numbered keys here use
		// a single digit. A name such as "calpurnia_flickorax_1" would not match either of them
		// through stringToAsset.
		_paths.Add( ASSET.calpurnia_flickorax_01, "Prefabs/Sprites/Gameplay/calpurnia/calpurnia_flickorax_01" );
		_paths.Add( ASSET.calpurnia_flickorax_02, "Prefabs/Sprites/Gameplay/calpurnia/calpurnia_flickorax_02" );
		_paths.Add( ASSET.calpurnia_ground_flat_1, "Prefabs/Sprites/Gameplay/calpurnia/calpurnia_ground_flat_1" );
		_paths.Add( ASSET.calpurnia_ground_flat_2, "Prefabs/Sprites/Gameplay/calpurnia/calpurnia_ground_flat_2" );
		_paths.Add( ASSET.calpurnia_ground_flat_3, "Prefabs/Sprites/Gameplay/calpurnia/calpurnia_ground_flat_3" );
		_paths.Add( ASSET.calpurnia_ground_loop, "Prefabs/Sprites/Gameplay/calpurnia/calpurnia_ground_loop" );
		_paths.Add( ASSET.calpurnia_ground_obstacle_1, "Prefabs/Sprites/Gameplay/calpurnia/calpurnia_ground_obstacle_1" );
		_paths.Add( ASSET.calpurnia_ground_obstacle_2, "Prefabs/Sprites/Gameplay/calpurnia/calpurnia_ground_obstacle_2" );
		_paths.Add( ASSET.calpurnia_ground_obstacle_3, "Prefabs/Sprites/Gameplay/calpurnia/calpurnia_ground_obstacle_3" );
		_paths.Add( ASSET.calpurnia_light_post, "Prefabs/Sprites/Gameplay/calpurnia/calpurnia_light_post" );
		_paths.Add( ASSET.calpurnia_lower_sky, "Prefabs/Sprites/Gameplay/calpurnia/calpurnia_lower_sky" );
		_paths.Add( ASSET.calpurnia_midground_1, "Prefabs/Sprites/Gameplay/calpurnia/calpurnia_midground_1" );
		_paths.Add( ASSET.calpurnia_midground_2, "Prefabs/Sprites/Gameplay/calpurnia/calpurnia_midground_2" );
		_paths.Add( ASSET.calpurnia_midground_3, "Prefabs/Sprites/Gameplay/calpurnia/calpurnia_midground_3" );
		_paths.Add( ASSET.calpurnia_pillar_1, "Prefabs/Sprites/Gameplay/calpurnia/calpurnia_pillar_1" );
		_paths.Add( ASSET.calpurnia_platform_pillar_1, "Prefabs/Sprites/Gameplay/calpurnia/calpurnia_platform_pillar_1" );
		_paths.Add( ASSET.calpurnia_platform_piller_3, "Prefabs/Sprites/Gameplay/calpurnia/calpurnia_platform_piller_3" );
		_paths.Add( ASSET.calpurnia_ramp_down, "Prefabs/Sprites/Gameplay/calpurnia/calpurnia_ramp_down" );
		_paths.Add( ASSET.calpurnia_ramp_up, "Prefabs/Sprites/Gameplay/calpurnia/calpurnia_ramp_up" );
		_paths.Add( ASSET.calpurnia_rock_filler_1, "Prefabs/Sprites/Gameplay/calpurnia/calpurnia_rock_filler_1" );
		_paths.Add( ASSET.calpurnia_rock_filler_2, "Prefabs/Sprites/Gameplay/calpurnia/calpurnia_rock_filler_2" );
		// rocket_part_1 to _3 each have an _empty partner, while rocket_piece_1 to _3 a few
		// entries below do not. The parts and the pieces are separate keys pointing at separate
		// files.
		_paths.Add( ASSET.calpurnia_rocket_part_1, "Prefabs/Sprites/Gameplay/calpurnia/calpurnia_rocket_part_1" );
		_paths.Add( ASSET.calpurnia_rocket_part_1_empty, "Prefabs/Sprites/Gameplay/calpurnia/calpurnia_rocket_part_1_empty" );
		_paths.Add( ASSET.calpurnia_rocket_part_2, "Prefabs/Sprites/Gameplay/calpurnia/calpurnia_rocket_part_2" );
		_paths.Add( ASSET.calpurnia_rocket_part_2_empty, "Prefabs/Sprites/Gameplay/calpurnia/calpurnia_rocket_part_2_empty" );
		_paths.Add( ASSET.calpurnia_rocket_part_3, "Prefabs/Sprites/Gameplay/calpurnia/calpurnia_rocket_part_3" );
		_paths.Add( ASSET.calpurnia_rocket_part_3_empty, "Prefabs/Sprites/Gameplay/calpurnia/calpurnia_rocket_part_3_empty" );
		_paths.Add( ASSET.calpurnia_rocket_piece_1, "Prefabs/Sprites/Gameplay/calpurnia/calpurnia_rocket_piece_1" );
		_paths.Add( ASSET.calpurnia_rocket_piece_2, "Prefabs/Sprites/Gameplay/calpurnia/calpurnia_rocket_piece_2" );
		_paths.Add( ASSET.calpurnia_rocket_piece_3, "Prefabs/Sprites/Gameplay/calpurnia/calpurnia_rocket_piece_3" );
		_paths.Add( ASSET.calpurnia_trick_ramp, "Prefabs/Sprites/Gameplay/calpurnia/calpurnia_trick_ramp" );
		_paths.Add( ASSET.calpurnia_upper_sky, "Prefabs/Sprites/Gameplay/calpurnia/calpurnia_upper_sky" );
		// Effects folder. Keys here have no area prefix, except calandra_darkness, which still
		// lives under effects rather than under calandra. The path, not the key name, decides the
		// folder.
		_paths.Add( ASSET.air_streak, "Prefabs/Sprites/Gameplay/effects/air_streak" );
		_paths.Add( ASSET.blue_bg, "Prefabs/Sprites/Gameplay/effects/blue_bg" );
		_paths.Add( ASSET.boost_jetstream, "Prefabs/Sprites/Gameplay/effects/boost_jetstream" );
		_paths.Add( ASSET.boostRing, "Prefabs/Sprites/Gameplay/effects/boostRing" );
		_paths.Add( ASSET.calandra_darkness, "Prefabs/Sprites/Gameplay/effects/calandra_darkness" );
		_paths.Add( ASSET.glyph_glow, "Prefabs/Sprites/Gameplay/effects/glyph_glow" );
		_paths.Add( ASSET.glyphBeam, "Prefabs/Sprites/Gameplay/effects/glyphBeam" );
		_paths.Add( ASSET.groundPoof, "Prefabs/Sprites/Gameplay/effects/groundPoof" );
		_paths.Add( ASSET.groundPoof_sim, "Prefabs/Sprites/Gameplay/effects/groundPoof_sim" );
		_paths.Add( ASSET.heatray_beam, "Prefabs/Sprites/Gameplay/effects/heatray_beam" );
		_paths.Add( ASSET.jetBooster, "Prefabs/Sprites/Gameplay/effects/jetBooster" );
		_paths.Add( ASSET.laserrang_trail, "Prefabs/Sprites/Gameplay/effects/laserrang_trail" );
		_paths.Add( ASSET.meteor_smoke, "Prefabs/Sprites/Gameplay/effects/meteor_smoke" );
		_paths.Add( ASSET.mission_glow, "Prefabs/Sprites/Gameplay/effects/mission_glow" );
		_paths.Add( ASSET.orange_shockwave, "Prefabs/Sprites/Gameplay/effects/orange_shockwave" );
		_paths.Add( ASSET.pickup_ring, "Prefabs/Sprites/Gameplay/effects/pickup_ring" );
		_paths.Add( ASSET.powerup_glow, "Prefabs/Sprites/Gameplay/effects/powerup_glow" );
		_paths.Add( ASSET.schwingRay, "Prefabs/Sprites/Gameplay/effects/schwingRay" );
		_paths.Add( ASSET.sparkle, "Prefabs/Sprites/Gameplay/effects/sparkle" );
		_paths.Add( ASSET.sparkle_1, "Prefabs/Sprites/Gameplay/effects/sparkle_1" );
		_paths.Add( ASSET.sparkle_2, "Prefabs/Sprites/Gameplay/effects/sparkle_2" );
		_paths.Add( ASSET.sparkle_3, "Prefabs/Sprites/Gameplay/effects/sparkle_3" );
		_paths.Add( ASSET.swooshRing, "Prefabs/Sprites/Gameplay/effects/swooshRing" );
		// Start of the space_sim entries. debris_1 to debris_5 here and sim_space_debris_1 to _3
		// further down are distinct keys with distinct files in the same folder.
		_paths.Add( ASSET.debris_1, "Prefabs/Sprites/Gameplay/environment/space_sim/debris_1" );
		_paths.Add( ASSET.debris_2, "Prefabs/Sprites/Gameplay/environment/space_sim/debris_2" );
		_paths.Add( ASSET.debris_3, "Prefabs/Sprites/Gameplay/environment/space_sim/debris_3" );
		_paths.Add( ASSET.debris_4, "Prefabs/Sprites/Gameplay/environment/space_sim/debris_4" );
		_paths.Add( ASSET.debris_5, "Prefabs/Sprites/Gameplay/environment/space_sim/debris_5" );
		_paths.Add( ASSET.debris_fragment_1, "Prefabs/Sprites/Gameplay/environment/space_sim/debris_fragment_1" );
		_paths.Add( ASSET.debris_fragment_2, "Prefabs/Sprites/Gameplay/environment/space_sim/debris_fragment_2" );
		_paths.Add( ASSET.debris_fragment_3, "Prefabs/Sprites/Gameplay/environment/space_sim/debris_fragment_3" );
		_paths.Add( ASSET.debris_fragment_4, "Prefabs/Sprites/Gameplay/environment/space_sim/debris_fragment_4" );
		_paths.Add( ASSET.debris_fragment_5, "Prefabs/Sprites/Gameplay/environment/space_sim/debris_fragment_5" );
		_paths.Add( ASSET.sim_air_obstacle_1, "Prefabs/Sprites/Gameplay/environment/space_sim/sim_air_obstacle_1" );
		_paths.Add( ASSET.sim_air_obstacle_2, "Prefabs/Sprites/Gameplay/environment/space_sim/sim_air_obstacle_2" );
		_paths.Add( ASSET.sim_beam, "Prefabs/Sprites/Gameplay/environment/space_sim/sim_beam" );
		_paths.Add( ASSET.sim_beam_base, "Prefabs/Sprites/Gameplay/environment/space_sim/sim_beam_base" );
		_paths.Add( ASSET.sim_beam_cap, "Prefabs/Sprites/Gameplay/environment/space_sim/sim_beam_cap" );
		_paths.Add( ASSET.sim_circular_platform, "Prefabs/Sprites/Gameplay/environment/space_sim/sim_circular_platform" );
		_paths.Add( ASSET.sim_curved_ramp, "Prefabs/Sprites/Gameplay/environment/space_sim/sim_curved_ramp" );
		_paths.Add( ASSET.sim_ground_1, "Prefabs/Sprites/Gameplay/environment/space_sim/sim_ground_1" );
		_paths.Add( ASSET.sim_ground_2, "Prefabs/Sprites/Gameplay/environment/space_sim/sim_ground_2" );
		_paths.Add( ASSET.sim_ground_3, "Prefabs/Sprites/Gameplay/environment/space_sim/sim_ground_3" );
		_paths.Add( ASSET.sim_ground_short_1, "Prefabs/Sprites/Gameplay/environment/space_sim/sim_ground_short_1" );
		// The key uses an underscore where the file name has a hyphen (sim_holo_panel_2 against
		// sim_holo-panel_2), because a hyphen cannot appear in a C# identifier. Here the key name
		// and the last path segment are not the same string. Passing the file name to
		// stringToAsset throws instead of returning this key.
		_paths.Add( ASSET.sim_holo_panel_2, "Prefabs/Sprites/Gameplay/environment/space_sim/sim_holo-panel_2" );
		_paths.Add( ASSET.sim_holo_panel_3, "Prefabs/Sprites/Gameplay/environment/space_sim/sim_holo-panel_3" );
		_paths.Add( ASSET.sim_holo_pillar_1, "Prefabs/Sprites/Gameplay/environment/space_sim/sim_holo_pillar_1" );
		_paths.Add( ASSET.sim_holo_pillar_2, "Prefabs/Sprites/Gameplay/environment/space_sim/sim_holo_pillar_2" );
		_paths.Add( ASSET.sim_hoop_back, "Prefabs/Sprites/Gameplay/environment/space_sim/sim_hoop_back" );
		_paths.Add( ASSET.sim_hoop_front, "Prefabs/Sprites/Gameplay/environment/space_sim/sim_hoop_front" );
		_paths.Add( ASSET.sim_loop, "Prefabs/Sprites/Gameplay/environment/space_sim/sim_loop" );
		_paths.Add( ASSET.sim_meteor, "Prefabs/Sprites/Gameplay/environment/space_sim/sim_meteor" );
		_paths.Add( ASSET.sim_meteoroid_stream_1, "Prefabs/Sprites/Gameplay/environment/space_sim/sim_meteoroid_stream_1" );
		_paths.Add( ASSET.sim_meteoroid_stream_2, "Prefabs/Sprites/Gameplay/environment/space_sim/sim_meteoroid_stream_2" );
		_paths.Add( ASSET.sim_meteoroid_stream_3, "Prefabs/Sprites/Gameplay/environment/space_sim/sim_meteoroid_stream_3" );
		// The sim_obsacle_shatter keys spell the word the same way in key and path, and they are
		// separate from the sim_obstacle_ keys further down. stringToAsset needs the exact
		// spelling, so "sim_obstacle_shatter_1" would not match.
		_paths.Add( ASSET.sim_obsacle_shatter_1, "Prefabs/Sprites/Gameplay/environment/space_sim/sim_obsacle_shatter_1" );
		_paths.Add( ASSET.sim_obsacle_shatter_2, "Prefabs/Sprites/Gameplay/environment/space_sim/sim_obsacle_shatter_2" );
		_paths.Add( ASSET.sim_obsacle_shatter_3, "Prefabs/Sprites/Gameplay/environment/space_sim/sim_obsacle_shatter_3" );
		_paths.Add( ASSET.sim_obsacle_shatter_4, "Prefabs/Sprites/Gameplay/environment/space_sim/sim_obsacle_shatter_4" );
		_paths.Add( ASSET.sim_obsacle_shatter_orange_1, "Prefabs/Sprites/Gameplay/environment/space_sim/sim_obsacle_shatter_orange_1" );
		_paths.Add( ASSET.sim_obsacle_shatter_orange_2, "Prefabs/Sprites/Gameplay/environment/space_sim/sim_obsacle_shatter_orange_2" );
		_paths.Add( ASSET.sim_obsacle_shatter_orange_3, "Prefabs/Sprites/Gameplay/environment/space_sim/sim_obsacle_shatter_orange_3" );
		_paths.Add( ASSET.sim_obsacle_shatter_orange_4, "Prefabs/Sprites/Gameplay/environment/space_sim/sim_obsacle_shatter_orange_4" );
		_paths.Add( ASSET.sim_obstacle_1, "Prefabs/Sprites/Gameplay/environment/space_sim/sim_obstacle_1" );
		_paths.Add( ASSET.sim_obstacle_2, "Prefabs/Sprites/Gameplay/environment/space_sim/sim_obstacle_2" );
		_paths.Add( ASSET.sim_obstacle_3, "Prefabs/Sprites/Gameplay/environment/space_sim/sim_obstacle_3" );
		_paths.Add( ASSET.sim_orange_plane_1, "Prefabs/Sprites/Gameplay/environment/space_sim/sim_orange_plane_1" );
		_paths.Add( ASSET.sim_orange_plane_2, "Prefabs/Sprites/Gameplay/environment/space_sim/sim_orange_plane_2" );
		_paths.Add( ASSET.sim_ramp, "Prefabs/Sprites/Gameplay/environment/space_sim/sim_ramp" );
		_paths.Add( ASSET.sim_ramp_up, "Prefabs/Sprites/Gameplay/environment/space_sim/sim_ramp_up" );
		// The key sim_sim_big_planet repeats the prefix exactly as its file name does. On the next
		// line, sim_sim_holo_panel_1 again swaps the hyphen of its file name for an underscore.
		_paths.Add( ASSET.sim_sim_big_planet, "Prefabs/Sprites/Gameplay/environment/space_sim/sim_sim_big_planet" );
		_paths.Add( ASSET.sim_sim_holo_panel_1, "Prefabs/Sprites/Gameplay/environment/space_sim/sim_sim_holo-panel_1" );
		_paths.Add( ASSET.sim_small_planets, "Prefabs/Sprites/Gameplay/environment/space_sim/sim_small_planets" );
		_paths.Add( ASSET.sim_space_bg_1, "Prefabs/Sprites/Gameplay/environment/space_sim/sim_space_bg_1" );
		_paths.Add( ASSET.sim_space_bg_2, "Prefabs/Sprites/Gameplay/environment/space_sim/sim_space_bg_2" );
		_paths.Add( ASSET.sim_space_bg_3, "Prefabs/Sprites/Gameplay/environment/space_sim/sim_space_bg_3" );
		_paths.Add( ASSET.sim_space_bg_4, "Prefabs/Sprites/Gameplay/environment/space_sim/sim_space_bg_4" );
		_paths.Add( ASSET.sim_space_debris_1, "Prefabs/Sprites/Gameplay/environment/space_sim/sim_space_debris_1" );
		_paths.Add( ASSET.sim_space_debris_2, "Prefabs/Sprites/Gameplay/environment/space_sim/sim_space_debris_2" );
		_paths.Add( ASSET.sim_space_debris_3, "Prefabs/Sprites/Gameplay/environment/space_sim/sim_space_debris_3" );
		_paths.Add( ASSET.sim_space_dust, "Prefabs/Sprites/Gameplay/environment/space_sim/sim_space_dust" );
		_paths.Add( ASSET.sim_space_pole, "Prefabs/Sprites/Gameplay/environment/space_sim/sim_space_pole" );
		_paths.Add( ASSET.sim_stalactite_1, "Prefabs/Sprites/Gameplay/environment/space_sim/sim_stalactite_1" );
		_paths.Add( ASSET.sim_stalactite_2, "Prefabs/Sprites/Gameplay/environment/space_sim/sim_stalactite_2" );
		_paths.Add( ASSET.sim_stalactite_3, "Prefabs/Sprites/Gameplay/environment/space_sim/sim_stalactite_3" );
		_paths.Add( ASSET.sim_trick_ramp, "Prefabs/Sprites/Gameplay/environment/space_sim/sim_trick_ramp" );
		// The space_highway keys mix unnumbered names (center, left) with numbered ones (right_1,
		// right_2). Each is its own key, and a plain "space_highway_right" has no entry here.
		_paths.Add( ASSET.space_highway_center, "Prefabs/Sprites/Gameplay/environment/space_sim/space_highway_center" );
		_paths.Add( ASSET.space_highway_left, "Prefabs/Sprites/Gameplay/environment/space_sim/space_highway_left" );
		_paths.Add( ASSET.space_highway_right_1, "Prefabs/Sprites/Gameplay/environment/space_sim/space_highway_right_1" );
		_paths.Add( ASSET.space_highway_right_2, "Prefabs/Sprites/Gameplay/environment/space_sim/space_highway_right_2" );
		_paths.Add( ASSET.tether_beam, "Prefabs/Sprites/Gameplay/environment/space_sim/tether_beam" );
		_paths.Add( ASSET.tether_sphere, "Prefabs/Sprites/Gameplay/environment/space_sim/tether_sphere" );
		// Start of the thurio entries under environment/thurio. Some keys here, such as
		// ice_fragment_1, meteorite_1, rocket and rover, carry no thurio_ prefix, so the prefix
		// alone does not pick out every thurio entry.
		_paths.Add( ASSET.ice_fragment_1, "Prefabs/Sprites/Gameplay/environment/thurio/ice_fragment_1" );
		_paths.Add( ASSET.ice_fragment_2, "Prefabs/Sprites/Gameplay/environment/thurio/ice_fragment_2" );
		_paths.Add( ASSET.ice_fragment_3, "Prefabs/Sprites/Gameplay/environment/thurio/ice_fragment_3" );
		_paths.Add( ASSET.ice_fragment_4, "Prefabs/Sprites/Gameplay/environment/thurio/ice_fragment_4" );
		_paths.Add( ASSET.ice_fragment_5, "Prefabs/Sprites/Gameplay/environment/thurio/ice_fragment_5" );
		_paths.Add( ASSET.loretta_spacesuit_helmet, "Prefabs/Sprites/Gameplay/environment/thurio/loretta_spacesuit_helmet" );
		_paths.Add( ASSET.meteorite_1, "Prefabs/Sprites/Gameplay/environment/thurio/meteorite_1" );
		_paths.Add( ASSET.meteorite_fragment_1, "Prefabs/Sprites/Gameplay/environment/thurio/meteorite_fragment_1" );
		_paths.Add( ASSET.meteorite_fragment_2, "Prefabs/Sprites/Gameplay/environment/thurio/meteorite_fragment_2" );
		_paths.Add( ASSET.meteorite_fragment_3, "Prefabs/Sprites/Gameplay/environment/thurio/meteorite_fragment_3" );
		_paths.Add( ASSET.meteorite_fragment_4, "Prefabs/Sprites/Gameplay/environment/thurio/meteorite_fragment_4" );
		_paths.Add( ASSET.meteorite_fragment_5, "Prefabs/Sprites/Gameplay/environment/thurio/meteorite_fragment_5" );
		_paths.Add( ASSET.rocket, "Prefabs/Sprites/Gameplay/environment/thurio/rocket" );
		_paths.Add( ASSET.rover, "Prefabs/Sprites/Gameplay/environment/thurio/rover" );
		_paths.Add( ASSET.thurio_blue_chunk, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_blue_chunk" );
		_paths.Add( ASSET.thurio_blue_haze, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_blue_haze" );
		_paths.Add( ASSET.thurio_cliff_1, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_cliff_1" );
		_paths.Add( ASSET.thurio_cliff_2, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_cliff_2" );
		_paths.Add( ASSET.thurio_debris_crash, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_debris_crash" );
		_paths.Add( ASSET.thurio_end_piece_left, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_end_piece_left" );
		_paths.Add( ASSET.thurio_end_piece_ramp_left, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_end_piece_ramp_left" );
		_paths.Add( ASSET.thurio_end_piece_ramp_right, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_end_piece_ramp_right" );
		_paths.Add( ASSET.thurio_end_piece_right, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_end_piece_right" );
		_paths.Add( ASSET.thurio_floating_ice_1, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_floating_ice_1" );
		_paths.Add( ASSET.thurio_floating_ice_2, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_floating_ice_2" );
		_paths.Add( ASSET.thurio_floating_ice_3, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_floating_ice_3" );
		_paths.Add( ASSET.thurio_floating_ice_4, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_floating_ice_4" );
		_paths.Add( ASSET.thurio_frozen_chunk, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_frozen_chunk" );
		_paths.Add( ASSET.thurio_frozen_chunk_debris_1, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_frozen_chunk_debris_1" );
		_paths.Add( ASSET.thurio_frozen_chunk_debris_2, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_frozen_chunk_debris_2" );
		_paths.Add( ASSET.thurio_frozen_chunk_debris_3, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_frozen_chunk_debris_3" );
		_paths.Add( ASSET.thurio_frozen_chunk_debris_4, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_frozen_chunk_debris_4" );
		_paths.Add( ASSET.thurio_geyser, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_geyser" );
		_paths.Add( ASSET.thurio_geyser_beam_1, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_geyser_beam_1" );
		_paths.Add( ASSET.thurio_geyser_beam_2, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_geyser_beam_2" );
		_paths.Add( ASSET.thurio_geyser_beam_3, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_geyser_beam_3" );
		_paths.Add( ASSET.thurio_geyser_mist, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_geyser_mist" );
		_paths.Add( ASSET.thurio_geyser_tile, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_geyser_tile" );
		_paths.Add( ASSET.thurio_ground_curl, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_ground_curl" );
		_paths.Add( ASSET.thurio_ground_flat_1, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_ground_flat_1" );
		_paths.Add( ASSET.thurio_ground_flat_2, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_ground_flat_2" );
		_paths.Add( ASSET.thurio_ground_flat_3, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_ground_flat_3" );
		_paths.Add( ASSET.thurio_ice_berg, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_ice_berg" );
		_paths.Add( ASSET.thurio_ice_bg, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_ice_bg" );
		_paths.Add( ASSET.thurio_ice_floater, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_ice_floater" );
		_paths.Add( ASSET.thurio_ice_floater_2, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_ice_floater_2" );
		_paths.Add( ASSET.thurio_ice_landscape, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_ice_landscape" );
		_paths.Add( ASSET.thurio_ice_landscape_2, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_ice_landscape_2" );
		_paths.Add( ASSET.thurio_ice_loop, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_ice_loop" );
		_paths.Add( ASSET.thurio_ice_loop_top, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_ice_loop_top" );
		_paths.Add( ASSET.thurio_ice_obstacle_1, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_ice_obstacle_1" );
		_paths.Add( ASSET.thurio_ice_obstacle_2, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_ice_obstacle_2" );
		_paths.Add( ASSET.thurio_ice_obstacle_3, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_ice_obstacle_3" );
		_paths.Add( ASSET.thurio_ice_obstacle_4, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_ice_obstacle_4" );
		_paths.Add( ASSET.thurio_ice_pillar_1, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_ice_pillar_1" );
		_paths.Add( ASSET.thurio_ice_pillar_2, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_ice_pillar_2" );
		_paths.Add( ASSET.thurio_ice_pole, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_ice_pole" );
		_paths.Add( ASSET.thurio_ice_tower, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_ice_tower" );
		_paths.Add( ASSET.thurio_lamp_post, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_lamp_post" );
		// Mission pieces are numbered by mission and then by piece (2_1 to 4_3), and each has an
		// _empty partner. The table holds one key per file; nothing here links a piece to its
		// empty version except the name.
		_paths.Add( ASSET.thurio_mission_2_1, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_mission_2_1" );
		_paths.Add( ASSET.thurio_mission_2_1_empty, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_mission_2_1_empty" );
		_paths.Add( ASSET.thurio_mission_2_2, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_mission_2_2" );
		_paths.Add( ASSET.thurio_mission_2_2_empty, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_mission_2_2_empty" );
		_paths.Add( ASSET.thurio_mission_2_3, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_mission_2_3" );
		_paths.Add( ASSET.thurio_mission_2_3_empty, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_mission_2_3_empty" );
		_paths.Add( ASSET.thurio_mission_3_1, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_mission_3_1" );
		_paths.Add( ASSET.thurio_mission_3_1_empty, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_mission_3_1_empty" );
		_paths.Add( ASSET.thurio_mission_3_2, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_mission_3_2" );
		_paths.Add( ASSET.thurio_mission_3_2_empty, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_mission_3_2_empty" );
		_paths.Add( ASSET.thurio_mission_3_3, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_mission_3_3" );
		_paths.Add( ASSET.thurio_mission_3_3_empty, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_mission_3_3_empty" );
		_paths.Add( ASSET.thurio_mission_4_1, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_mission_4_1" );
		_paths.Add( ASSET.thurio_mission_4_1_empty, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_mission_4_1_empty" );
		_paths.Add( ASSET.thurio_mission_4_2, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_mission_4_2" );
		_paths.Add( ASSET.thurio_mission_4_2_empty, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_mission_4_2_empty" );
		_paths.Add( ASSET.thurio_mission_4_3, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_mission_4_3" );
		_paths.Add( ASSET.thurio_mission_4_3_empty, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_mission_4_3_empty" );
		_paths.Add( ASSET.thurio_moons, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_moons" );
		_paths.Add( ASSET.thurio_plateau_short, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_plateau_short" );
		_paths.Add( ASSET.thurio_plateau_tall, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_plateau_tall" );
		_paths.Add( ASSET.thurio_ramp_down, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_ramp_down" );
		_paths.Add( ASSET.thurio_ramp_up, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_ramp_up" );
		_paths.Add( ASSET.thurio_ramp_up_curl, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_ramp_up_curl" );
		_paths.Add( ASSET.thurio_river, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_river" );
		_paths.Add( ASSET.thurio_river_water_back, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_river_water_back" );
		_paths.Add( ASSET.thurio_river_water_end, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_river_water_end" );
		_paths.Add( ASSET.thurio_river_water_end_back, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_river_water_end_back" );
		_paths.Add( ASSET.thurio_river_water_section_1, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_river_water_section_1" );
		_paths.Add( ASSET.thurio_river_water_section_2, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_river_water_section_2" );
		_paths.Add( ASSET.thurio_river_water_section_3, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_river_water_section_3" );
		_paths.Add( ASSET.thurio_river_water_start, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_river_water_start" );
		_paths.Add( ASSET.thurio_river_water_start_back, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_river_water_start_back" );
		_paths.Add( ASSET.thurio_river_water_tile, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_river_water_tile" );
		// thurio_rover_ice and the earlier rover entry are separate keys with separate files in
		// the same folder.
		_paths.Add( ASSET.thurio_rover_ice, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_rover_ice" );
		_paths.Add( ASSET.thurio_snow_ground_1, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_snow_ground_1" );
		_paths.Add( ASSET.thurio_snow_ground_2, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_snow_ground_2" );
		_paths.Add( ASSET.thurio_snow_ground_end, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_snow_ground_end" );
		_paths.Add( ASSET.thurio_snow_ground_start, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_snow_ground_start" );
		_paths.Add( ASSET.thurio_snow_ice_blend_in, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_snow_ice_blend_in" );
		_paths.Add( ASSET.thurio_snow_ice_blend_out, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_snow_ice_blend_out" );
		_paths.Add( ASSET.thurio_snow_wall_1, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_snow_wall_1" );
		_paths.Add( ASSET.thurio_snow_wall_2, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_snow_wall_2" );
		_paths.Add( ASSET.thurio_snow_wall_end, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_snow_wall_end" );
		_paths.Add( ASSET.thurio_snow_wall_start, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_snow_wall_start" );
		_paths.Add( ASSET.thurio_stalactites_fragment_1, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_stalactites_fragment_1" );
		_paths.Add( ASSET.thurio_stalactites_fragment_2, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_stalactites_fragment_2" );
		_paths.Add( ASSET.thurio_stalactites_fragment_3, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_stalactites_fragment_3" );
		_paths.Add( ASSET.thurio_stalactites_fragment_4, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_stalactites_fragment_4" );
		_paths.Add( ASSET.thurio_stalactites_fragment_5, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_stalactites_fragment_5" );
		_paths.Add( ASSET.thurio_stalactites_purple_1, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_stalactites_purple_1" );
		_paths.Add( ASSET.thurio_stalactites_purple_2, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_stalactites_purple_2" );
		_paths.Add( ASSET.thurio_star_bg, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_star_bg" );
		// This key starts with an upper-case T, matching its file name. Because Enum.Parse matches
		// case, "thurio_stars_2_bg" would not parse to it.
		_paths.Add( ASSET.Thurio_stars_2_bg, "Prefabs/Sprites/Gameplay/environment/thurio/Thurio_stars_2_bg" );
		_paths.Add( ASSET.thurio_tileble_bg_1, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_tileble_bg_1" );
		_paths.Add( ASSET.thurio_tileble_bg_2, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_tileble_bg_2" );
		_paths.Add( ASSET.thurio_tileble_bg_3, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_tileble_bg_3" );
		_paths.Add( ASSET.thurio_tileble_bg_4, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_tileble_bg_4" );
		_paths.Add( ASSET.thurio_tunnel_ceiling_drop, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_tunnel_ceiling_drop" );
		_paths.Add( ASSET.thurio_tunnel_ceiling_dropout, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_tunnel_ceiling_dropout" );
		_paths.Add( ASSET.thurio_tunnel_ceiling_straight, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_tunnel_ceiling_straight" );
		_paths.Add( ASSET.thurio_tunnel_end, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_tunnel_end" );
		_paths.Add( ASSET.thurio_tunnel_hill_down, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_tunnel_hill_down" );
		_paths.Add( ASSET.thurio_tunnel_hill_straight, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_tunnel_hill_straight" );
		_paths.Add( ASSET.thurio_tunnel_hill_up, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_tunnel_hill_up" );
		_paths.Add( ASSET.thurio_tunnel_section_1, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_tunnel_section_1" );
		_paths.Add( ASSET.thurio_tunnel_section_2, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_tunnel_section_2" );
		_paths.Add( ASSET.thurio_tunnel_start, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_tunnel_start" );
		_paths.Add( ASSET.thurio_water_tile, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_water_tile" );
		_paths.Add( ASSET.thurio_waterfall_bg_2, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_waterfall_bg_2" );
		_paths.Add( ASSET.thurio_waterfall_catcher, "Prefabs/Sprites/Gameplay/environment/thurio/thurio_waterfall_catcher" );
		// tunnel_end, tunnel_section_1, tunnel_section_2 and tunnel_start live in the thurio
		// folder next to thurio_tunnel_end and the other thurio_tunnel_ keys. The two sets are
		// different files under different keys, not aliases of each other.
		_paths.Add( ASSET.tunnel_end, "Prefabs/Sprites/Gameplay/environment/thurio/tunnel_end" );
		_paths.Add( ASSET.tunnel_section_1, "Prefabs/Sprites/Gameplay/environment/thurio/tunnel_section_1" );
		_paths.Add( ASSET.tunnel_section_2, "Prefabs/Sprites/Gameplay/environment/thurio/tunnel_section_2" );
		_paths.Add( ASSET.tunnel_start, "Prefabs/Sprites/Gameplay/environment/thurio/tunnel_start" );
		// Player sprites. The key sheild keeps its file's spelling and is separate from
		// shield_icon and mm_end_shield, which point at UI files.
		_paths.Add( ASSET.blaster_blast, "Prefabs/Sprites/Gameplay/players/blaster_blast" );
		_paths.Add( ASSET.laserrang, "Prefabs/Sprites/Gameplay/players/laserrang" );
		_paths.Add( ASSET.sheild, "Prefabs/Sprites/Gameplay/players/sheild" );
		// Start of the UI entries, which sit under Prefabs/UI rather than Prefabs/Sprites. The
		// subfolders (about, end_game, fonts, full_res, hud, mission_select, splash) appear only
		// inside the strings, never in the keys.
		_paths.Add( ASSET.cc_iap_preview_custom, "Prefabs/UI/about/cc_iap_preview_custom" );
		_paths.Add( ASSET.mm_connect_app_frame, "Prefabs/UI/about/mm_connect_app_frame" );
		_paths.Add( ASSET.mm_connect_checkbox, "Prefabs/UI/about/mm_connect_checkbox" );
		_paths.Add( ASSET.mm_connect_checkbox_checked, "Prefabs/UI/about/mm_connect_checkbox_checked" );
		_paths.Add( ASSET.mm_credits_cytera, "Prefabs/UI/about/mm_credits_cytera" );
		_paths.Add( ASSET.mm_credits_mimetia, "Prefabs/UI/about/mm_credits_mimetia" );
		_paths.Add( ASSET.mm_cytera_no, "Prefabs/UI/about/mm_cytera_no" );
		_paths.Add( ASSET.mm_cytera_yes, "Prefabs/UI/about/mm_cytera_yes" );
		_paths.Add( ASSET.mm_info_backing, "Prefabs/UI/about/mm_info_backing" );
		_paths.Add( ASSET.mm_info_backing_cornerPatch, "Prefabs/UI/about/mm_info_backing_cornerPatch" );
		_paths.Add( ASSET.mm_info_cytera_tab, "Prefabs/UI/about/mm_info_cytera_tab" );
		_paths.Add( ASSET.mm_info_quit, "Prefabs/UI/about/mm_info_quit" );
		_paths.Add( ASSET.mm_info_tab, "Prefabs/UI/about/mm_info_tab" );
		_paths.Add( ASSET.mm_info_tab_selected, "Prefabs/UI/about/mm_info_tab_selected" );
		_paths.Add( ASSET.mm_messages_1, "Prefabs/UI/about/mm_messages_1" );
		_paths.Add( ASSET.mm_messages_2, "Prefabs/UI/about/mm_messages_2" );
		_paths.Add( ASSET.mm_messages_3, "Prefabs/UI/about/mm_messages_3" );
		_paths.Add( ASSET.mm_parent_code_entry, "Prefabs/UI/about/mm_parent_code_entry" );
		_paths.Add( ASSET.mm_parent_code_keypad, "Prefabs/UI/about/mm_parent_code_keypad" );
		_paths.Add( ASSET.space_chase_image, "Prefabs/UI/about/space_chase_image" );
		// Several end-screen trays come as a plain, an _no_overlay and an _overlay entry. Each is
		// its own key, so code that swaps between them needs all three listed.
		_paths.Add( ASSET.hieroglyph_1, "Prefabs/UI/end_game/hieroglyph_1" );
		_paths.Add( ASSET.hieroglyph_2, "Prefabs/UI/end_game/hieroglyph_2" );
		_paths.Add( ASSET.hieroglyph_3, "Prefabs/UI/end_game/hieroglyph_3" );
		_paths.Add( ASSET.mm_end_blastboard, "Prefabs/UI/end_game/mm_end_blastboard" );
		_paths.Add( ASSET.mm_end_collectible_tray, "Prefabs/UI/end_game/mm_end_collectible_tray" );
		_paths.Add( ASSET.mm_end_collectible_tray_no_overlay, "Prefabs/UI/end_game/mm_end_collectible_tray_no_overlay" );
		_paths.Add( ASSET.mm_end_collectible_tray_overlay, "Prefabs/UI/end_game/mm_end_collectible_tray_overlay" );
		_paths.Add( ASSET.mm_end_exp_tray, "Prefabs/UI/end_game/mm_end_exp_tray" );
		_paths.Add( ASSET.mm_end_exp_tray_no_overlay, "Prefabs/UI/end_game/mm_end_exp_tray_no_overlay" );
		_paths.Add( ASSET.mm_end_exp_tray_overlay, "Prefabs/UI/end_game/mm_end_exp_tray_overlay" );
		_paths.Add( ASSET.mm_end_experience_empty, "Prefabs/UI/end_game/mm_end_experience_empty" );
		_paths.Add( ASSET.mm_end_experience_filled, "Prefabs/UI/end_game/mm_end_experience_filled" );
		_paths.Add( ASSET.mm_end_full_backing, "Prefabs/UI/end_game/mm_end_full_backing" );
		_paths.Add( ASSET.mm_end_glow, "Prefabs/UI/end_game/mm_end_glow" );
		_paths.Add( ASSET.mm_end_header, "Prefabs/UI/end_game/mm_end_header" );
		_paths.Add( ASSET.mm_end_heatray, "Prefabs/UI/end_game/mm_end_heatray" );
		// mm_end_laserang is spelled differently from the laserrang and laserrang_trail keys. Each
		// name has to be used exactly as declared for lookups and for stringToAsset.
		_paths.Add( ASSET.mm_end_laserang, "Prefabs/UI/end_game/mm_end_laserang" );
		_paths.Add( ASSET.mm_end_objective_tray, "Prefabs/UI/end_game/mm_end_objective_tray" );
		_paths.Add( ASSET.mm_end_shield, "Prefabs/UI/end_game/mm_end_shield" );
		_paths.Add( ASSET.mm_end_skip, "Prefabs/UI/end_game/mm_end_skip" );
		// mm_end_skip2 has no underscore before its digit, unlike most numbered keys, so
		// "mm_end_skip_2" would not match it.
		_paths.Add( ASSET.mm_end_skip2, "Prefabs/UI/end_game/mm_end_skip2" );
		_paths.Add( ASSET.mm_end_speed, "Prefabs/UI/end_game/mm_end_speed" );
		_paths.Add( ASSET.mm_end_upgrade_tray, "Prefabs/UI/end_game/mm_end_upgrade_tray" );
		// These two entries are the targets of the non-NONE font entries added at the end of the
		// constructor. FONT.MilesFontGreen resolves through fonts to ASSET.MilesFontGreen and then
		// through paths to "Prefabs/UI/fonts/MilesFontGreen".
		_paths.Add( ASSET.MilesFontGreen, "Prefabs/UI/fonts/MilesFontGreen" );
		_paths.Add( ASSET.MilesFontYellow, "Prefabs/UI/fonts/MilesFontYellow" );
		// The full_res entries are looked up like any other; the folder name lives only in the
		// path.
		_paths.Add( ASSET.mm_connect_app_bh6_2014, "Prefabs/UI/full_res/mm_connect_app_bh6_2014" );
		_paths.Add( ASSET.mm_connect_app_olaf_adventures, "Prefabs/UI/full_res/mm_connect_app_olaf_adventures" );
		_paths.Add( ASSET.mm_connect_app_thisapp, "Prefabs/UI/full_res/mm_connect_app_thisapp" );
		_paths.Add( ASSET.mm_missions_bg_half, "Prefabs/UI/full_res/mm_missions_bg_half" );
		_paths.Add( ASSET.mm_missions_star_full, "Prefabs/UI/full_res/mm_missions_star_full" );
		_paths.Add( ASSET.questcom_bg_half, "Prefabs/UI/full_res/questcom_bg_half" );
		// HUD entries. tutorial_hand_tap here points under Prefabs/UI/hud, while tutorial_hand
		// earlier points at an animation under Prefabs/Sprites; the two keys are unrelated in the
		// table.
		_paths.Add( ASSET.beaktweak_icon, "Prefabs/UI/hud/beaktweak_icon" );
		_paths.Add( ASSET.heatray_icon, "Prefabs/UI/hud/heatray_icon" );
		_paths.Add( ASSET.meteor_alert, "Prefabs/UI/hud/meteor_alert" );
		_paths.Add( ASSET.mm_hud_collect_placeholder_empty, "Prefabs/UI/hud/mm_hud_collect_placeholder_empty" );
		_paths.Add( ASSET.mm_hud_collect_placeholder_fill, "Prefabs/UI/hud/mm_hud_collect_placeholder_fill" );
		_paths.Add( ASSET.mm_hud_distance, "Prefabs/UI/hud/mm_hud_distance" );
		_paths.Add( ASSET.mm_hud_distance_marker, "Prefabs/UI/hud/mm_hud_distance_marker" );
		_paths.Add( ASSET.mm_hud_health_fill, "Prefabs/UI/hud/mm_hud_health_fill" );
		_paths.Add( ASSET.mm_hud_health_frame, "Prefabs/UI/hud/mm_hud_health_frame" );
		_paths.Add( ASSET.mm_hud_pause_button, "Prefabs/UI/hud/mm_hud_pause_button" );
		_paths.Add( ASSET.mm_pause_help, "Prefabs/UI/hud/mm_pause_help" );
		_paths.Add( ASSET.mm_pause_menu, "Prefabs/UI/hud/mm_pause_menu" );
		_paths.Add( ASSET.mm_pause_options, "Prefabs/UI/hud/mm_pause_options" );
		_paths.Add( ASSET.mm_pause_play, "Prefabs/UI/hud/mm_pause_play" );
		_paths.Add( ASSET.mm_pause_quit, "Prefabs/UI/hud/mm_pause_quit" );
		_paths.Add( ASSET.mm_questcom_1, "Prefabs/UI/hud/mm_questcom_1" );
		_paths.Add( ASSET.mm_questcom_2, "Prefabs/UI/hud/mm_questcom_2" );
		_paths.Add( ASSET.mm_questcom_3, "Prefabs/UI/hud/mm_questcom_3" );
		_paths.Add( ASSET.mm_questcom_4, "Prefabs/UI/hud/mm_questcom_4" );
		_paths.Add( ASSET.mm_questcom_5, "Prefabs/UI/hud/mm_questcom_5" );
		_paths.Add( ASSET.shield_icon, "Prefabs/UI/hud/shield_icon" );
		_paths.Add( ASSET.speed_icon, "Prefabs/UI/hud/speed_icon" );
		_paths.Add( ASSET.trickjump_icon, "Prefabs/UI/hud/trickjump_icon" );
		_paths.Add( ASSET.tutorial_arrow, "Prefabs/UI/hud/tutorial_arrow" );
		_paths.Add( ASSET.tutorial_hand_tap, "Prefabs/UI/hud/tutorial_hand_tap" );
		_paths.Add( ASSET.tutorial_split_line, "Prefabs/UI/hud/tutorial_split_line" );
		_paths.Add( ASSET.tutorial_tap_here_lg, "Prefabs/UI/hud/tutorial_tap_here_lg" );
		_paths.Add( ASSET.tutorial_tap_here_sm, "Prefabs/UI/hud/tutorial_tap_here_sm" );
		_paths.Add( ASSET.tutorial_target, "Prefabs/UI/hud/tutorial_target" );
		_paths.Add( ASSET.tutorial_thumbsup, "Prefabs/UI/hud/tutorial_thumbsup" );
		_paths.Add( ASSET.tutorial_x, "Prefabs/UI/hud/tutorial_x" );
		_paths.Add( ASSET.zipline_1, "Prefabs/UI/hud/zipline_1" );
		_paths.Add( ASSET.zipline_cap, "Prefabs/UI/hud/zipline_cap" );
		_paths.Add( ASSET.zipline_icon, "Prefabs/UI/hud/zipline_icon" );
		// calandra_planet and calpurnia_planet here are different keys from calandra_bg_planet and
		// calpurnia_bg_planet under Sprites.
		_paths.Add( ASSET.calandra_planet, "Prefabs/UI/mission_select/calandra_planet" );
		_paths.Add( ASSET.calpurnia_planet, "Prefabs/UI/mission_select/calpurnia_planet" );
		_paths.Add( ASSET.iap_calandra_screenshot, "Prefabs/UI/mission_select/iap_calandra_screenshot" );
		_paths.Add( ASSET.iap_calpurnia_screenshot, "Prefabs/UI/mission_select/iap_calpurnia_screenshot" );
		_paths.Add( ASSET.iap_cosmicchase_screenshot, "Prefabs/UI/mission_select/iap_cosmicchase_screenshot" );
		_paths.Add( ASSET.iap_large_button, "Prefabs/UI/mission_select/iap_large_button" );
		_paths.Add( ASSET.iap_pack_screenshot, "Prefabs/UI/mission_select/iap_pack_screenshot" );
		_paths.Add( ASSET.iap_price_button, "Prefabs/UI/mission_select/iap_price_button" );
		_paths.Add( ASSET.mm_leaderboard_backing, "Prefabs/UI/mission_select/mm_leaderboard_backing" );
		_paths.Add( ASSET.mm_leaderboard_blodger, "Prefabs/UI/mission_select/mm_leaderboard_blodger" );
		_paths.Add( ASSET.mm_leaderboard_haruna, "Prefabs/UI/mission_select/mm_leaderboard_haruna" );
		_paths.Add( ASSET.mm_leaderboard_miles, "Prefabs/UI/mission_select/mm_leaderboard_miles" );
		_paths.Add( ASSET.mm_leaderboard_pip, "Prefabs/UI/mission_select/mm_leaderboard_pip" );
		_paths.Add( ASSET.mm_leaderboard_rygan, "Prefabs/UI/mission_select/mm_leaderboard_rygan" );
		_paths.Add( ASSET.mm_level_lock, "Prefabs/UI/mission_select/mm_level_lock" );
		_paths.Add( ASSET.mm_menu_mail_button, "Prefabs/UI/mission_select/mm_menu_mail_button" );
		_paths.Add( ASSET.mm_menu_options_button, "Prefabs/UI/mission_select/mm_menu_options_button" );
		_paths.Add( ASSET.mm_menu_parents_button, "Prefabs/UI/mission_select/mm_menu_parents_button" );
		_paths.Add( ASSET.mm_missions_1, "Prefabs/UI/mission_select/mm_missions_1" );
		_paths.Add( ASSET.mm_missions_2, "Prefabs/UI/mission_select/mm_missions_2" );
		_paths.Add( ASSET.mm_missions_3, "Prefabs/UI/mission_select/mm_missions_3" );
		_paths.Add( ASSET.mm_missions_4, "Prefabs/UI/mission_select/mm_missions_4" );
		_paths.Add( ASSET.mm_missions_5, "Prefabs/UI/mission_select/mm_missions_5" );
		_paths.Add( ASSET.mm_missions_6, "Prefabs/UI/mission_select/mm_missions_6" );
		_paths.Add( ASSET.mm_missions_7, "Prefabs/UI/mission_select/mm_missions_7" );
		_paths.Add( ASSET.mm_missions_8, "Prefabs/UI/mission_select/mm_missions_8" );
		// Mission buttons are numbered per area: calandra 1 to 9, calpurnia 1 to 7, and thurio 1
		// to 9. A button number outside those ranges has no entry in this table.
		_paths.Add( ASSET.mm_missions_button_calandra_1, "Prefabs/UI/mission_select/mm_missions_button_calandra_1" );
		_paths.Add( ASSET.mm_missions_button_calandra_2, "Prefabs/UI/mission_select/mm_missions_button_calandra_2" );
		_paths.Add( ASSET.mm_missions_button_calandra_3, "Prefabs/UI/mission_select/mm_missions_button_calandra_3" );
		_paths.Add( ASSET.mm_missions_button_calandra_4, "Prefabs/UI/mission_select/mm_missions_button_calandra_4" );
		_paths.Add( ASSET.mm_missions_button_calandra_5, "Prefabs/UI/mission_select/mm_missions_button_calandra_5" );
		_paths.Add( ASSET.mm_missions_button_calandra_6, "Prefabs/UI/mission_select/mm_missions_button_calandra_6" );
		_paths.Add( ASSET.mm_missions_button_calandra_7, "Prefabs/UI/mission_select/mm_missions_button_calandra_7" );
		_paths.Add( ASSET.mm_missions_button_calandra_8, "Prefabs/UI/mission_select/mm_missions_button_calandra_8" );
		_paths.Add( ASSET.mm_missions_button_calandra_9, "Prefabs/UI/mission_select/mm_missions_button_calandra_9" );
		_paths.Add( ASSET.mm_missions_button_calpurnia_1, "Prefabs/UI/mission_select/mm_missions_button_calpurnia_1" );
		_paths.Add( ASSET.mm_missions_button_calpurnia_2, "Prefabs/UI/mission_select/mm_missions_button_calpurnia_2" );
		_paths.Add( ASSET.mm_missions_button_calpurnia_3, "Prefabs/UI/mission_select/mm_missions_button_calpurnia_3" );
		_paths.Add( ASSET.mm_missions_button_calpurnia_4, "Prefabs/UI/mission_select/mm_missions_button_calpurnia_4" );
		_paths.Add( ASSET.mm_missions_button_calpurnia_5, "Prefabs/UI/mission_select/mm_missions_button_calpurnia_5" );
		_paths.Add( ASSET.mm_missions_button_calpurnia_6, "Prefabs/UI/mission_select/mm_missions_button_calpurnia_6" );
		_paths.Add( ASSET.mm_missions_button_calpurnia_7, "Prefabs/UI/mission_select/mm_missions_button_calpurnia_7" );
		_paths.Add( ASSET.mm_missions_button_chase, "Prefabs/UI/mission_select/mm_missions_button_chase" );
		_paths.Add( ASSET.mm_missions_button_locked, "Prefabs/UI/mission_select/mm_missions_button_locked" );
		_paths.Add( ASSET.mm_missions_button_thurio_1, "Prefabs/UI/mission_select/mm_missions_button_thurio_1" );
		_paths.Add( ASSET.mm_missions_button_thurio_2, "Prefabs/UI/mission_select/mm_missions_button_thurio_2" );
		_paths.Add( ASSET.mm_missions_button_thurio_3, "Prefabs/UI/mission_select/mm_missions_button_thurio_3" );
		_paths.Add( ASSET.mm_missions_button_thurio_4, "Prefabs/UI/mission_select/mm_missions_button_thurio_4" );
		_paths.Add( ASSET.mm_missions_button_thurio_5, "Prefabs/UI/mission_select/mm_missions_button_thurio_5" );
		_paths.Add( ASSET.mm_missions_button_thurio_6, "Prefabs/UI/mission_select/mm_missions_button_thurio_6" );
		_paths.Add( ASSET.mm_missions_button_thurio_7, "Prefabs/UI/mission_select/mm_missions_button_thurio_7" );
		_paths.Add( ASSET.mm_missions_button_thurio_8, "Prefabs/UI/mission_select/mm_missions_button_thurio_8" );
		_paths.Add( ASSET.mm_missions_button_thurio_9, "Prefabs/UI/mission_select/mm_missions_button_thurio_9" );
		_paths.Add( ASSET.mm_missions_console, "Prefabs/UI/mission_select/mm_missions_console" );
		_paths.Add( ASSET.mm_missions_decal, "Prefabs/UI/mission_select/mm_missions_decal" );
		_paths.Add( ASSET.mm_missions_infinite, "Prefabs/UI/mission_select/mm_missions_infinite" );
		_paths.Add( ASSET.mm_missions_lock, "Prefabs/UI/mission_select/mm_missions_lock" );
		_paths.Add( ASSET.mm_missions_marker, "Prefabs/UI/mission_select/mm_missions_marker" );
		_paths.Add( ASSET.mm_missions_marker_off, "Prefabs/UI/mission_select/mm_missions_marker_off" );
		_paths.Add( ASSET.mm_missions_scroller, "Prefabs/UI/mission_select/mm_missions_scroller" );
		_paths.Add( ASSET.mm_missions_settings, "Prefabs/UI/mission_select/mm_missions_settings" );
		_paths.Add( ASSET.mm_missions_star, "Prefabs/UI/mission_select/mm_missions_star" );
		_paths.Add( ASSET.mm_missions_star_line, "Prefabs/UI/mission_select/mm_missions_star_line" );
		_paths.Add( ASSET.mm_missions_thurio, "Prefabs/UI/mission_select/mm_missions_thurio" );
		_paths.Add( ASSET.mm_splash_play_icon, "Prefabs/UI/mission_select/mm_splash_play_icon" );
		_paths.Add( ASSET.space_chase_planet, "Prefabs/UI/mission_select/space_chase_planet" );
		_paths.Add( ASSET.watson_crick_screen, "Prefabs/UI/mission_select/watson_crick_screen" );
		_paths.Add( ASSET.watsoncrick_dialog_box, "Prefabs/UI/mission_select/watsoncrick_dialog_box" );
		// Last path entries. Any ASSET value not added above has no entry, and paths[key] throws
		// KeyNotFoundException for it. A new enum member therefore needs a line here before
		// anything looks it up.
		_paths.Add( ASSET.mm_splash_play_no_txt, "Prefabs/UI/splash/mm_splash_play_no_txt" );
		_paths.Add( ASSET.ui_splash, "Prefabs/UI/splash/ui_splash" );
		// Font
		_fonts = new Dictionary<FONT, ASSET>();
		// FONT.NONE points at ASSET.NONE, whose path is the empty string. A two-step lookup for
		// "no font" therefore ends in "" instead of throwing.
		_fonts.Add( FONT.NONE, ASSET.NONE );
		_fonts.Add( FONT.MilesFontGreen, ASSET.MilesFontGreen );
		// The FONT and ASSET members share their names, but only these Add calls link them, not
		// the names. A FONT member with no line here has no entry, and fonts[thatFont] throws
		// KeyNotFoundException.
		_fonts.Add( FONT.MilesFontYellow, ASSET.MilesFontYellow );
	}
	
	/// <summary>
	/// Returns the dictionary held by the field, not a copy. A caller that adds or removes entries
	/// changes what every other user of this instance sees; the same holds for fonts below.
	/// </summary>
	public Dictionary<ASSET, string> paths { get { return _paths; } }
	/// <summary>
	/// Read it as fonts[f] to get an ASSET, then paths[thatAsset] to get the string. Both indexers
	/// throw KeyNotFoundException on a missing key, while TryGetValue reports a missing key by
	/// returning false.
	/// </summary>
	public Dictionary<FONT, ASSET> fonts { get { return _fonts; } }
	
	/// <summary>
	/// Converts an ASSET member name to its value and needs no instance. For example, "pickups"
	/// returns ASSET.pickups, whose path is "Prefabs/Sprites/Gameplay/animations/pickups/pickups",
	/// and "" returns ASSET.NONE.
	/// </summary>
	public static ASSET stringToAsset( string pString ) {
		// Enum.Parse rejects an empty string with ArgumentException, so this check is what makes
		// "" map to NONE. The check uses ==, so a null argument does not equal string.Empty; it
		// falls through to Enum.Parse, which throws ArgumentNullException.
		if ( pString == string.Empty ) return ASSET.NONE;
		// Enum.Parse matches names case-sensitively and throws ArgumentException for an unknown
		// name or a whitespace-only string. It also accepts a numeric string such as "3",
		// returning that number cast to ASSET even if no member has that value. A comma-separated
		// list of names is accepted too, and their values are combined with bitwise OR. Such
		// results may have no entry in paths.
		return (ASSET) System.Enum.Parse( typeof( ASSET ), pString );
	}
	
	
}
