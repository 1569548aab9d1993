/*
 * Plays music, voice-over and sound effects by adding one AudioSource component per sound to a
 * GameObject set through setGameObject, which must be set before any play call. Clips come from
 * sound containers loaded by name, and a single tweened volume value scales music and effects
 * every update. Voice-over keeps a short queue: starting the first line ducks that volume to 0.25,
 * update starts the waiting line when the current one ends, and the volume returns to 1 once the
 * queue is empty. Mute flags and named deactivation cases gate playback.
 */
using UnityEngine;
using System.Collections.Generic;

public class WMSound
{
    /// <summary>
    /// Past this many tracked effects, the oldest is stopped so update can dispose and remove it.
    /// </summary>
    private const int _MAX_SAMPLES = 32;
    private const int _SOUND_ACTIVE_CASES_SIZE = 10;

    private GameObject                  _object;
    private Dictionary<string, AudioClip>     _clips;

    private WMAudioSource               _music;
    private List<WMAudioSource>         _sounds;
    private List<WMAudioSource>         _vo;

    private bool                        _mutedSfx;
    private bool                        _mutedMusic;

    private WMData<PROPERTY>            _volumeSource;
    private WMTweener                   _tween;

    private string                      _musicId;
    private float                       _musicVol;

    /// <summary>
    /// One flag per SOUND_ACTIVE_CASES value, all starting true; enum values must stay below
    /// _SOUND_ACTIVE_CASES_SIZE or indexing throws.
    /// </summary>
    private bool[]                      _soundActiveCases;
    private bool                        _isActive = true;

    public WMSound()
    {
        _soundActiveCases = new bool[_SOUND_ACTIVE_CASES_SIZE];

        for (int i = 0; i < _soundActiveCases.Length; ++i)
        {
            _soundActiveCases[i] = true;
        }

        _tween              = new WMTweener();
        _sounds             = new List<WMAudioSource>();
        _vo                 = new List<WMAudioSource>();
        _mutedSfx           = false;
        _mutedMusic         = false;

        _volumeSource       = new WMData<PROPERTY>();
        _volumeSource.setFloat(PROPERTY.x, 1);

        _clips              = new Dictionary<string, AudioClip>();
    }

