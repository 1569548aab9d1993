/*
 * Picks objects at random in proportion to their weights, within named sessions that each map
 * objects to weights. Sessions are created on demand or by startNewSession and removed by
 * endSession, and a draw reads but does not change its session.
 */
using System.Collections.Generic;

using UnityEngine;

public class WMWeight
{
    private const string _DEFAULT_SESSION = "def";

    private Dictionary<string, Dictionary<object, float>>  _sessions;

    public WMWeight()
    {
        _sessions   = new Dictionary<string, Dictionary<object, float>>();
    }

    public void startNewSession(string pId = "def")
    {
        if (_sessions.ContainsKey(pId))
        {
            _sessions[pId].Clear();
        }
        else
        {
            _sessions.Add(pId, new Dictionary<object, float>());
        }
    }
    public void addWeightToSession(object pObject, float pWeight, bool pClearSession = false, string pId = "def")
    {
        if (pClearSession || !_sessions.ContainsKey(pId))
        {
            startNewSession(pId);
        }

        // Dictionary.Add throws if the same object is already in the session.
        _sessions[pId].Add(pObject, pWeight);
    }
    public int getNumberOfObjectsInSession(string pId = "def")
    {
        if (!_sessions.ContainsKey(pId)) return 0;

        return _sessions[pId].Count;
    }
    public object getRandomObjectFromSession(string pId = "def")
    {
        if (!_sessions.ContainsKey(pId))
        {
            Debug.Log("[WMWeight](getRandomObjectFromSession) No session named " + pId + " exists! Returning null.");
            return null;
        }

        float tTotalWeight = 0;

        foreach(float tWeight in _sessions[pId].Values)
        {
            tTotalWeight    += tWeight;
        }

        // The summed weight is scaled by the shared random source; then the scan below subtracts
        // each weight until the remainder falls under one: weights A=1, B=3 give 4, a roll of 0.5
        // gives 2, which is not under 1, leaves 1, which is under 3, so B.
        tTotalWeight        *= RalnoTec.instance.random.random(string.Empty);

        foreach(object tObject in _sessions[pId].Keys)
        {
            if (tTotalWeight < _sessions[pId][tObject])
            {
                return tObject;
            }

            tTotalWeight -= _sessions[pId][tObject];
        }

        // Reached for an empty session, where the total is 0 and there are no keys to return.
        Debug.Log("[WMWeight](getRandomObjectFromSession) Get object failed! We've got an error somewhere!");
        return null;
    }
    public void endSession(string pId = "def")
    {
        if (!_sessions.ContainsKey(pId))
        {
            return;
        }

        _sessions.Remove(pId);
    }
}
