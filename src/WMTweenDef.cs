/*
 * Drives one tween of a target's float properties toward destination values. Each update first
 * burns any delay. On the first active frame it copies the target's current value for every
 * destination key as the origin, then advances progress and writes eased values. When the duration
 * is reached it snaps to the destination, runs the completion handler and marks itself complete.
 * dispose hands the origin and destination data back through the supplied return function.
 */
using UnityEngine;

public class WMTweenDef
{
    private WMData<PROPERTY> _origin;
    private WMData<PROPERTY> _target;
    private WMData<PROPERTY> _dest;
    private WMTween.EaseDelegate _easeFunction;
    private WMTweener.TweenDestReturn _returnFunction;

    private TweenCompleteDelegate _completionHandler;
    private object[] _completionArgs;

    private bool _started;
    private float _duration;
    private float _delay;

    private bool _isComplete;
    private float _progress;
    
    private float _ratio;

    public WMTweenDef(WMData<PROPERTY> pTarget, float pDur, WMData<PROPERTY> pDest, string pEase, float pDelay, WMTweener.TweenDestReturn pReturn)
    {
        _returnFunction = pReturn;
        _target = pTarget;       
        _duration = pDur;
        _delay = pDelay;
        _dest = pDest;
        
        // An empty ease name falls back to "linear" here, but ease() passes its name on unchanged.
        _easeFunction = PennerManager.getEaseMethod(pEase == string.Empty ? "linear" : pEase);
        _isComplete = false;

        _completionHandler = null;
        _completionArgs = null;
        _progress = 0;
        _started = false;
        _origin = WMTweener.dict();
    }

    public void dispose()
    {
        _returnFunction(_origin);
        _origin = null;
        _returnFunction(_dest);
        _dest = null;
        
        _target = null;
        _easeFunction = null;
        
        _completionHandler = null;
        _completionArgs = null;

        _returnFunction = null;
    }
    
    private void _start()
    {
        _isComplete = false;
        _started = true;
        // Capturing the origin at start rather than at construction lets a queued tween begin from
        // wherever the previous tween left the target.
        _clearOrigin();
        foreach(PROPERTY p  in _dest.floats.Keys)
        {
            _origin.setFloat(p, _target.getFloat(p));
        }
    }

    private void _clearOrigin()
    {
        _origin.clearData();
    }

    public void update(float dt)
    {
        if(_delay > 0)
        {
            _delay -= dt;
            // When the delay runs out partway through a frame, the whole dt still goes to progress
            // below, not just the remainder.
            if(_delay > 0)
                return;
        }
        
        if(_target == null)
        {
            // With no target the tween ends at once, without writing values or calling the
            // completion handler.
            _isComplete = true;
            return;
        }

        if(!_started)
        {
            _start();
        }

        _progress += dt;
        if(_progress > _duration)
            _progress = _duration;
        
        // The ratio is truncated to three decimals: progress 0.1 over duration 0.3 gives 0.333.
        _ratio = Mathf.Floor(_progress / _duration * 1000f) / 1000f; 
            
        
        if(_progress >= _duration)
        {
            foreach(PROPERTY p in _dest.floats.Keys)
            {
                _target.setFloat(p, _dest.getFloat(p));
            }
            if(_completionHandler != null)
            {
                _completionHandler(_completionArgs);
            }
            
            _isComplete = true;
        }
        else
        {
            foreach(PROPERTY p in _dest.floats.Keys)
            {
                // The ease takes start, total change, elapsed time and duration, so origin 0 and
                // destination 10 pass a change of 10.
                _target.setFloat(p, _easeFunction(_origin.getFloat(p), _dest.getFloat(p) - _origin.getFloat(p), _progress, _duration));
            }
        }
    }

    public bool isComplete
    {
        get { return _isComplete; }
        set { _isComplete = value; }
    }

    public float ratio { get { return _ratio; } }

    public WMTweenDef delay(float pDelay)
    {
        _delay = pDelay;
        return this;
    }
    
    public WMTweenDef ease(string pEase)
    {
        _easeFunction = PennerManager.getEaseMethod(pEase);
        return this;
    }
    
    public WMTweenDef onComplete(TweenCompleteDelegate pFunction, params object[] pArgs)
    {
        _completionHandler = pFunction;
        _completionArgs = pArgs;
        return this;
    }

    public delegate void TweenCompleteDelegate(params object[] args);
}
