/*
 * Supplies random numbers and weighted random picks keyed by string session names. Plain draws use
 * one shared System.Random unless a session name seeded through setSeed is given, in which case
 * that session's WMSeededRandom produces a repeatable sequence. Weighted picking runs startWeight
 * or addWeight, then getWeight, then endWeight, with each session's objects and weights kept in a
 * WeightTracker. An empty id maps weight calls to the session "def", while an empty seed session
 * always means the unseeded generator.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class WMRandom
{
	private const string _DEFAULT_SESSION = "def";
	
	private Dictionary<string, WeightTracker> _sessions;
	private Dictionary<string, WMSeededRandom> _randomSeeds;
	private System.Random _random;

	public WMRandom () 
	{
		this._random = new System.Random();
		this._sessions = new Dictionary<string, WeightTracker>();
		this._randomSeeds = new Dictionary<string, WMSeededRandom>();
	}
	
	public void setSeed(string pSession, int pSeed) {
		// The empty name is reserved for the unseeded System.Random, so it cannot hold a seed.
		if (pSession==String.Empty) {
			Debug.Log("[WMRandom](setSeed) Cannot set seed for default session.");
			return;
		}
		if (!this._randomSeeds.ContainsKey(pSession)) {
			// Created on first use; the seed assigned next replaces the 1 given here.
			this._randomSeeds[pSession] = new WMSeededRandom(1);
		}
		this._randomSeeds[pSession].seed = pSeed;
	}
	
	public float random(string pSession="") {
		return (float) this.randomDouble(pSession);
	}

    public double randomDouble(string pSession="") {
		if (pSession==String.Empty) {
			return (float) this._random.NextDouble();
		}

		// An unknown session logs and falls back to the unseeded generator, so its draws are not
		// repeatable.
		if (!this._randomSeeds.ContainsKey(pSession)) {
			Debug.Log("[WMRandom](random) No seed set for session " + pSession);
			return (float) this._random.NextDouble();
		}	
		return this._randomSeeds[pSession].random();	
	}
	
	public float getRandomFloat(float pMin, float pMax, string pSession="") {
		// The span is pMax + 1 - pMin so that flooring in getRandomInt can reach pMax: for 0 and 9
		// the result lies from 0 up to 10.
		return pMin + random(pSession) * (pMax+1-pMin);
	}
	
	public int getRandomInt(int pMin, int pMax, string pSession="") {
		// Caps at pMax because a seeded draw can be exactly 1: for 0 and 9 that yields 10, floored
		// to 10 and capped to 9.
		return Mathf.Min(Mathf.FloorToInt(getRandomFloat(pMin, pMax, pSession)), pMax);
	}
	
	public string getRandomString(int pLen, string pChars="", string pSession="") {
		// An empty pChars falls back to letters and digits; a pLen of zero or less returns an
		// empty string.
		if (pChars==string.Empty) {
			pChars = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
		}

		string results = string.Empty;
		char[] chars = pChars.ToCharArray();
		for(int c=0;c<pLen;c++) {
			results += chars[this.getRandomInt(0, chars.Length-1, pSession)];
		}
		chars = null;
		return results;
	}
	
	public void startWeight(string pId="") {
		if (pId==string.Empty) {
			pId = _DEFAULT_SESSION;
		}
		// Restarting a session discards its previous objects and weights.
		if (this._sessions.ContainsKey(pId)) {
            this._sessions[pId].dispose();
			this._sessions[pId] = new WeightTracker();
		} else {
			this._sessions.Add(pId, new WeightTracker());
		}
	}

    public void addWeight(object pObject, float pWeight, string pId = "", bool pClearSession = false) {
        if (pId == string.Empty) {
            pId = _DEFAULT_SESSION;
        }

        // A missing session is created on demand, and pClearSession empties an existing one before
        // adding.
        if (pClearSession || !this._sessions.ContainsKey(pId)) {
            this.startWeight(pId);
        }

        this._sessions[pId].add(pObject, pWeight);
	}
	
	public int getWeightSize(string pId="") {
		if (pId==string.Empty) {
			pId = _DEFAULT_SESSION;
		}
		if (!this._sessions.ContainsKey(pId)) {
			return 0;
		}
		
		return this._sessions[pId].count;
	}
	
	public T getWeight<T>(string pId="", string pSeedSession="") {							
		if (pId==string.Empty) {
			pId = _DEFAULT_SESSION;
		}
		if (!this._sessions.ContainsKey(pId)) {
			Debug.Log("[WMWeight](getRandomObjectFromSession) No session named " + pId + " exists! Returning null.");
			return default(T);
		}

        // Roulette selection: a draw scaled by the total weight is walked through the weights,
        // subtracting each one it passes. With weights 1 and 3 and a draw of 0.5, rand starts at
        // 2, passes the first leaving 1, and picks the second; zero-weight entries can never be
        // picked.
        double rand = this._sessions[pId].totalValue;
        rand *= this.randomDouble(pSeedSession);
        
        for(int c=0;c<this._sessions[pId].objects.Count;c++) {
            double value = this._sessions[pId].values[c];
            if (rand < value) {
                // The cast throws InvalidCastException when the stored object is not a T.
                return (T) this._sessions[pId].objects[c];
            } else {
                rand -= value;
            }
		}
		
		// Reached when the total is 0 or the draw is exactly 1, since rand then never falls below
		// a weight.
		Debug.Log("[WMWeight](getRandomObjectFromSession) Get object failed! We've got an error somewhere!");
		return default(T);
	}
	
	public void endWeight(string pId="") {
		if (pId==string.Empty) {
			pId = _DEFAULT_SESSION;
		}
		if (!this._sessions.ContainsKey(pId)) {
			return;
		}
		
		this._sessions[pId].dispose();
		this._sessions.Remove(pId);
	}
}

/// <summary>
/// Produces a repeatable sequence from an integer seed, advancing the stored seed on every draw.
/// </summary>
public class WMSeededRandom
{
	private int _seed = 0;
	
	public WMSeededRandom(int pSeed=1) {
		this._seed = pSeed;
	}
	
	public int seed {
		get {return this._seed;}
		set {
			// Zero is mapped to 1 because a zero seed stays zero under multiplication and every
			// draw would return 0.
			if (value==0) {
				this._seed = 1;
				return;
			}
			this._seed = value;
		}
	}
	
	private int _randomInt() {
		// Multiplies the seed by 16807, reduces it modulo Int32.MaxValue, stores that as the new
		// seed and returns its low 30 bits; from seed 1 the first value is 16807.
		return (this.seed = this.seed * 16807 % Int32.MaxValue) & 0x3fffffff;
	}
	
	public float random() {
		// Dividing by the 30-bit mask maps a draw onto 0 to 1 inclusive; the first draw from seed
		// 1 is about 0.0000157.
		return this._randomInt() / (float) 0x3fffffff;
	}
}

/// <summary>
/// Keeps objects and their weights in two parallel lists, where index c of one matches index c of
/// the other.
/// </summary>
public class WeightTracker
{
    private List<object> _object;
    private List<float> _value;
	
	public WeightTracker () 
	{
        this._object = new List<object>();
        this._value = new List<float>();
	}

    public void dispose() {
        this._object = null;
        this._value = null;
    }
	
    public void add(object pObject, float pWeight) {
		// Negative weights are stored as 0 so they cannot reduce the total.
		if (pWeight < 0) {
			pWeight = 0;
		}
        // An object already present has its weight replaced instead of being added twice; matching
        // is reference equality on object, so separately boxed equal values count as different
        // objects.
        if (this._tryModify(pObject, pWeight)) {
			return;
		}
        this._object.Add(pObject);
        this._value.Add(pWeight);
	}

    private bool _tryModify(object pObject, float pWeight) {
        for (int c = 0; c < this._object.Count; c++) {
            if (this._object[c] == pObject) {
                this._value[c] = pWeight;
                return true;
			}
		}
		
		return false;
	}
	
    /// <summary>
    /// A missing object logs and returns 0, the same as an object with zero weight.
    /// </summary>
    public float getValueForObject(object pObject) {
        for (int c = 0; c < this._object.Count; c++) {
            if (pObject == this._object[c]) {
                return this._value[c];
			}
		}
		
		Debug.Log("[WeightTracker](getValueForObject) Can't find object! Returning 0!");
		
		return 0;
	}
	
	public int count { get {
            return this._object.Count;
		}}

    public List<object> objects { get {
            return this._object;
        }}

    public List<float> values {get{ 
            return this._value;
        }}

    /// <summary>
    /// Summed on every access rather than cached.
    /// </summary>
    public float totalValue {get{
            float totalVal = 0;
            for (int c = 0; c < this._value.Count; c++) {
                totalVal += this._value[c];
            }
            return totalVal;
		}}
}
