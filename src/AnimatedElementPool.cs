/*
 * Keeps a fixed ring of AnimatedPooledWorldElement instances that are created once by reflection,
 * parented and hidden, then handed out in turn. getNext advances the index, wraps it and resets
 * the element it returns, so a busy pool reuses its oldest entry. buildPool must run before
 * getNext or dispose does anything. timer and timerMax form a countdown that update only
 * decrements.
 */
using UnityEngine;

public class AnimatedElementPool
{
	private AnimatedPooledWorldElement[] _pool;

	private int _index;

	private float _timer;
	private float _timerMax;
	
	public AnimatedElementPool()
	{
	}


	public AnimatedPooledWorldElement[] pool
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

	public void buildPool(System.Type classtype, Transform parentTransform, int num, string asset, int variants, float x, float y, float z)
	{
		_index = 0;
		_timerMax = 0;

		// classtype needs a public constructor that accepts these twelve arguments, or
		// CreateInstance throws.
		_pool = new AnimatedPooledWorldElement[num];

		// With variants 3 and asset "a", elements get a1, a2, a3, a1 and so on. With variants 1 or
		// less the bare name is used.
		int frame = 1;
		for (int i = 0; i < _pool.Length; i++)
		{
			if (variants > 1)
			{
				_pool[i] = System.Activator.CreateInstance(classtype, new object[] {WMManifest.stringToAsset(asset + frame), "", x, y, z + .01f * i, 0, 0, 0, 1f, 1f, 1f, 1f}) as AnimatedPooledWorldElement;
			}
			else
			{
				_pool[i] = System.Activator.CreateInstance(classtype, new object[] {WMManifest.stringToAsset(asset), "", x, y, z + .01f * i, 0, 0, 0, 1f, 1f, 1f, 1f}) as AnimatedPooledWorldElement;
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
		// Decrementing stops once the value is negative, so the timer settles just below zero.
		if (_timer >= 0)
		{
			_timer -= dt;
		}
	}
	
	public AnimatedPooledWorldElement getNext()
	{
		// The index is advanced before use, so the first call after buildPool returns element 1,
		// and element 0 comes last in the first round.
		_index++;
		if (_index >= _pool.Length)
		{
			_index = 0;
		}
		_pool[_index].reset();
		return _pool[_index];
	}
}
