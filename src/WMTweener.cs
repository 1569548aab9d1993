/*
 * Owns one tracker per tweened target and hands out tween definitions. tween reuses the target's
 * tracker or makes one, optionally clearing the named thread first, and update advances every
 * tracker and drops finished ones. dict and _destReturn form a static pool of property data shared
 * by all tweeners; finished definitions return their origin and destination data to it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WMTweener
{
    private static int _dataIndex;
    
    private List<WMTweenTracker> _targets;
    private WMData<PROPERTY> _nullTarget;
    private int _nullInc;
    
    public WMTweener()
    {
        _targets = new List<WMTweenTracker>();
        _nullTarget = new WMData<PROPERTY>();
        _nullInc = 0;
    }
    
    private static WMData<PROPERTY>[] _dataCache = null;
    public static WMData<PROPERTY> dict(params object[] pArgs)
    {
        if(_dataCache == null)
            _dataCache = new WMData<PROPERTY>[35];

        WMData<PROPERTY> a = null;
        // Slot 0 is never filled, because _destReturn increments before storing, so the pool is
        // drawn on only while _dataIndex is above 0.
        if(_dataIndex > 0)
        {
            a = _dataCache[_dataIndex];
            _dataCache[_dataIndex] = null;
            _dataIndex--;
        }
        else
        {
            a = new WMData<PROPERTY>();
        }
        // Arguments are read as property and value pairs, and a trailing odd argument is skipped:
        // dict(PROPERTY.x, 5, PROPERTY.y) only sets x.
        for(int i = 0; i < pArgs.Length - 1; i+=2)
        {
            a.setFloat((PROPERTY)pArgs[i], Convert.ToSingle(pArgs[i+1]));
        }

        return a;
    }
    private void _destReturn(WMData<PROPERTY> pDest)
    {
        _dataIndex++;
        if(_dataIndex >= _dataCache.Length)
        {
            Array.Resize(ref _dataCache, _dataCache.Length + 35);
        }
        _dataCache[_dataIndex] = pDest;
        pDest.clearData();
    }
    
    public void dispose()
    {
        foreach(WMTweenTracker tT in _targets)
        {
            tT.dispose();
        }
        _targets = null;
    }
    
    public void update(float dt)
    {
        int a = _targets.Count;
        // Walking backwards lets RemoveAt drop a finished tracker without skipping the next one.
        while(a-- > 0)
        {
            _targets[a].update(dt);
            if(_targets[a].isComplete == true)
            {
                _targets[a].dispose();
                _targets.RemoveAt(a);
            }
        }
    }

    public bool hasTween(WMData<PROPERTY> pTarget)
    {
        foreach(WMTweenTracker t in _targets)
        {
            if(t.target == pTarget)
                return true;
        }
        return false;
    }


    public WMTweenDef tween(WMData<PROPERTY> pTarget, float pDur, WMData<PROPERTY> pDest,
        bool pOverWrite = true, string pEase = "", float pDelay = 0, string pThread = "def")
    {
        WMTweenDef tD = new WMTweenDef(pTarget, pDur, pDest, pEase, pDelay, _destReturn);

        foreach(WMTweenTracker t in _targets)
        {
            if(t.target == pTarget)
            {
                // Overwrite only clears the given thread, so tweens on other threads of the same
                // target keep running.
                if(pOverWrite == true)
                {
                    t.clearTweens(pThread);
                }
                t.addTween(tD, pThread);
                return tD;
            }
        }
        WMTweenTracker nT = new WMTweenTracker(pTarget);
        _targets.Add(nT);
        nT.addTween(tD, pThread);
        
        nT = null;
        return tD;
    }
    
    public WMTweenDef timer(float pDuration, float pDelay = 0)
    {
        // Each timer gets a fresh thread name such as "tim0" or "tim1" on the shared null target,
        // so timers run side by side and never overwrite each other. A completion handler on it
        // fires after delay plus duration.
        return tween(_nullTarget, pDuration, dict(), false, string.Empty, pDelay, "tim" + _nullInc++);
    }
    
    public void stop(WMData<PROPERTY> pTarget, string pThread = "def")
    {
        int a = _targets.Count;
        while(a-- > 0)
        {
            if(_targets[a].target == pTarget)
            {
                _targets[a].clearTweens(pThread);
                return;
            }
        }
    }
    public void stopAllTweens()
    {
        while(_targets.Count > 0)
        {
            _targets[_targets.Count-1].dispose();
            _targets.RemoveAt(_targets.Count-1);
        }
    }

    public delegate void TweenDestReturn(WMData<PROPERTY> pDest);
}
