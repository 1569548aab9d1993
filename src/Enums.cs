/// <summary>
/// Shared enumerations, plus one callback delegate, that name the program's assets, keyed shared
/// values, events, screen flows, input keys, player modes, tiles and particles. Every enum except
/// PLANET_TYPE uses default numbering, so each member's int value is its position counting from 0,
/// and default(T) is its first member. Inserting or reordering members therefore renumbers every
/// later member, and any number stored or compared elsewhere moves with it. Several enums reuse
/// member names with different numbers. Converting between them has to go by name, because an int
/// cast keeps the number and lands on whatever member holds it there.
/// </summary>
public enum ASPECT_RATIO {
	DEFAULT,
	ASPECT_16X9,
	ASPECT_3X2,
	ASPECT_4X3
}

/// <summary>
/// Resource ids, one per path registered in WMManifest and in the same order. NONE is 0 and means
/// "no asset".
/// </summary>
public enum ASSET {
	NONE,
	/// <summary>
	/// With NONE at 0, FillLight is 1 and skull_with_gaps is 2. ui_splash, the last member, is 528,
	/// so there are 529 values in all.
	/// </summary>
	FillLight,
	skull_with_gaps,
	MainGameSound,
	calandra_flow,
	flickerax,
	SimpleParticleAnimations,
	trickRampArrow,
	pickups,
	merc_no_miles,
	miles_on_BB,
	miles_on_MERC,
	questcom_loretta,
	tutorial_hand,
	sim_lax_bg,
	calandra_bg_planet,
	calandra_bg_plate_1,
	calandra_bg_plate_1_water,
	calandra_bg_plate_2,
	calandra_bg_plate_3,
	calandra_bg_plate_3A,
	calandra_bg_rock_1,
	calandra_bg_rock_2,
	calandra_bg_rock_3,
	calandra_bg_rock_4,
	calandra_bg_rock_5,
	calandra_bg_sun,
	calandra_ceiling_rock_1,
	calandra_ceiling_rock_2,
	calandra_ceiling_rock_3,
	calandra_cliff_end_left,
	calandra_cliff_end_ramp_left,
	calandra_cliff_end_ramp_right,
	calandra_cliff_end_right,
	calandra_flat_land_1,
	calandra_flat_land_2,
	calandra_floating_rock_obstacle_1,
	calandra_floating_rock_obstacle_2,
	calandra_floating_rock_obstacle_3,
	calandra_geyser_plume1,
	calandra_geyser_plume2,
	calandra_geyser_plume3,
	calandra_ground_flat_1,
	calandra_ground_flat_2,
	calandra_ground_flat_3,
	calandra_ground_plateau,
	calandra_MSS,
	calandra_MSS_damaged,
	calandra_MSS_piece_1,
	calandra_MSS_piece_1_empty,
	calandra_MSS_piece_2,
	calandra_MSS_piece_2_empty,
	calandra_MSS_piece_3,
	calandra_MSS_piece_3_empty,
	calandra_ramp_down,
	calandra_ramp_up,
	calandra_rock_arch,
	calandra_rock_filler,
	calandra_rock_filler_1,
	calandra_rock_filler_2,
	calandra_rock_filler_3,
	calandra_rock_geyser,
	calandra_rock_loop,
	calandra_rock_obstacle_1,
	calandra_rock_obstacle_2,
	calandra_rock_obstacle_3,
	calandra_rock_obstacle_fragment_1,
	calandra_rock_obstacle_fragment_2,
	calandra_rock_obstacle_fragment_3,
	calandra_rock_obstacle_fragment_4,
	calandra_rock_obstacle_fragment_5,
	calandra_rock_tower,
	calandra_rock_tunnel_ceiling_end,
	calandra_rock_tunnel_ceiling_section,
	calandra_rock_tunnel_ceiling_start,
	calandra_rock_tunnel_end,
	calandra_rock_tunnel_raised_ramp_down,
	calandra_rock_tunnel_raised_ramp_up,
	calandra_rock_tunnel_raised_section,
	calandra_rock_tunnel_section_1,
	calandra_rock_tunnel_section_2,
	calandra_rock_tunnel_start,
	calandra_rolling_rock,
	calandra_seaweed,
	calandra_seaweed_empty,
	calandra_sky,
	calandra_sky_upper,
	calandra_solarchip,
	calandra_solarchip_empty,
	calandra_splash_particle,
	calandra_splash_particle2,
	calandra_splash_particle3,
	calandra_tidal_wave,
	calandra_trick_ramp,
	calandra_water_transfer,
	calandra_wave_tile,
	calandra_wave_tile_smooth,
	calpurnia_air_obstacle_1,
	calpurnia_air_obstacle_2,
	calpurnia_bg_land_1,
	calpurnia_bg_land_2,
	calpurnia_bg_land_3,
	calpurnia_bg_land_starport,
	calpurnia_bg_planet,
	calpurnia_booster_rocket,
	calpurnia_craters_tile,
	calpurnia_end_piece_left,
	calpurnia_end_piece_ramp_left,
	calpurnia_end_piece_ramp_right,
	calpurnia_end_piece_right,
	calpurnia_firey_meteor_1,
	calpurnia_firey_meteor_2,
	calpurnia_firey_particle,
	calpurnia_flickorax_01,
	calpurnia_flickorax_02,
	calpurnia_ground_flat_1,
	calpurnia_ground_flat_2,
	calpurnia_ground_flat_3,
	calpurnia_ground_loop,
	calpurnia_ground_obstacle_1,
	calpurnia_ground_obstacle_2,
	calpurnia_ground_obstacle_3,
	calpurnia_light_post,
	calpurnia_lower_sky,
	calpurnia_midground_1,
	calpurnia_midground_2,
	calpurnia_midground_3,
	calpurnia_pillar_1,
	calpurnia_platform_pillar_1,
	calpurnia_platform_piller_3,
	calpurnia_ramp_down,
	calpurnia_ramp_up,
	calpurnia_rock_filler_1,
	calpurnia_rock_filler_2,
	calpurnia_rocket_part_1,
	calpurnia_rocket_part_1_empty,
	calpurnia_rocket_part_2,
	calpurnia_rocket_part_2_empty,
	calpurnia_rocket_part_3,
	calpurnia_rocket_part_3_empty,
	calpurnia_rocket_piece_1,
	calpurnia_rocket_piece_2,
	calpurnia_rocket_piece_3,
	calpurnia_trick_ramp,
	calpurnia_upper_sky,
	air_streak,
	blue_bg,
	boost_jetstream,
	boostRing,
	calandra_darkness,
	glyph_glow,
	glyphBeam,
	groundPoof,
	groundPoof_sim,
	heatray_beam,
	jetBooster,
	laserrang_trail,
	meteor_smoke,
	mission_glow,
	orange_shockwave,
	pickup_ring,
	powerup_glow,
	schwingRay,
	sparkle,
	sparkle_1,
	sparkle_2,
	sparkle_3,
	swooshRing,
	debris_1,
	debris_2,
	debris_3,
	debris_4,
	debris_5,
	debris_fragment_1,
	debris_fragment_2,
	debris_fragment_3,
	debris_fragment_4,
	debris_fragment_5,
	sim_air_obstacle_1,
	sim_air_obstacle_2,
	sim_beam,
	sim_beam_base,
	sim_beam_cap,
	sim_circular_platform,
	sim_curved_ramp,
	sim_ground_1,
	sim_ground_2,
	sim_ground_3,
	sim_ground_short_1,
	sim_holo_panel_2,
	sim_holo_panel_3,
	sim_holo_pillar_1,
	sim_holo_pillar_2,
	sim_hoop_back,
	sim_hoop_front,
	sim_loop,
	sim_meteor,
	sim_meteoroid_stream_1,
	sim_meteoroid_stream_2,
	sim_meteoroid_stream_3,
	sim_obsacle_shatter_1,
	sim_obsacle_shatter_2,
	sim_obsacle_shatter_3,
	sim_obsacle_shatter_4,
	sim_obsacle_shatter_orange_1,
	sim_obsacle_shatter_orange_2,
	sim_obsacle_shatter_orange_3,
	sim_obsacle_shatter_orange_4,
	sim_obstacle_1,
	sim_obstacle_2,
	sim_obstacle_3,
	sim_orange_plane_1,
	sim_orange_plane_2,
	sim_ramp,
	sim_ramp_up,
	sim_sim_big_planet,
	sim_sim_holo_panel_1,
	sim_small_planets,
	sim_space_bg_1,
	sim_space_bg_2,
	sim_space_bg_3,
	sim_space_bg_4,
	sim_space_debris_1,
	sim_space_debris_2,
	sim_space_debris_3,
	sim_space_dust,
	sim_space_pole,
	sim_stalactite_1,
	sim_stalactite_2,
	sim_stalactite_3,
	sim_trick_ramp,
	space_highway_center,
	space_highway_left,
	space_highway_right_1,
	space_highway_right_2,
	tether_beam,
	tether_sphere,
	ice_fragment_1,
	ice_fragment_2,
	ice_fragment_3,
	ice_fragment_4,
	ice_fragment_5,
	loretta_spacesuit_helmet,
	meteorite_1,
	meteorite_fragment_1,
	meteorite_fragment_2,
	meteorite_fragment_3,
	meteorite_fragment_4,
	meteorite_fragment_5,
	rocket,
	rover,
	thurio_blue_chunk,
	thurio_blue_haze,
	thurio_cliff_1,
	thurio_cliff_2,
	thurio_debris_crash,
	thurio_end_piece_left,
	thurio_end_piece_ramp_left,
	thurio_end_piece_ramp_right,
	thurio_end_piece_right,
	thurio_floating_ice_1,
	thurio_floating_ice_2,
	thurio_floating_ice_3,
	thurio_floating_ice_4,
	thurio_frozen_chunk,
	thurio_frozen_chunk_debris_1,
	thurio_frozen_chunk_debris_2,
	thurio_frozen_chunk_debris_3,
	thurio_frozen_chunk_debris_4,
	thurio_geyser,
	thurio_geyser_beam_1,
	thurio_geyser_beam_2,
	thurio_geyser_beam_3,
	thurio_geyser_mist,
	thurio_geyser_tile,
	thurio_ground_curl,
	thurio_ground_flat_1,
	thurio_ground_flat_2,
	thurio_ground_flat_3,
	thurio_ice_berg,
	thurio_ice_bg,
	thurio_ice_floater,
	thurio_ice_floater_2,
	thurio_ice_landscape,
	thurio_ice_landscape_2,
	thurio_ice_loop,
	thurio_ice_loop_top,
	thurio_ice_obstacle_1,
	thurio_ice_obstacle_2,
	thurio_ice_obstacle_3,
	thurio_ice_obstacle_4,
	thurio_ice_pillar_1,
	thurio_ice_pillar_2,
	thurio_ice_pole,
	thurio_ice_tower,
	thurio_lamp_post,
	thurio_mission_2_1,
	thurio_mission_2_1_empty,
	thurio_mission_2_2,
	thurio_mission_2_2_empty,
	thurio_mission_2_3,
	thurio_mission_2_3_empty,
	thurio_mission_3_1,
	thurio_mission_3_1_empty,
	thurio_mission_3_2,
	thurio_mission_3_2_empty,
	thurio_mission_3_3,
	thurio_mission_3_3_empty,
	thurio_mission_4_1,
	thurio_mission_4_1_empty,
	thurio_mission_4_2,
	thurio_mission_4_2_empty,
	thurio_mission_4_3,
	thurio_mission_4_3_empty,
	thurio_moons,
	thurio_plateau_short,
	thurio_plateau_tall,
	thurio_ramp_down,
	thurio_ramp_up,
	thurio_ramp_up_curl,
	thurio_river,
	thurio_river_water_back,
	thurio_river_water_end,
	thurio_river_water_end_back,
	thurio_river_water_section_1,
	thurio_river_water_section_2,
	thurio_river_water_section_3,
	thurio_river_water_start,
	thurio_river_water_start_back,
	thurio_river_water_tile,
	thurio_rover_ice,
	thurio_snow_ground_1,
	thurio_snow_ground_2,
	thurio_snow_ground_end,
	thurio_snow_ground_start,
	thurio_snow_ice_blend_in,
	thurio_snow_ice_blend_out,
	thurio_snow_wall_1,
	thurio_snow_wall_2,
	thurio_snow_wall_end,
	thurio_snow_wall_start,
	thurio_stalactites_fragment_1,
	thurio_stalactites_fragment_2,
	thurio_stalactites_fragment_3,
	thurio_stalactites_fragment_4,
	thurio_stalactites_fragment_5,
	thurio_stalactites_purple_1,
	thurio_stalactites_purple_2,
	thurio_star_bg,
	Thurio_stars_2_bg,
	thurio_tileble_bg_1,
	thurio_tileble_bg_2,
	thurio_tileble_bg_3,
	thurio_tileble_bg_4,
	thurio_tunnel_ceiling_drop,
	thurio_tunnel_ceiling_dropout,
	thurio_tunnel_ceiling_straight,
	thurio_tunnel_end,
	thurio_tunnel_hill_down,
	thurio_tunnel_hill_straight,
	thurio_tunnel_hill_up,
	thurio_tunnel_section_1,
	thurio_tunnel_section_2,
	thurio_tunnel_start,
	thurio_water_tile,
	thurio_waterfall_bg_2,
	thurio_waterfall_catcher,
	tunnel_end,
	tunnel_section_1,
	tunnel_section_2,
	tunnel_start,
	blaster_blast,
	laserrang,
	sheild,
	cc_iap_preview_custom,
	mm_connect_app_frame,
	mm_connect_checkbox,
	mm_connect_checkbox_checked,
	mm_credits_cytera,
	mm_credits_mimetia,
	mm_cytera_no,
	mm_cytera_yes,
	mm_info_backing,
	mm_info_backing_cornerPatch,
	mm_info_cytera_tab,
	mm_info_quit,
	mm_info_tab,
	mm_info_tab_selected,
	mm_messages_1,
	mm_messages_2,
	mm_messages_3,
	mm_parent_code_entry,
	mm_parent_code_keypad,
	space_chase_image,
	hieroglyph_1,
	hieroglyph_2,
	hieroglyph_3,
	mm_end_blastboard,
	mm_end_collectible_tray,
	mm_end_collectible_tray_no_overlay,
	mm_end_collectible_tray_overlay,
	mm_end_exp_tray,
	mm_end_exp_tray_no_overlay,
	mm_end_exp_tray_overlay,
	mm_end_experience_empty,
	mm_end_experience_filled,
	mm_end_full_backing,
	mm_end_glow,
	mm_end_header,
	mm_end_heatray,
	mm_end_laserang,
	mm_end_objective_tray,
	mm_end_shield,
	mm_end_skip,
	mm_end_skip2,
	mm_end_speed,
	mm_end_upgrade_tray,
	/// <summary>
	/// MilesFontGreen is 417 here while FONT.MilesFontGreen is 1, so an ASSET and a FONT of the
	/// same name match only by name, not by number.
	/// </summary>
	MilesFontGreen,
	MilesFontYellow,
	mm_connect_app_bh6_2014,
	mm_connect_app_olaf_adventures,
	mm_connect_app_thisapp,
	mm_missions_bg_half,
	mm_missions_star_full,
	questcom_bg_half,
	beaktweak_icon,
	heatray_icon,
	meteor_alert,
	mm_hud_collect_placeholder_empty,
	mm_hud_collect_placeholder_fill,
	mm_hud_distance,
	mm_hud_distance_marker,
	mm_hud_health_fill,
	mm_hud_health_frame,
	mm_hud_pause_button,
	mm_pause_help,
	mm_pause_menu,
	mm_pause_options,
	mm_pause_play,
	mm_pause_quit,
	mm_questcom_1,
	mm_questcom_2,
	mm_questcom_3,
	mm_questcom_4,
	mm_questcom_5,
	shield_icon,
	speed_icon,
	trickjump_icon,
	tutorial_arrow,
	tutorial_hand_tap,
	tutorial_split_line,
	tutorial_tap_here_lg,
	tutorial_tap_here_sm,
	tutorial_target,
	tutorial_thumbsup,
	tutorial_x,
	zipline_1,
	zipline_cap,
	zipline_icon,
	calandra_planet,
	calpurnia_planet,
	iap_calandra_screenshot,
	iap_calpurnia_screenshot,
	iap_cosmicchase_screenshot,
	iap_large_button,
	iap_pack_screenshot,
	iap_price_button,
	mm_leaderboard_backing,
	/// <summary>
	/// The mm_leaderboard_ members run blodger, haruna, miles, pip, rygan at 468 to 472, which is
	/// not LEADERBOARD_PLAYER order. For example, mm_leaderboard_blodger plus PIPP (1) lands on
	/// mm_leaderboard_haruna.
	/// </summary>
	mm_leaderboard_blodger,
	mm_leaderboard_haruna,
	mm_leaderboard_miles,
	mm_leaderboard_pip,
	mm_leaderboard_rygan,
	mm_level_lock,
	mm_menu_mail_button,
	mm_menu_options_button,
	mm_menu_parents_button,
	mm_missions_1,
	mm_missions_2,
	mm_missions_3,
	mm_missions_4,
	mm_missions_5,
	mm_missions_6,
	mm_missions_7,
	mm_missions_8,
	mm_missions_button_calandra_1,
	mm_missions_button_calandra_2,
	mm_missions_button_calandra_3,
	mm_missions_button_calandra_4,
	mm_missions_button_calandra_5,
	mm_missions_button_calandra_6,
	mm_missions_button_calandra_7,
	mm_missions_button_calandra_8,
	mm_missions_button_calandra_9,
	mm_missions_button_calpurnia_1,
	mm_missions_button_calpurnia_2,
	mm_missions_button_calpurnia_3,
	mm_missions_button_calpurnia_4,
	mm_missions_button_calpurnia_5,
	mm_missions_button_calpurnia_6,
	mm_missions_button_calpurnia_7,
	mm_missions_button_chase,
	mm_missions_button_locked,
	mm_missions_button_thurio_1,
	mm_missions_button_thurio_2,
	mm_missions_button_thurio_3,
	mm_missions_button_thurio_4,
	mm_missions_button_thurio_5,
	mm_missions_button_thurio_6,
	mm_missions_button_thurio_7,
	mm_missions_button_thurio_8,
	mm_missions_button_thurio_9,
	mm_missions_console,
	mm_missions_decal,
	mm_missions_infinite,
	mm_missions_lock,
	mm_missions_marker,
	mm_missions_marker_off,
	mm_missions_scroller,
	mm_missions_settings,
	mm_missions_star,
	mm_missions_star_line,
	mm_missions_thurio,
	mm_splash_play_icon,
	space_chase_planet,
	watson_crick_screen,
	watsoncrick_dialog_box,
	mm_splash_play_no_txt,
	ui_splash
}

