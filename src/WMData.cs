/*
 * Keyed store of floats, ints, bools, strings and objects held in separate dictionaries, so one
 * key can hold a value of each kind. Every setter writes through a set method, and so does any
 * getter that reads a missing key. That set method runs the overridable _onMutate and then
 * onMutateDelegate.
 */
using UnityEngine;
using System.Collections.Generic;

public class WMData<T>
{
	public delegate void MutationDelegate(T pId);

	private Dictionary<T, float> _float;
	private Dictionary<T, int> _int;
	private Dictionary<T, bool> _bool;
	private Dictionary<T, string> _string;
	private Dictionary<T, object> _object;

	public MutationDelegate onMutateDelegate;

	public WMData()
	{
		_float = new Dictionary<T, float>();
		_int = new Dictionary<T, int>();
		_bool = new Dictionary<T, bool>();
		_string = new Dictionary<T, string>();
		_object = new Dictionary<T, object>();

		onMutateDelegate = null;
	}

	//Sets all dictionaries to null...
	public void dispose()
	{
		// Any later call that touches the dictionaries throws NullReferenceException.
		_float = null;
		_int = null;
		_bool = null;
		_object = null;
		_string = null;
	}

	//Deletes all data in dictionaries, but they are still cached...
	public void clearData()
	{
		// Keys are copied into a temporary list first, because removing from a dictionary while
		// enumerating its Keys would throw. Each call empties the list, so it is reused, and no
		// mutation events fire.
		WMList<T> temp = new WMList<T>();

		_clearDictionary<float>(_float, temp);
		_clearDictionary<int>(_int, temp);
		_clearDictionary<bool>(_bool, temp);
		_clearDictionary<string>(_string, temp);
		_clearDictionary<object>(_object, temp);

		temp = null;
	}

	private void _clearDictionary<V>(Dictionary<T, V> pDict, WMList<T> pProp)
	{
		foreach(T t in pDict.Keys)
		{
			pProp.Add(t);
		}

		while(pProp.Count > 0)
		{
			pDict.Remove(pProp.Pop());
		}
	}


	public Dictionary<T, float> floats { get { return _float; }}
	public Dictionary<T, int> ints { get { return _int; }}
	public Dictionary<T, bool> bools { get { return _bool; }}
	public Dictionary<T, string> strings { get { return _string; }}
	public Dictionary<T, object> objects { get { return _object; }}

	public float getFloat(T pId)
	{
		// A missing key is stored as 0 through setFloat, so even a read can fire the mutation
		// hooks.
		if (!_float.ContainsKey(pId)) setFloat(pId, 0f);
		return _float[pId];
	}

	public float setFloat(T pId, float pFloat)
	{
		_float[pId] = pFloat;
		_doMutate(pId);
		return pFloat;
	}

	public float modifyFloat(T pId, float pFloat)
	{
		// Reads, adds and writes back. With 2.5 stored, modifyFloat(id, -1) stores and returns 1.5
		// and fires the hooks once, or twice if the key was missing.
		return setFloat(pId, getFloat(pId) + pFloat);
	}

	public int getInt(T pId)
	{
		if (!_int.ContainsKey(pId)) setInt(pId, 0);
		return _int[pId];
	}
	
	public int setInt(T pId, int pInt)
	{
		_int[pId] = pInt;
		_doMutate(pId);
		return pInt;
	}

	public int modifyInt(T pId, int pInt)
	{
		return setInt(pId, getInt(pId) + pInt);
	}

	public bool getBool(T pId)
	{
		if (!_bool.ContainsKey(pId)) setBool(pId, false);
		return _bool[pId];
	}

	public bool setBool(T pId, bool pBool)
	{
		_bool[pId] = pBool;
		_doMutate(pId);
		return pBool;
	}

	public bool toggleBool(T pId)
	{
		return setBool(pId, !getBool(pId));
	}

	public string getString(T pId)
	{
		if (!_string.ContainsKey(pId)) setString(pId, string.Empty);
		return _string[pId];
	}

	public string setString(T pId, string pString)
	{
		_string[pId] = pString;
		_doMutate(pId);
		return pString;
	}

	public object getObject(T pId)
	{
		if (!_object.ContainsKey(pId)) setObject(pId, null);
		return _object[pId];
	}

	public object setObject(T pId, object pObject)
	{
		_object[pId] = pObject;
		_doMutate(pId);
		return pObject;
	}

	public void setToData(WMData<T> pData)
	{
		// Copies every key of each kind from pData through the setters, so the hooks fire once per
		// copied value; keys found only in this store are kept.
		foreach(T id in pData.floats.Keys)
		{
			setFloat(id, pData.getFloat(id));
		}

		foreach(T id in pData.ints.Keys)
		{
			setInt(id, pData.getInt(id));
		}

		foreach(T id in pData.bools.Keys)
		{
			setBool(id, pData.getBool(id));
		}

		foreach(T id in pData.strings.Keys)
		{
			setString(id, pData.getString(id));
		}

		foreach(T id in pData.objects.Keys)
		{
			setObject(id, pData.getObject(id));
		}
	}

	private void _doMutate(T pId)
	{
		// The subclass hook runs before the public delegate.
		_onMutate(pId);

		if (onMutateDelegate != null) onMutateDelegate(pId);
	}

	protected virtual void _onMutate(T pId)
	{


	}
}
