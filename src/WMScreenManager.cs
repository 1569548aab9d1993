using System.Collections.Generic;
using System;
using UnityEngine;

/// <summary>
/// A universal ui screen manager lives here.  All state and stuff for individual screens goes here.
/// </summary>
public class WMScreenManager
{
    private Dictionary<SCREEN, Type> _screenList;
    private List<ScreenBase> _openScreens;
    private Transform _uiRoot;

    /// <summary>
    /// Screen Manager ctor
    /// </summary>
    public WMScreenManager()
    {
        _screenList = new Dictionary<SCREEN, Type>();
        _openScreens = new List<ScreenBase>();

        // If "UI Content" is missing, _uiRoot stays null and screens are created without a parent.
        GameObject uiContent = GameObject.Find("UI Content");
        if (uiContent != null)
        {
            _uiRoot = uiContent.transform;
        }
    }

    // -----------------------------------------------------

    /// <summary>
    /// Add a screen to the master screen list
    /// </summary>
    public void addScreen(SCREEN pId, Type pClassName)
    {
        // Registering an existing id again is ignored, so the first type registered for an id
        // wins.
        if (_screenList.ContainsKey(pId))
        {
            return;
        }

        _screenList.Add(pId, pClassName);
    }

    // -----------------------------------------------------

    /// <summary>
    /// Open (create) a screen by SCREEN enum.
    /// NOTE: Also opens in 'OPEN' state!
    /// </summary>
    public void openScreen(SCREEN pId, bool pPushToTop = true)
    {
        // A screen that is already open is never created twice; it is only raised if asked.
        foreach (ScreenBase s in _openScreens)
        {
            if (s.id == pId)
            {
                if (pPushToTop)
                {
                    _pushScreenToTop(s);
                }
                return;
            }
        }

        ScreenBase screen = _generateScreen(pId);

        if (screen != null)
        {
            if (pPushToTop)
            {
                _pushScreenToTop(screen);
            }
            else
            {
                // Without pushing to top, a new screen goes to the bottom of the stack.
                _openScreens.Insert(0, screen);
            }
        }

        // Also runs when generation failed, which just re-lays out the existing screens.
        _layoutScreens();
    }
    private void _pushScreenToTop(ScreenBase s)
    {
        _openScreens.Remove(s);
        _openScreens.Add(s);

        _layoutScreens();
    }
    private void _layoutScreens()
    {
        int topZ = _openScreens.Count - 1;
        for (int i = 0; i < _openScreens.Count; i++)
        {
            // The top screen gets z = 0 and each one lower gets 100 more; for example, with three
            // screens, index 0 gets 200 and index 2 gets 0.
            _openScreens[i].pos.z = (topZ - i) * 100;
            _openScreens[i].render();
            _openScreens[i].isOnTop = false;
        }
        if (_openScreens.Count > 0)
            _openScreens[_openScreens.Count - 1].isOnTop = true;
    }

    // -----------------------------------------------------

    /// <summary>
    /// Change the current screen to onw of SCREEN enum.
    /// Also closes out the last screen for you.
    /// </summary>
    public void changeScreenTo(SCREEN pId, bool pDoClose = true)
    {
        // Screens are only marked here, never removed, so changing the list inside this loop is
        // avoided. Removal happens later in update.
        foreach (ScreenBase s in _openScreens)
        {
            if (s.id != pId)
            {
                if (pDoClose)
                {
                    s.state = SCREEN_STATE.CLOSE;
                }
                else
                {
                    s.doDelete = true;
                }
            }
        }

        // Open new screen
        openScreen(pId);
    }

    // -----------------------------------------------------

    /// <summary>
    /// Closes a screen by SCREEN enum.
    /// </summary>
    public void closeScreen(SCREEN pId, bool pDoClose = true)
    {
        foreach (ScreenBase s in _openScreens)
        {
            if (s.id == pId)
            {
                if (pDoClose)
                {
                    s.state = SCREEN_STATE.CLOSE;
                }
                else
                {
                    s.doDelete = true;
                }
            }
        }
    }

    // -----------------------------------------------------

    /// <summary>
    /// Checks to see if screen is open or not
    /// </summary>
    public bool isScreenOpen(SCREEN pId)
    {
        bool isOpen = false;

        foreach (ScreenBase s in _openScreens)
        {
            if (s.id == pId)
            {
                isOpen = true;
                break;
            }
        }

        return isOpen;
    }

    // -----------------------------------------------------

    /// <summary>
    /// Private method used to grab a screen of a specific name
    /// </summary>
    private ScreenBase _generateScreen(SCREEN pId)
    {
        if (!_screenList.ContainsKey(pId))
        {
            Debug.Log("[WMScreenManager](_generateScreen) No screen named '" + pId + "'!");
            return null;
        }

        // Every registered type must have a constructor that takes a single SCREEN argument and
        // must derive from ScreenBase.
        ScreenBase screen = Activator.CreateInstance(_screenList[pId], new object[] {pId}) as ScreenBase;
        screen.rootTransform.parent = _uiRoot;

        return screen;
    }

    // -----------------------------------------------------

    /// <summary>
    /// Method called every frame (from main loop) to update the screens
    /// </summary>
    public void update(float dt)
    {
        int i = _openScreens.Count;
        // The loop runs in reverse so RemoveAt does not skip the next screen.
        while (i-- > 0)
        {
            _openScreens[i].update(dt);

            // Delete if screen is done
            if (_openScreens[i].doDelete)
            {
                _openScreens[i].dispose();
                _openScreens.RemoveAt(i);
                _layoutScreens();
            }
        }
    }

    // -----------------------------------------------------

    public List<ScreenBase> getOpenScreens()
    {
        // This is the live list, not a copy, so callers changing it affect the manager's stack.
        return _openScreens;
    }
}
