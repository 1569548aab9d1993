/*
 * Gives a frame delta that ignores time scaling, recording real time each Update for use when the
 * game clock is stopped.
 */
using UnityEngine;

public class TimeKeeper : MonoBehaviour
{
    private float _prevRealTime;
    private float _thisRealTime;
    
    public TimeKeeper()
    {
        
    }
    
    void Update()
    {
        _prevRealTime = _thisRealTime;
        _thisRealTime = Time.realtimeSinceStartup;
    }
    
    public float deltaTime 
    {
        get  
        {
            if(Time.timeScale > 0)
            {
                // Undoes the scaling: timeScale 0.5 with deltaTime 0.008 gives 0.016.
                return Time.deltaTime / Time.timeScale;
            }

            float a = Time.realtimeSinceStartup - _prevRealTime;
            if(a < 0)
                a = 0;
            return a;
        }
    }
}
