/*
 * Keeps the listeners for one event id in two forms. A multicast delegate is what dispatch calls;
 * a list counts the listeners for isEmpty and drives removal in dispose.
 */
using System.Collections.Generic;

public class WMEventTracker
{
    WMEventDispatcher.EventDelegate _event;
    List<WMEventDispatcher.EventDelegate> _list;

    public WMEventTracker()
    {
        _event = null;
        _list = new List<WMEventDispatcher.EventDelegate>();
    }

    // -----------------------------------------------------

    public void addEventListener(WMEventDispatcher.EventDelegate pListener)
    {
        // The same listener added twice is kept twice in both the delegate and the list.
        _event += pListener;
        _list.Add(pListener);
    }

    // -----------------------------------------------------

    public void removeEventListener(WMEventDispatcher.EventDelegate pListener)
    {
        _event -= pListener;

        // Remove from the list
        for (int i = _list.Count; i-- > 0; )
        {
            if (_list[i] == pListener)
            {
                _list.RemoveAt(i);
            }
        }
    }

    // -----------------------------------------------------

    public void dispatchEvent(WMEvent pEvent)
    {
        if (_event != null)
        {
            // Listeners run in the order they were added.
            _event(pEvent);
        }
    }

    // -----------------------------------------------------

    public bool isEmpty()
    {
        return (_list.Count < 1);
    }

    /// <summary>
    /// .Dispose
    /// </summary>
    public void dispose()
    {
        int i = _list.Count;
        while (i-- > 0)
        {
            _event -= _list[i];
            _list.RemoveAt(i);
        }
        _list = null;
        _event = null;
    }
}