    public bool isActive
    {
        get { return _isActive; }
    }
    public void setGameObject(GameObject pObject)
    {
        _object = pObject;
    }
    /// <summary>
    /// Clears one case and marks the system inactive; with no GameObject set it does nothing.
    /// </summary>
    public void deactivate(SOUND_ACTIVE_CASES pSoundActiveCases)
    {
        if (_object == null)
        {
            return;
        }

        _soundActiveCases[(int)pSoundActiveCases] = false;
        _isActive = false;
    }
    /// <summary>
    /// Sets the given cases back to true, but reports active only once every case is true, so a
    /// case deactivated elsewhere keeps the result false.
    /// </summary>
    public bool activate(SOUND_ACTIVE_CASES[] pSoundActiveCases)
    {
        if (_object == null)
        {
            return false;
        }

        for (int i = 0; i < pSoundActiveCases.Length; ++i)
        {
            _soundActiveCases[(int)pSoundActiveCases[i]] = true;
        }

        for (int i = 0; i < _soundActiveCases.Length; ++i)
        {
            if (!_soundActiveCases[i])
            {
                return false;
            }
        }

        _isActive = true;
        return true;
    }
    public void playMusic(string pId, float pVol = 1)
    {
        AudioClip tClip = _getClip(pId);

        if (tClip == null)
        {
            Debug.Log("[WMSound](playMusic) No clip of name \"" + pId + "\" exists.");
            return;
        }

        _musicId        = pId;
        _musicVol       = pVol;

        // Only one music source exists; the old one is disposed, which destroys its AudioSource,
        // before a new one is added.
        if (_music != null)
        {
            _music.dispose();
            _music = null;
        }

        _music = _getSource(pId, tClip, pVol, true);
        _music.play();

        // NATIVE SOUND CHECK
        if (NativeBridge.CheckDeviceMusicPlaying())
        {
            // Music playing elsewhere on the device wins: music is muted, which also leaves later
            // playMusic calls stopped until setMuteMusic(false).
            setMuteMusic(true);
            _music.stop();
        }

        // IF MUTED STOP
        if (_mutedMusic)
        {
            _music.stop();
        }
    }
    public void playVO(string pId, float pVol = 1, bool pStopOtherVO = false)
    {
        if (_mutedSfx || pId == string.Empty)
        {
            return;
        }

        AudioClip tClip = _getClip(pId);

        if (tClip == null)
        {
            Debug.Log("[WMSound](playVO) No clip named \"" + pId + "\"");
            return;
        }

        if (pStopOtherVO)
        {
            while (_vo.Count > 0)
            {
                _vo[_vo.Count - 1].stop();
                _vo[_vo.Count - 1].dispose();
                _vo.RemoveAt(_vo.Count - 1);
            }
        }

        // An empty queue means this line will start now, so the shared volume ducks to 0.25 over
        // 0.15 s.
        if (_vo.Count < 1)
        {
            _tween.tween(_volumeSource, 0.15f, WMTweener.dict(PROPERTY.x, 0.25f), true, "ease", 0f, "def");
        }
        else
        {
            // Keeps only the playing line at index 0 and drops any waiting one, so the newest
            // request replaces the queued one: [A,B] plus C gives [A,C].
            while (_vo.Count > 1)
            {
                _vo[1].stop();
                _vo[1].dispose();
                _vo.RemoveAt(1);
            }
        }

        // Only a line added to an empty queue plays at once; a second one waits until update sees
        // the first complete.
        _vo.Add(_getSource(pId, tClip, pVol, false));

        if (_vo.Count == 1)
        {
            _vo[0].play();
        }
    }
    /// <summary>
    /// No null check on the clip, so an unknown id still gets a source with no clip.
    /// </summary>
    public void playClip(string pId, float pVol = 1, bool pStopOtherInstances = true, bool pLoop = false)
    {
        if (_mutedSfx || pId == string.Empty)
        {
            return;
        }
        
        AudioClip tClip = _getClip(pId);

        if (pStopOtherInstances)
        {
            stopClip(pId);
        }

        _sounds.Add(_getSource(pId, tClip, pVol, pLoop));
        _sounds[_sounds.Count - 1].play();

        // The stopped source is not removed here; update disposes and removes it once it reports
        // complete.
        if (_sounds.Count > _MAX_SAMPLES)
        {
            _sounds[0].stop();
        }
    }
    public void stopClip(string pId)
    {
        foreach (WMAudioSource tSource in _sounds)
        {
            if (tSource.id == pId)
            {
                tSource.stop();
            }
        }
    }
    public void stopAllSounds()
    {
        foreach (WMAudioSource tSource in _sounds)
        {
            tSource.stop();
        }
    }
    public void stopVO()
    {
        while (_vo.Count > 0)
        {
            _vo[0].stop();
            _vo[0].dispose();
            _vo.RemoveAt(0);
        }
    }
    public void setMuteSfx(bool pMute)
    {
        _mutedSfx = pMute;

        if (_mutedSfx)
        {
            stopAllSounds();
        }
    }
    public void setMuteMusic(bool pMute)
    {
        _mutedMusic = pMute;

        if (_mutedMusic)
        {
            if (_music != null)
            {
                _music.stop();
            }
        }
        else
        {
            // Unmuting restarts the last requested track from the beginning; if no track was
            // requested yet, _getClip finds no id and playMusic returns after logging.
            playMusic(_musicId, _musicVol);
        }
    }
    public void stopMusic()
    {
        if (_music != null)
        {
            _music.stop();
        }
    }
    public void pauseMusic()
    {
        if (_music != null)
        {
            _music.pause();
        }
    }
    public void resumeMusic()
    {
        if (!_mutedMusic && _music != null)
        {
            _music.play();
        }
    }

    /// <summary>
    /// Runs the tween first so the duck level set this frame is applied to music and effects
    /// straight away.
    /// </summary>
    public void update(float dt)
    {
        _tween.update(dt);

        if (_music != null)
        {
            _music.volume = _volumeSource.getFloat(PROPERTY.x);
        }

        int tLength = _sounds.Count;

        // Walks backward so RemoveAt does not shift elements that are still to be checked.
        while (tLength > 0)
        {
            --tLength;

            if (_sounds[tLength].complete)
            {
                _sounds[tLength].dispose();
                _sounds.RemoveAt(tLength);
            }
            else
            {
                _sounds[tLength].volume = _volumeSource.getFloat(PROPERTY.x);
            }
        }

        // Only the head of the queue is checked; a waiting line is not playing yet and so would
        // read as complete.
        if (_vo.Count > 0)
        {
            if (_vo[0].complete)
            {
                if (_vo.Count > 1)
                {
                    _vo[1].play();
                }

                _vo[0].dispose();
                _vo.RemoveAt(0);

                RalnoTec.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.EVENT_CURRENT_VO_COMPLETE));
            }