/// <summary>
/// FLAT is 0 and TRANSITION_FLAT is 4; an unset BIOME field reads as FLAT.
/// </summary>
public enum BIOME {
	FLAT,
	HILLS,
	CLIFFS,
	BALANCED,
	TRANSITION_FLAT
}

/// <summary>
/// UP is 0, OVER is 1, DOWN is 2 and CLICK is 3. INPUT_PHASE puts DOWN at 0 and UP at 1, so casting
/// between the two swaps up and down.
/// </summary>
public enum BUTTON_STATE {
	UP,
	OVER,
	DOWN,
	CLICK
}

/// <summary>
/// Each key's name starts with the kind of value it stands for (BOOL_, FLOAT_, INT_, STRING_).
/// Numbering runs straight through all blocks from 0 to 51, so a key's number says nothing about
/// its kind.
/// </summary>
public enum CLOUD {
	BOOL_IAP_AVAILABLE,
	BOOL_GAME_WIN,
	BOOL_GAME_LOSE,
	BOOL_PLAYER_BUSY,
	BOOL_LOCK_GAME_INPUT,
	BOOL_SOUND_OFF,
	BOOL_MUSIC_OFF,
	BOOL_RECALC_POTIONS,
	BOOL_LEVEL_GEN_COMPLETE,
	BOOL_WON_LAST_GAME,
	BOOL_TRANSITION_OPEN,
	BOOL_GLYPH_VO_PLAYED,
	BOOL_IAP_CHASE_UNLOCKED,
	BOOL_IAP_CALANDRA_UNLOCKED,
	BOOL_IAP_CALPURNIA_UNLOCKED,
	BOOL_DISABLE_EMAIL_CAPTURE,
	BOOL_OPEN_IAP_RESTORE,
	
