/*
 * Pools elements of type T for reuse. requestElement pops the most recently returned element from
 * a growable array, or else creates a new one. Every element it creates gets returnFunction as its
 * way back, which pushes the element onto the array and reparents its root transform under one
 * container GameObject. dispose destroys that container, after which returns do nothing and
 * requests yield default(T).
 */
using System;
using UnityEngine;

public class ElementCache<T> where T : ICacheableElement, new()
{
    private GameObject _cacheContainer;
    private Transform _cacheTransform;
    private T[] _cache;
    /// <summary>
    /// Stack top of stored elements. It starts at -1, requests on an empty pool push it further
    /// below zero, and returnFunction resets it to 0 before storing.
    /// </summary>
    private int _cacheIndex;
    private int _initFill;
    private int _resizeStep;
    private string _id;

    private bool _disposed;
    
    public ElementCache(string pId, int pCacheSize, int pCacheInit, int pResizeStep = 20)
    {
        _cacheContainer = new GameObject(pId);
        _id = pId;
        _cacheTransform = _cacheContainer.transform;
        _cache = new T[pCacheSize];
        _cacheIndex = -1;
        _initFill = pCacheInit;
        _resizeStep = pResizeStep;
        _disposed = false;
    }
    
    public void dispose()
    {
        _disposed = true;
        UnityEngine.Object.Destroy(_cacheContainer);
        _cacheContainer = null;
        _cacheTransform = null;
    }
    
    public bool fillCache(int pAmt)
    {
        // The loop only advances when a new element's dispose hands it back through
        // returnFunction, raising _cacheIndex. A positive pAmt caps how many are made in one call:
        // with 3, it stops after three and returns false if the fill target is not yet reached.
        while(_cacheIndex < _initFill)
        {
            T addElement = new T();
            addElement.setReturnFunction(returnFunction);
            addElement.dispose();
            addElement = default(T);
            if(pAmt > 0 && --pAmt == 0)
            {
                return false;
            }
        }
        return true;
    }
    
    public void returnFunction(ICacheableElement pReturn)
    {
        if(_disposed)
        {
            return;
        }
        
        if(_cacheIndex < 0)
            _cacheIndex = 0;
        
        _cache[_cacheIndex] = (T)pReturn;
        pReturn.rootTransform.parent = _cacheTransform;
        _cacheIndex++;
        if(_cacheIndex >= _cache.Length)
        {
            Array.Resize(ref _cache, _cache.Length + _resizeStep);
            Debug.Log("[ElementCache](returnFunction) Resized " + _id + " Cache to " + _cache.Length);
        }
    }
    
    public T requestElement()
    {
        if(_disposed)
        {
            return default(T);
        }
        
        T rElement;
        if(--_cacheIndex >= 0)
        {
            rElement = _cache[_cacheIndex];
            _cache[_cacheIndex] = default(T);
        }
        else
        {
            rElement = new T();
            rElement.setReturnFunction(returnFunction);
        }
        
        return rElement;
    }
}
