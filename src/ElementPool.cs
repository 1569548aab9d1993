/*
 * Keeps a ring pool of PooledWorldElement instances, built by reflection and hidden in buildPool.
 * getNext hands them out in rotation, resetting each one first, and update counts the spawn timer
 * down. Unlike AnimatedElementPool, buildPool takes a depth offset and leaves timerMax untouched.
 * buildPool must run before getNext.
 */
using UnityEngine;

public class ElementPool
{
	private PooledWorldElement[] _pool;
	
	private int _index;
	
	private float _timer;
	private float _timerMax;
	
	public ElementPool()
	{
		timer = 0;
		timerMax = 0;
	}
	
	public PooledWorldElement[] pool
	{
		get { return _pool; }
	}
	
	public int index
	{
		get {return _index;}
	}
	
	public float timer
	{
		get {return _timer;}
		set {_timer = value;}
	}
	
	public float timerMax
	{
		get {return _timerMax;}
		set {_timerMax = value;}
	}
	
	public void buildPool(System.Type classtype, Transform parentTransform, int num, string asset, int variants, float x, float y, float z, float offset = .01f)
	{
		_index = 0;
		_pool = new PooledWorldElement[num];
		
		int frame = 1;
		for (int i = 0; i < _pool.Length; i++)
		{
			if (variants > 1)
			{
				// offset spaces the elements in depth: with z 0 and offset 0.5, three elements sit
				// at 0, 0.5 and 1.
				_pool[i] = System.Activator.CreateInstance(classtype, new object[] {WMManifest.stringToAsset(asset + frame), "", x, y, z + offset * i, 0, 0, 0, 1f, 1f, 1f, 1f}) as PooledWorldElement;
			}
			else
			{
				_pool[i] = System.Activator.CreateInstance(classtype, new object[] {WMManifest.stringToAsset(asset), "", x, y, z + offset * i, 0, 0, 0, 1f, 1f, 1f, 1f}) as PooledWorldElement;
			}
			_pool[i].root.transform.parent = parentTransform;
			_pool[i].renderable.visible = false;
			_pool[i].render();
			frame++;
			if (frame > variants)
			{
				frame = 1;
			}
		}
	}
	
	public void dispose()
	{
		if (_pool == null)
		{
			return;
		}
		for (int i = 0; i < _pool.Length; i++)
		{
			if (!_pool[i].active)
			{
				_pool[i].dispose();
			}
		}
		_pool = null;
	}
	
	public void update(float dt)
	{
		// Once the timer goes below zero it stops falling, so it rests just under zero.
		if (_timer >= 0)
		{
			_timer -= dt;
		}
	}
	
	public PooledWorldElement getNext()
	{
		// This is a pre-increment: with three elements, successive calls return 1, 2, 0, 1 and so
		// on.
		_index++;
		if (_index >= _pool.Length)
		{
			_index = 0;
		}
		_pool[_index].reset();
		return _pool[_index];
	}
}