	/// <summary>
	/// Blank lines do not restart the count. The 17 BOOL_ keys take 0 to 16, so FLOAT_UNIQUE_INC is
	/// 17 and FLOAT_SCREEN_TIMER is 26.
	/// </summary>
	FLOAT_UNIQUE_INC,
	FLOAT_SCORE,
	FLOAT_LOAD_PROGRESS,
	FLOAT_SCORE_TRICKRAMP,
	FLOAT_SCORE_BEAKTWEAK,
	FLOAT_SCORE_BOOSTRING,
	FLOAT_SCORE_ZIPLINE,
	FLOAT_SCORE_LOOP,
	FLOAT_SCORE_OBSTACLE,
	FLOAT_SCREEN_TIMER,
	
	/// <summary>
	/// INT_UNIQUE_INC is 27, one past FLOAT_SCREEN_TIMER, and is a separate key from
	/// FLOAT_UNIQUE_INC.
	/// </summary>
	INT_UNIQUE_INC,
	INT_GAME_LEVEL,
	INT_GAME_LEVEL_MAX,
	INT_WORLD_TYPE,
	INT_NEXT_SCREEN,
	INT_PLANET,
	INT_AGE_GATE_FLOW,
	INT_BASE_SIM_SCORE,
	
	INT_MISSION_TYPE,
	INT_MISSION_COLLECTABLES,
	INT_MISSION_COLLECTABLES_MAX,
	/// <summary>
	/// This block mixes kinds: the two FLOAT_ keys here (38 and 39) sit between INT_ keys 35 to 37
	/// and 40 to 41, so sorting keys into kinds by number range would misplace them.
	/// </summary>
	FLOAT_MISSION_DISTANCE_MAX,
	FLOAT_MISSION_DISTANCE,
	INT_GLYPHS_COLLECTED,
	INT_GLYPHS_MAX,
	