            // Once the last line finishes, the volume tweens back to 1 over 0.15 s.
            if (_vo.Count < 1)
            {
                _tween.tween(_volumeSource, 0.15f, WMTweener.dict(PROPERTY.x, 1), true, "ease", 0f, "def");
            }
        }
    }
    public void unDuckAudio()
    {
        if (_vo.Count < 1)
        {
            _tween.tween(_volumeSource, 0.15f, WMTweener.dict(PROPERTY.x, 1), true, "ease", 0f, "def");
        }
    }

    public void loadSoundContainer(string pPath)
    {
        GameObject tGo = RalnoTec.instance.assets.getAsset("Prefabs/Sound/"+pPath);

        if(tGo != null)
        {
            WMSoundContainer tContainer = tGo.GetComponent<WMSoundContainer>();

            if(tContainer != null)
            {
                foreach(AudioClip tClip in tContainer.sounds)
                {
                    // Clip names are keys, so a later container replaces an earlier clip of the
                    // same name.
                    if (!_clips.ContainsKey(tClip.name))
                    {
                        _clips.Add(tClip.name, tClip);
                    }
                    else
                    {
                        _clips[tClip.name] = tClip;
                    }
                }
            }
            else
            {
                Debug.Log("[WMSound](loadSoundContainer) No sound container at \""+pPath+"\"");
            }
        }
        else
        {
            Debug.Log("[WMSound](loadSoundContainer) Can't load \"" + pPath + "\"");
        }
    }

    /*******************************
     * PRIVATE METHODS
     *******************************/
    private WMAudioSource _getSource(string pId, AudioClip pClip, float pGain, bool pLoop)
    {
        // Each sound gets its own new AudioSource on the shared GameObject; dispose destroys it.
        return new WMAudioSource(pId, _object.AddComponent<AudioSource>(), pClip, pGain, pLoop);
    }
    private AudioClip _getClip(string pId)
    {
        if (pId == null)
        {
            Debug.Log("[WMSound](_getClip) clip id NULL");
            return null;
        }
        else if (_clips.ContainsKey(pId))
        {
            return _clips[pId];
        }

        Debug.Log("[WMSound](_getClip) No clip named '" + pId + "'");
        return null;
    }

    /*******************************
     * GETTERS/SETTERS
     *******************************/
    public bool mutedSfx
    {
        get { return _mutedSfx; }
    }
    public bool mutedMusic
    {
        get { return _mutedMusic; }
    }
}
/// <summary>
/// Wraps one AudioSource with its base gain, its id and the position saved on pause.
/// </summary>
internal class WMAudioSource
{
    private AudioSource _source;
    private float       _gain;
    private string      _id;
    private float       _time;

    public WMAudioSource(string pId, AudioSource pSource, AudioClip pClip, float pGain, bool pLoop)
    {
        _source         = pSource;
        _source.playOnAwake = false;
        _source.clip    = pClip;
        _source.volume  = pGain;
        _source.loop    = pLoop;

        _gain           = pGain;
        _id             = pId;
        _time           = 0;
    }
    public void dispose()
    {
        _source.Stop();
        GameObject.Destroy(_source);
        _source = null;
    }

    public bool complete
    {
        get { return !_source.isPlaying; }
    }
    public AudioSource source
    {
        get { return _source; }
    }
    public float volume
    {
        get { return _gain; }
        // The value is a multiplier on the base gain: gain 0.8 with a duck level of 0.25 sets the
        // AudioSource to 0.2, while the getter still returns 0.8.
        set { _source.volume = _gain * value; }
    }
    public string id
    {
        get { return _id; }
    }

    /// <summary>
    /// Seeking after Play resumes from the position saved by the last pause; with none saved it
    /// starts at 0.
    /// </summary>
    public void play()
    {
        _source.Play();

        if(_time != 0)
        {
            _source.time = _time;
        }
    }
    public void stop()
    {
        _source.Stop();
    }
    public void pause()
    {
        _source.Pause();
        // Stores the position for play to seek to.
        _time = _source.time;
    }
}
public class WMSoundContainer : MonoBehaviour
{
    public List<AudioClip> sounds;
}
