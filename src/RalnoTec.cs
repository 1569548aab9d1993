/*
 * Holds one shared set of engine services (input, events, assets, sound, random, localization and
 * a free-form store) behind a lazily created singleton, and passes typed get/set calls through to
 * a WMData keyed by CLOUD. Every change made through that store reaches _onMutate, which
 * broadcasts a display-update event on the same dispatcher, so views listening there refresh after
 * any setter. The game loop is expected to call update once per frame to advance input, sound and
 * assets.
 */
using System.Collections.Generic;

using UnityEngine;

public class RalnoTec
{
    private static RalnoTec  _instance;

    private WMData<CLOUD>       _cloud;
    private WMInput             _input;
    private WMEventDispatcher   _dispatcher;
    private WMAssetManager      _assets;
    private WMSound             _sound;
    private WMLocalization      _localization;

    /// <summary>
    /// Plain shared dictionary exposed as-is by customData; any caller can add, replace or remove
    /// entries, and nothing here clears it.
    /// </summary>
    private Dictionary<string, object> _customStore;

    private WMRandom            _random;

    public RalnoTec()
    {
        _cloud                  = new WMData<CLOUD>();
        // Hooked up before any setter can run, so every later mutation of the store fires the
        // display-update event.
        _cloud.onMutateDelegate = _onMutate;

        _input                  = new WMInput();
        _dispatcher             = new WMEventDispatcher();
        _assets                 = new WMAssetManager();
        _sound                  = new WMSound();
        _random                 = new WMRandom();

        _customStore            = new Dictionary<string, object>();

        _localization           = new WMLocalization();

        // setMuteMusic(true) only stops music, which is null here, so nothing can be playing; both
        // flags just make later play calls return early or stop at once.
        if (ConstantsApp.OPTION_SILENCE_AUDIO)
        {
            _sound.setMuteSfx(true);
            _sound.setMuteMusic(true);
        }
    }
	
    /// <summary>
    /// Built on first access, so the services exist only once something reads instance.
    /// </summary>
    public static RalnoTec instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new RalnoTec();
            }

            return _instance;
        }
    }
    public WMInput input
    {
        get { return _input; }
    }
    public WMEventDispatcher dispatcher
    {
        get { return _dispatcher; }
    }
    public WMAssetManager assets
    {
        get { return _assets; }
    }
    public WMSound sound
    {
        get { return _sound; }
    }
    public Dictionary<string, object> customData
    {
        get { return _customStore; }
    }
    public WMRandom random
    {
        get { return _random; }
    }
    public WMLocalization localization
    {
        get { return _localization; }
    }

    /// <summary>
    /// Subsystems advance in this order each frame, so input state is updated before sound and
    /// asset work run in the same tick.
    /// </summary>
    public void update(float dt)
    {
        _input.update(dt);
        _sound.update(dt);
        _assets.update(dt);
    }

    /*************************************
     * STORAGE
     *************************************/
    public float getFloat(CLOUD pId)
    {
        return _cloud.getFloat(pId);
    }
    public float setFloat(CLOUD pId, float pFloat)
    {
        return _cloud.setFloat(pId, pFloat);
    }
    public float modifyFloat(CLOUD pId, float pFloat)
    {
        return _cloud.modifyFloat(pId, pFloat);
    }

    public int getInt(CLOUD pId)
    {
        return _cloud.getInt(pId);
    }
    public int setInt(CLOUD pId, int pInt)
    {
        return _cloud.setInt(pId, pInt);
    }
    public int modifyInt(CLOUD pId, int pInt)
    {
        return _cloud.modifyInt(pId, pInt);
    }
    public bool getBool(CLOUD pId)
    {
        return _cloud.getBool(pId);
    }
    public bool setBool(CLOUD pId, bool pBool)
    {
        return _cloud.setBool(pId, pBool);
    }
    public bool toggleBool(CLOUD pId)
    {
        return _cloud.toggleBool(pId);
    }
    public string getString(CLOUD pId)
    {
        return _cloud.getString(pId);
    }
    public string setString(CLOUD pId, string pString)
    {
        return _cloud.setString(pId, pString);
    }
    public object getObject(CLOUD pId)
    {
        return _cloud.getObject(pId);
    }
    /// <summary>
    /// Plain C# cast: throws InvalidCastException if the stored object is another type, and
    /// NullReferenceException if it is null and T is a value type.
    /// </summary>
    public T getObject<T>(CLOUD pId)
    {
        return (T)_cloud.getObject(pId);
    }
    public object setObject(CLOUD pId, object pObject)
    {
        return _cloud.setObject(pId, pObject);
    }
    public T setObject<T>(CLOUD pId, T pObject)
    {
        return (T)_cloud.setObject(pId, pObject);
    }

    /// <summary>
    /// The payload pairs the key "value" with the CLOUD id that changed, so listeners can refresh
    /// only the fields bound to that id.
    /// </summary>
    private void _onMutate(CLOUD pId)
    {
        _dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.EVENT_UPDATE_DISPLAY, "value", pId));
    }
}