	/// <summary>
	/// STRING_ keys take 42 to 44 here and resume with STRING_LEAVE_APP_URL at 51, after the INT_
	/// keys 45 to 50.
	/// </summary>
	STRING_MISSION_COLLECTABLES,
	STRING_MISSION_BRIEFING_VO,
	STRING_MISSION_BRIEFING_RESPONSE_VO,
	
	INT_TUTORIAL_TYPE,
	INT_PLAYER_LEVEL,
	INT_PLAYER_XP,
	INT_PLAYER_HP,
	INT_PLAYER_EXTRA_SHOT,
	INT_PLAYER_SPREAD_SHOT,
	
	/// <summary>
	/// The trailing comma is allowed by C# and adds no member. This is the highest key, at 51.
	/// </summary>
	STRING_LEAVE_APP_URL,
}

/// <summary>
/// The constraint limits T to reference types that implement ICacheableElement. The delegate
/// declares no in or out variance, so a CacheReturn built for a concrete element type does not
/// convert to the CacheReturn&lt;ICacheableElement&gt; that setReturnFunction takes. That argument
/// must be created with ICacheableElement as T.
/// </summary>
public delegate void CacheReturn < T >( T pReturn ) where T : class, ICacheableElement;

/// <summary>
/// Numbering runs through all blocks: the first six events are 0 to 5, the twenty player, zipline,
/// trick and power-up events take 30 to 49, and the pointer block at the end starts at 69.
/// </summary>
public enum EVENT {
	EVENT_VIEWPORT_RESIZE,
	EVENT_SAVE,
	EVENT_FLOW,
	EVENT_UPDATE_DISPLAY,
	EVENT_ALL_LOAD_COMPLETE,
	EVENT_ALL_TWEENS_COMPLETE,
	
