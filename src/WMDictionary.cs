/*
 * Dictionary with typed getters that return a default for a missing key (0, false, an empty string
 * or null) and convert present values with System.Convert.
 */
using UnityEngine;
using System.Collections.Generic;

public class WMDictionary<TKey, TValue> : Dictionary<TKey,TValue>
{
	public WMDictionary() : base()
	{
	}

	public float getFloat(TKey pKey)
	{
		if (!ContainsKey(pKey)) return 0f;
		return System.Convert.ToSingle(this[pKey]);
	}

	public bool getBool(TKey pKey)
	{
		if (!ContainsKey(pKey)) return false;
		return System.Convert.ToBoolean(this[pKey]);
	}

	public string getString(TKey pKey)
	{
		if (!ContainsKey(pKey)) return string.Empty;
		return System.Convert.ToString(this[pKey]);
	}

	public int getInt(TKey pKey)
	{
		if (!ContainsKey(pKey)) return 0;
		return System.Convert.ToInt32(this[pKey]);
	}

	/// <summary>
	/// as R gives null both for a missing key and for a value of another type.
	/// </summary>
	public R getObject<R>(TKey pKey) where R : class
	{
		if (!ContainsKey(pKey)) return null;
		return this[pKey] as R;
	}
}
