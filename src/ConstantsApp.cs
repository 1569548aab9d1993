/*
 * Global static settings and helpers shared across the game: option flags, stage dimensions, the
 * detected aspect ratio and a reference-counted pause. The dispatch helpers pack their arguments
 * into key/value events and send them through RalnoTec's shared dispatcher, so listeners must read
 * the same keys. Pause state lives in one counter that drives Unity's Time.timeScale.
 */
using UnityEngine;

public class ConstantsApp
{
	public static bool OPTION_DELETE_SAVE = false;
	public static bool OPTION_CLEAN_RUN = false;
	public static bool OPTION_SILENCE_AUDIO = false;
	public static bool OPTION_LOG_SAVE = false;
	public static bool OPTION_SKIP_FLYING_START = false;
	public static bool OPTION_INFINITY_HEALTH = false;
	public static bool OPTION_DEBUG_BUTTONS = false;
	public static bool OPTION_DEBUG_BUTTONS_CLEAR_CLOUD_IAP = false;
	public static bool OPTION_DEBUG_BUTTONS_CLEAR_DB_IAP = false;
	
	public static string VERSION_STRING = "1.7";
	
	public static float RATIO = 0;

	public static float STAGE_WIDTH = 960;
	public static float STAGE_HEIGHT = 560;
	/// <summary>
	/// Derived from the stage size: with the defaults, 960 * 0.5 = 480 and 560 * 0.5 = 280.
	/// </summary>
	public static float STAGE_CENTER_X { get { return STAGE_WIDTH * 0.5f; } }
	public static float STAGE_CENTER_Y { get { return STAGE_HEIGHT * 0.5f; } }
	public static float SCALE_MAX = 1;
	public static float SCALE_MIN = 1;

	public static ASPECT_RATIO ASPECT = ASPECT_RATIO.DEFAULT;

	/// <summary>
	/// Tests whether pW/pH lies within 0.01 of the given ratio and, if it does, records that ratio
	/// in ASPECT. For example, 1920/1080 ≈ 1.7778 matches 16:9, while 1280/800 = 1.6 matches none
	/// of the three. DEFAULT returns true at once without touching ASPECT.
	/// </summary>
	private static bool _checkAspectRatio(float pW, float pH, ASPECT_RATIO pRatio)
	{
		float _f = 0;

		switch(pRatio)
		{
		case ASPECT_RATIO.ASPECT_16X9:
			_f = (16f / 9f);
			break;
		case ASPECT_RATIO.ASPECT_3X2:
			_f = (3f / 2f);
			break;
		case ASPECT_RATIO.ASPECT_4X3:
			_f = (4f / 3f);
			break;
		case ASPECT_RATIO.DEFAULT:
			return true;
		}
		
		float _n = pW / pH;
		
		if(_n > _f - 0.01 && _n < _f + 0.01)
		{
			ASPECT = pRatio;
			Debug.Log("Aspect: " + ASPECT);
			return true;
		}
		
		return false;
	}

	public static void dispatchFlowEvent(FLOW pEvent)
	{
		RalnoTec.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.EVENT_FLOW, new object[]{ "id", pEvent }));
	}

	/// <summary>
	/// Counts outstanding pause calls, so nested pauses need an equal number of unpause calls:
	/// pause, pause, unpause leaves 1, and time stays frozen.
	/// </summary>
	private static int _pauseTracker = 0;
	public static bool isPaused { get { return _pauseTracker > 0; } }
	
	private static void _updatePause()
	{
		if(_pauseTracker > 0)
		{
			Time.timeScale = 0;
		}
		else
		{
			Time.timeScale = 1;
		}
	}

	public static void pause()
	{
		_pauseTracker++;
		_updatePause();
	}

	public static void unpause()
	{
		_pauseTracker--;
		_updatePause();
	}

	public static void unpauseImmediate()
	{
		// Drops every nested pause at once, whatever the count.
		_pauseTracker = 0;
		_updatePause();
	}

	// pParent is for assigning a particle to a certain parent
	// be careful, Z is taken into account for rendering order, just like normal element parenting
	public static void spawnSimpleParticle(float pX, float pY, float pZ, SIMPLE_PARTICLE_TYPE pType, int pNum = 1, float rotation = 0, float r = 1, float g = 1, float b = 1, float scaleX = 1, float scaleY = 1, Element pParent = null)
	{
		// Type is sent as its int value, and listeners read each argument by the key string that
		// precedes it.
		RalnoTec.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.EVENT_SPAWN_SIMPLE_PARTICLE, new object[]{ "x", pX,
																															"y", pY,
																															"z", pZ,
																															"type", (int)pType,
																															"num", pNum,
																															"rotation", rotation,
																															"scaleX", scaleX,
																															"scaleY", scaleY,
																															"r", r,
																															"g", g,
																															"b", b,
																															"parent", pParent
																															}));

	}
}