	EVENT_CURRENT_TWEEN_COMPLETE,
	EVENT_CURRENT_VO_COMPLETE,
	EVENT_GAME_OVER,
	EVENT_UI_SCREEN_CHANGE,
	EVENT_WORLD_CHANGE,
	EVENT_WORLD_LOADED,
	
	EVENT_PARENTAL_SUCCESS,
	EVENT_PARENTAL_FAIL,
	EVENT_OPEN_SCREEN_ON_PAUSE,
	EVENT_LEAVING,
	EVENT_REFERRAL_CLOSED,
	
	EVENT_HIDE_PAUSE,
	EVENT_SHOW_PAUSE,
	
	EVENT_TUTORIAL_START,
	EVENT_TUTORIAL_END,
	EVENT_TUTORIAL_PHASE,
	EVENT_TUTORIAL_HAND_TAP,
	
	/// <summary>
	/// EVENT_SCREEN_SHAKE is 23 and EVENT_SHAKE_SCREEN, further down, is 61; they are different
	/// values and compare unequal.
	/// </summary>
	EVENT_SCREEN_SHAKE,
	EVENT_THROW_BOOMERANG,
	EVENT_CATCH_BOOMERANG,
	EVENT_BOOST_RING,
	
	EVENT_PLAYER_HIT,
	EVENT_METEOR_SPAWN,
	EVENT_HIDE_MISSION_INFO,
	
	EVENT_PLAYER_SWITCH_TO_BLASTBOARD,
	EVENT_PLAYER_SWITCH_TO_MERC,
	EVENT_PLAYER_SWITCH_TO_MERC_COMPLETE,
	EVENT_PLAYER_ON_GEYSER,
	EVENT_ZIPLINE_START,
	EVENT_ZIPLINE_END,
	EVENT_BEAK_TWEAK_START,
	EVENT_BEAK_TWEAK_END,
	EVENT_LOOP_START,
	EVENT_LOOP_END,
	EVENT_TRICK_RAMP_START,
	EVENT_TRICK_RAMP_END,
	EVENT_POWERUP_BOOST,
	EVENT_POWERUP_BOOST_END,
	EVENT_POWERUP_SHIELD,
	EVENT_POWERUP_SHIELD_END,
	EVENT_POWERUP_HEATRAY,
	EVENT_POWERUP_HEATRAY_END,
	EVENT_POWERUP_GLOW,
	EVENT_POWERUP_GLOW_END,
	
	EVENT_SPAWN_SIMPLE_PARTICLE,
	EVENT_SPAWN_BULLET,
	
	EVENT_GAIN_XP,
	EVENT_SHOW_MESSAGE,
	EVENT_TAKE_DAMAGE,
	EVENT_SET_ZOOM,
	EVENT_SLOW_PLAYER,
	EVENT_SPEED_PLAYER,
	EVENT_GAIN_HEALTH,
	
	EVENT_NEXT_LEVEL,
	EVENT_SPAWN_DROP,
	EVENT_SHAKE_SCREEN,
	EVENT_CHANGE_RELIC_SLOT,
	EVENT_USE_ABILITY,
	
	EVENT_SPAWN_PARTICLE,
	EVENT_SCORE_BIG,
	EVENT_SCORE_SMALL,
	EVENT_HEADPHONE_CONNECTION_CHANGE,
	EVENT_DISABLE_EMAIL_CAPTURE,
	
	/// <summary>
	/// OVER is 69 and CANCEL_DRAG is 76. EVENT.UP (71) shares its name with BUTTON_STATE.UP (0) and
	/// INPUT_PHASE.UP (1), but not its number.
	/// </summary>
	OVER,
	OUT,
	UP,
	DOWN,
	CLICK,
	DRAG,
	DROP,
	CANCEL_DRAG
}

public enum END_LEVEL_STATE {
	FALLING,
	FLYING_STRAIGHT,
	CELEBRATE,
	JUMPING,
	SWITCH_TO_MERC
}

public enum END_TYPE {
	NORMAL,
	SAVE_LORETTA_THURIO
}

/// <summary>
/// There is no NONE member. FLOW_OPEN_GAMEPLAY_MENU is 0, so an unset FLOW field reads as that flow
/// rather than as no flow.
/// </summary>
public enum FLOW {
	FLOW_OPEN_GAMEPLAY_MENU,
	FLOW_CLOSE_GAMEPLAY_MENU,
	FLOW_CLOSE_SPLASH,
	
