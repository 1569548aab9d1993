/*
 * Holds all tweens for one target, grouped into named threads that each run as a queue. On each
 * update only the head tween of every thread advances; when it completes, it is disposed and the
 * next one advances in the same frame with the same dt. Threads that empty are removed, and once
 * none remain the tracker marks itself complete. The two static lists are scratch space shared by
 * every tracker.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

class WMTweenTracker
{
    private WMData<PROPERTY> _target;
    private static List<string> _tweenRemoval = new List<string>();
    private Dictionary<string, List<WMTweenDef>> _tweens;
    private int _threadCount;
    private bool _isComplete;
    private static List<string> _tweenUpdate = new List<string>();
    
    public WMTweenTracker(WMData<PROPERTY> pTarget)
    {
        _target = pTarget;
        _tweens = new Dictionary<string, List<WMTweenDef>>();
        _threadCount = 0;
        _isComplete = false;
    }

    public void dispose()
    {
        clearAllTweens();
        _target = null;
        _tweens = null;
    }
    
    public void update(float dt)
    {
        // Keys are copied first, so the dictionary is not being enumerated while threads are
        // updated or removed.
        foreach(string s in _tweens.Keys)
        {
            _tweenUpdate.Add(s);
        }

        while(_tweenUpdate.Count > 0)
        {
            _updateThread(dt, _tweenUpdate[0]);

            // _tweenUpdate is static and clearAllTweens also drains it, so work done inside a head
            // tween's update can empty the list before this point.
            if(_tweenUpdate.Count > 0)
                _tweenUpdate.RemoveAt(0);
            else
                Debug.Log("TWEEN UPDATE COUNT IS 0 FOR SOME REASON!");
        }    
        _runRemoval();
        if(_threadCount < 1)
        {
            _isComplete = true;
            _dispatchAllTweensComplete(_target);
        }
    }

    private void _updateThread(float dt, string pThread)
    {
        // An empty thread is only queued here; _runRemoval, after the loop, deletes it and lowers
        // _threadCount.
        if(_tweens[pThread].Count < 1)
        {
            _tweenRemoval.Add(pThread);
            return;
        }
        _tweens[pThread][0].update(dt);
        if(_tweens[pThread][0].isComplete == true)
        {
            _tweens[pThread][0].dispose();
            _tweens[pThread].RemoveAt(0);
            // The recursion lets a thread's last completion queue the thread's removal in that
            // same frame.
            _updateThread(dt, pThread);
        }
    }

    private void _dispatchAllTweensComplete(WMData<PROPERTY> pTarget)
    {

    }

    public WMData<PROPERTY> target { get { return _target; } }

    public bool isComplete
    {
        get { return _isComplete; }
        set { _isComplete = value; }
    }

    private void clearAllTweens()
    {
        foreach(string s in _tweens.Keys)
        {
            _tweenUpdate.Add(s);
        }

        while(_tweenUpdate.Count > 0)
        {
            clearTweens(_tweenUpdate[0]);
            _tweenUpdate.RemoveAt(0);
        }
    }

    public void clearTweens(string pThread)
    {
        if(!_tweens.ContainsKey(pThread))
            return;
        while(_tweens[pThread].Count > 0)
        {
            _tweens[pThread][0].dispose();
            _tweens[pThread].RemoveAt(0);
        }
        _tweenRemoval.Add(pThread);
        _runRemoval();
    }

    private void _runRemoval()
    {
        while(_tweenRemoval.Count > 0)
        {
            _tweens.Remove(_tweenRemoval[0]);
            _tweenRemoval.RemoveAt(0);
            _threadCount--;
        }
    }

    public void addTween(WMTweenDef pDef, string pThread)
    {
        if(!_tweens.ContainsKey(pThread))
        {
            _threadCount++;
            _tweens[pThread] = new List<WMTweenDef>();
        }

        _tweens[pThread].Add(pDef);
    }
}
