/*
 * Sends events by id to one WMEventTracker per id. A tracker is created with the first listener
 * for its id and disposed once its last listener is removed. Dispatching an id that has no tracker
 * does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class WMEventDispatcher
{
    // A list of all of our events!
    Dictionary<EVENT, WMEventTracker> _trackers;

    /// <summary>
    /// .ctor, duh
    /// </summary>
    public WMEventDispatcher()
    {
        _trackers = new Dictionary<EVENT, WMEventTracker>();
    }

    // -----------------------------------------------------
    
    public delegate void EventDelegate(WMEvent pEvent);
    
    public void addEventListener(EVENT pEventId, EventDelegate pListener)
    {
        if (!_trackers.ContainsKey(pEventId))
        {
            _trackers.Add(pEventId, new WMEventTracker());
        }

        _trackers[pEventId].addEventListener(pListener);
    }

    // -----------------------------------------------------

    public void removeEventListener(EVENT pEventId, EventDelegate pListener)
    {
        if (!_trackers.ContainsKey(pEventId))
        {
            // Removing a listener for an id that has no tracker only logs a message.
            Debug.Log("[WMEventDispatcher](removeEventListener) " + pEventId + " doesn't exist!");
            return;
        }

        // Removing the last listener disposes the tracker and drops the id, so the id costs
        // nothing until someone listens again.
        _trackers[pEventId].removeEventListener(pListener);

        // Dispose of unused events
        if (_trackers[pEventId].isEmpty())
        {
            _trackers[pEventId].dispose();
            _trackers.Remove(pEventId);
        }
    }

    // -----------------------------------------------------

    public void dispatchEvent(WMEvent pEvent)
    {
        if (!_trackers.ContainsKey(pEvent.eventId))
            return;

        _trackers[pEvent.eventId].dispatchEvent(pEvent);
    }

    // -----------------------------------------------------

    public void dispose()
    {
        // After dispose, _trackers is null and the dispatcher cannot be used again.
        foreach (WMEventTracker tracker in _trackers.Values)
        {
            tracker.dispose();
        }
        _trackers.Clear();
        _trackers = null;
    }
}