	FLOW_QUIT_GAME,
	
	FLOW_WORLD_SEL_TO_SPLASH,
	FLOW_WORLD_SEL_TO_GAME,
	
	FLOW_CLOSE_END_GAME_TO_MENU,
	FLOW_CLOSE_END_GAME_TO_GAME,
	
	FLOW_OPEN_END_GAME,
	
	FLOW_OPEN_QUIT_CONFIRM,
	FLOW_CLOSE_QUIT_CONFIRM,
	
	FLOW_OPEN_OPTIONS,
	FLOW_CLOSE_OPTIONS,
	
	FLOW_OPEN_HELP,
	FLOW_CLOSE_HELP,
	
	FLOW_OPEN_ABOUT,
	FLOW_CLOSE_ABOUT,
	
	FLOW_OPEN_IAP_CC_UNLOCK,
	FLOW_CLOSE_IAP_CC_UNLOCK,
	
	FLOW_OPEN_IAP_CALANDRA_UNLOCK,
	FLOW_CLOSE_IAP_CALANDRA_UNLOCK,
	
	FLOW_OPEN_IAP_CALPURNIA_UNLOCK,
	FLOW_CLOSE_IAP_CALPURNIA_UNLOCK,
	
	FLOW_OPEN_IAP_UNLOCKED,
	FLOW_CLOSE_IAP_UNLOCKED,
	
	FLOW_OPEN_AGE_GATE,
	FLOW_CLOSE_AGE_GATE,
	
	FLOW_OPEN_LEAVE_CONFIRM,
	FLOW_CLOSE_LEAVE_CONFIRM,
	
	FLOW_OPEN_QUIT_APP_CONFIRM,
	FLOW_CLOSE_QUIT_APP_CONFIRM,
	
	FLOW_OPEN_IAP_INFO,
	FLOW_CLOSE_IAP_INFO,
	
	FLOW_OPEN_IAP_UNAVAILABLE,
	FLOW_CLOSE_IAP_UNAVAILABLE,
	
	FLOW_OPEN_MILES_MESSAGE,
	FLOW_CLOSE_MILES_MESSAGE,

}

/// <summary>
/// NONE is 0, so an unset FONT field holds NONE.
/// </summary>
public enum FONT {
	NONE,
	
	MilesFontGreen,
	MilesFontYellow
}

/// <summary>
/// This enum is internal, so only code in the same assembly can use it. Values run from
/// WAIT_TRANSITION at 0 to COMPLETE at 7 in the listed order.
/// </summary>
internal enum INIT_STATE {
	WAIT_TRANSITION,
	ALLOCATE,
	GENERATE_WORLD,
	EXTRA_INIT,
	ENTITY_INIT,
	FILL_CACHES,
	FINAL,
	COMPLETE
}

public enum INPUT_PHASE {
	DOWN,
	UP,
	MOVE
}

/// <summary>
/// INPUT_MOUSE to INPUT_CTRL are 0 to 14, letters are 15 to 40, digits 41 to 50, axes 51 to 57,
/// VIRT_UP 58 and INPUT_NONE 59. The default is therefore INPUT_MOUSE, not INPUT_NONE.
/// </summary>
public enum INPUT_TYPE {
	INPUT_MOUSE,
	INPUT_RIGHT,
	INPUT_DOWN,
	INPUT_LEFT,
	INPUT_UP,
	INPUT_SPACE,
	INPUT_LBRACK,
	INPUT_RBRACK,
	INPUT_SHIFT,
	INPUT_COMMA,
	INPUT_PERIOD,
	INPUT_TILDE,
	INPUT_SEMICOLON,
	INPUT_ESCAPE,
	INPUT_CTRL,
	
	INPUT_A,
	INPUT_B,
	INPUT_C,
	INPUT_D,
	INPUT_E,
	INPUT_F,
	INPUT_G,
	INPUT_H,
	INPUT_I,
	INPUT_J,
	INPUT_K,
	INPUT_L,
	INPUT_M,
	INPUT_N,
	INPUT_O,
	INPUT_P,
	INPUT_Q,
	INPUT_R,
	INPUT_S,
	INPUT_T,
	INPUT_U,
	INPUT_V,
	INPUT_W,
	INPUT_X,
	INPUT_Y,
	INPUT_Z,
	
	/// <summary>
	/// Digits run 1 to 9 and then 0, so INPUT_1 + (d - 1) gives digit d only for 1 to 9. For d = 0
	/// that sum is 40, which is INPUT_Z, while INPUT_0 is 50.
	/// </summary>
	INPUT_1,
	INPUT_2,
	INPUT_3,
	INPUT_4,
	INPUT_5,
	INPUT_6,
	INPUT_7,
	INPUT_8,
	INPUT_9,
	INPUT_0,
	
	AXIS_H,
	AXIS_V,
	AXIS_LT_MAC,
	AXIS_RT_MAC,
	AXIS_LTRT_PC,
	
	AXIS_PC_DPADLR,
	AXIS_PC_DPADUD,
	
	VIRT_UP,
	INPUT_NONE
}

/// <summary>
/// BLODGER is 0 and MILES is 4.
/// </summary>
public enum LEADERBOARD_PLAYER {
	BLODGER,
	PIPP,
	HARUNA,
	RYGAN,
	MILES
}

/// <summary>
/// Level index within a planet, as stored in CLOUD.INT_GAME_LEVEL.
/// </summary>
public enum LEVEL_TYPE {
	/// <summary>
	/// EASY is 0 and BONUS_ENDLESS is 8. ENDLESS (6) lies between BOSS (5) and BONUS (7), so a test
	/// for values above BOSS also takes in ENDLESS, BONUS and BONUS_ENDLESS.
	/// </summary>
	EASY,
	EASY_MID,
	MEDIUM,
	HARD,
	REALLY_HARD,
	BOSS,
	ENDLESS,
	BONUS,
	BONUS_ENDLESS
}

/// <summary>
/// NONE is last, at 3, so an unset MISSION_TYPE reads as ENDLESS, not NONE. ENDLESS is 0 here but 6
/// in LEVEL_TYPE.
/// </summary>
public enum MISSION_TYPE {
	ENDLESS,
	COLLECT_ITEMS,
	DISTANCE,
	NONE
}

/// <summary>
/// This enum has the same layout as PICKUP_SPAWN_MODE, with NORMAL at 0 and NONE at 1, so a cast
/// between the two keeps the name.
/// </summary>
public enum OBSTACLE_SPAWN_MODE {
	NORMAL,
	NONE
}

/// <summary>
/// EXTENDING_OBS is 5 here but 3 in SIM_SPAWN_MODE. JUNK is 3 here but 2 in both SIM_SPAWN_MODE and
/// SIM_BG_MODE.
/// </summary>
public enum OBSTACLE_TYPE {
	METEOR,
	GROUND,
	AIR,
	JUNK,
	CEILING,
	EXTENDING_OBS
}

public enum PICKUP_SPAWN_MODE {
	NORMAL,
	NONE
}

public enum PICKUP_SPAWN_TYPE {
	BLOCK,
	SIN,
	ASCEND
}

/// <summary>
/// NORMAL is 0 and GLYPH is 6. The four POWERUP_ members are contiguous at 1 to 4, so a range test
/// over 1 to 4 takes in exactly those four.
/// </summary>
public enum PICKUP_TYPE {
	NORMAL,
	POWERUP_BOOST,
	POWERUP_HEATRAY,
	POWERUP_SHIELD,
	POWERUP_GLOW,
	MISSION,
	GLYPH
}

/// <summary>
/// THURIO is 0, so an unset PLANET field reads as THURIO. SPACE_SIM is 3.
/// </summary>
public enum PLANET {
	THURIO,
	CALPURNIA,
	CALANDRA,
	SPACE_SIM
}

/// <summary>
/// The PLANET values under other names, compared with CLOUD.INT_PLANET.
/// </summary>
public enum PLANET_TYPE {
	/// <summary>
	/// These members take 1, 2 and 3 from PLANET, and no member has 0. PLANET.THURIO cast to
	/// PLANET_TYPE therefore has no name, prints as 0, and equals default(PLANET_TYPE).
	/// </summary>
	SPACE_OBJECT = (int)PLANET.CALPURNIA,
	ROCK_PLANET = (int)PLANET.CALANDRA,
	SPACE_STATION = (int)PLANET.SPACE_SIM
}

/// <summary>
/// MILES_ON_MERC_ modes are 0 to 4 and blastboard modes 5 to 9. POWERUP_TRANSITION to
/// RESPAWN_BLASTBOARD are 10 to 13, END_LEVEL is 14, END_LEVEL_LORETTA is 15 and DIE is 16. A range
/// test over 5 to 9 also catches MILES_MERC_TO_BLASTBOARD (7) and MILES_BLASTBOARD_TO_MERC (8).
/// </summary>
public enum PLAYER_MODE {
	MILES_ON_MERC_NORMAL,
	MILES_ON_MERC_BEAK_TWEAK,
	MILES_ON_MERC_BOOST,
	MILES_ON_MERC_FLYING,
	MILES_ON_MERC_FLYING_TO_NORMAL,
	MILES_BLASTBOARD,
	MILES_BLASTBOARD_LOOP,
	MILES_MERC_TO_BLASTBOARD,
	MILES_BLASTBOARD_TO_MERC,
	MILES_BLASTBOARD_ZIPLINE,
	
	POWERUP_TRANSITION,
	TRICK_RAMP,
	RESPAWN_MERC,
	RESPAWN_BLASTBOARD,
	
	END_LEVEL,
	END_LEVEL_LORETTA,
	
	DIE
}

/// <summary>
/// NONE is 0, so a fresh field means no swipe. LEFT to DOWN are 1 to 4.
/// </summary>
public enum POINTER_SWIPE {
	NONE,
	LEFT,
	RIGHT,
	UP,
	DOWN
}

/// <summary>
/// x, y and z are 0 to 2, scaleX to scaleZ 3 to 5, width 6, height 7, rotationX to rotationZ 8 to
/// 10, alpha 11, visible 12, dirty 13 and length 14. r, g and b come last, at 15 to 17.
/// </summary>
public enum PROPERTY {
	x,
	y,
	z,
	scaleX,
	scaleY,
	scaleZ,
	width,
	height,
	rotationX,
	rotationY,
	rotationZ,
	alpha,
	visible,
	dirty,
	length,
	r,
	g,
	b
}

/// <summary>
/// SCREEN_GAMEPLAY is 0 and is the default. SCREEN_MILES_MESSAGE, followed by a trailing comma, is
/// 18.
/// </summary>
public enum SCREEN {
	SCREEN_GAMEPLAY,
	SCREEN_SPLASH,
	SCREEN_GAMEPLAY_MENU,
	SCREEN_WORLD_SELECT,
	SCREEN_END_GAME,
	SCREEN_QUIT_CONFIRM,
	SCREEN_OPTIONS,
	SCREEN_HELP,
	SCREEN_ABOUT,
	SCREEN_IAP_CC_UNLOCK,
	SCREEN_IAP_CALANDRA_UNLOCK,
	SCREEN_IAP_CALPURNIA_UNLOCK,
	SCREEN_IAP_UNLOCKED,
	SCREEN_AGE_GATE,
	
	SCREEN_LEAVE_CONFIRM,
	
	SCREEN_QUIT_APP_CONFIRM,
	
	SCREEN_IAP_INFO,
	SCREEN_IAP_UNAVAILABLE,
	
	SCREEN_MILES_MESSAGE,
}

/// <summary>
/// IN is 0 and is the default; NONE is last, at 3.
/// </summary>
public enum SCREEN_STATE {
	IN,
	OPEN,
	CLOSE,
	NONE
}

/// <summary>
/// TEST_PARTICLE is 0 and is the default. The thirty members end with CALANDRA_SPLASH at 29.
/// </summary>
public enum SIMPLE_PARTICLE_TYPE {
	TEST_PARTICLE,
	GROUND_POOF,
	ICE_CHUNK_POOF,
	SPARKLE,
	SWOOSH_RING,
	SCHWING_RAY,
	PICKUP_RING,
	JET_BOOST,
	BOOST_RING,
	BOOST_JETSTREAM,
	POWERUP_SPARKLE,
	POWERUP_RING,
	GLYPH_BEAM,
	HEATRAY_BEAM,
	HEATRAY_BEAM2,
	RANG_TRAIL,
	POWERUP_GLOW,
	POWERUP_GLOW_GLOW,
	GLYPH_GLOW,
	MISSION_PICKUP_GLOW,
	SIM_DEBRIS,
	SIM_OBSTACLE_BLUE,
	SIM_OBSTACLE_ORANGE,
	THURIO_ICE,
	THURIO_METEOR,
	CALANDRA_ROCK,
	METEOR_SMOKE,
	METEOR_FIRE,
	THURIO_STALACTITE,
	CALANDRA_SPLASH
}

public enum SIM_BG_MODE {
	NONE,
	DUST,
	JUNK
}

/// <summary>
/// NORMAL is 0 and NORMAL_METEOR_EXTENDING is 6. METEOR is 1 here, while JUNK is 2 both here and in
/// SIM_BG_MODE.
/// </summary>
public enum SIM_SPAWN_MODE {
	NORMAL,
	METEOR,
	JUNK,
	EXTENDING_OBS,
	EXTENDING_METEOR,
	NORMAL_METEOR,
	NORMAL_METEOR_EXTENDING
}

/// <summary>
/// There are ten cases, from INTERRUPT at 0 to ELIM_MESSAGE at 9.
/// </summary>
public enum SOUND_ACTIVE_CASES {
	INTERRUPT,
	FOCUS,
	HEADPHONES,
	TUTORIAL_SCREEN,
	ABOUT_SCREEN,
	PAUSE_SCREEN,
	OPTION_SCREEN,
	GUIDED_ACCESS,
	INTERSTITIAL,
	ELIM_MESSAGE
}

/// <summary>
/// ENGLISH is the only member and equals 0, so it is also the default.
/// </summary>
public enum SUPPORTED_LANGUAGE {
	ENGLISH
}

/// <summary>
/// SET_PIECE is 3 here and 14 in TILE_TYPE; the two match only by name.
/// </summary>
public enum TILE_COLLISION {
	GROUND,
	PLATFORM,
	PIT,
	SET_PIECE
}

public enum TILE_MODE {
	MERC,
	BLASTBOARD
}

/// <summary>
/// NONE is 0 here, unlike OBSTACLE_SPAWN_MODE and PICKUP_SPAWN_MODE, where NONE is 1.
/// </summary>
public enum TILE_SPAWN_MODE {
	NONE,
	PICKUPS,
	OBSTACLES
}

public enum TILE_TYPE {
	FLAT,
	SLOPE_UP,
	SLOPE_DOWN,
	CLIFF_END_LEFT,
	CLIFF_END_RIGHT,
	CLIFF_END_RAMP_LEFT,
	CLIFF_END_RAMP_RIGHT,
	PLATEAU_LARGE,
	PLATEAU_SMALL,
	GAP_PLATFORM_SLOPE_UP,
	GAP_PLATFORM,
	GEYSER,
	RIVER,
	TRICK_RAMP,
	SET_PIECE
}

public enum TUTORIAL_TYPE {
	NONE,
	
	MERC,
	BOOST,
	BLASTBOARD,
	LASER_RANG,
	HEATRAY,
	SHIELD,
	GLOW
}

/// <summary>
/// Members go clockwise from TOP at 0 to TOP_LEFT at 7, so (d + 4) % 8 gives the opposite
/// direction. For example, TOP 0 maps to BOTTOM 4, RIGHT 2 to LEFT 6, and TOP_LEFT 7 to
/// BOTTOM_RIGHT 3.
/// </summary>
public enum TWEEN_DIR {
	TOP,
	TOP_RIGHT,
	RIGHT,
	BOTTOM_RIGHT,
	BOTTOM,
	BOTTOM_LEFT,
	LEFT,
	TOP_LEFT
}

/// <summary>
/// This enum and TUTORIAL_TYPE both start with NONE at 0, but then differ. BOOST is 1 here but 2
/// there, and GLOW is 6 here but 7 there. Only NONE shares a number, so convert between them by
/// name.
/// </summary>
public enum UNLOCK_ITEM {
	NONE,
	
	BOOST,
	HEAT_RAY,
	SHIELD,
	BLAST_BOARD,
	LASER_RANG,
	GLOW
}

/// <summary>
/// This enum is internal like INIT_STATE; SEL_WORLD is 0 and CLOSE is 5.
/// </summary>
internal enum WORLD_SEL_STATE {
	SEL_WORLD,
	PRE_DIALOGUE,
	DIALOGUE,
	VO_WAIT,
	LOADING,
	CLOSE
}

/// <summary>
/// This enum is internal; _STATE_INITIALIZING is 0, so an unset field reads as initializing.
/// </summary>
internal enum WORLD_STATE {
	_STATE_INITIALIZING,
	_STATE_GAMEPLAY
}
