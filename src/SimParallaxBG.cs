/*
 * Drives a scrolling space backdrop built from pooled parallax elements. The first update spawns
 * two one-off pieces from a two-element pool: a ship, and a highway assembled from four child
 * parts. Each update then runs three timers. One picks a spawn mode. One emits dust, meteoroid or
 * debris pieces in that mode at a shared height. One emits generic pieces at random heights. Every
 * spawned piece is registered with the element manager and tracked in a 20-slot array until it
 * reaches the left edge, when it is hidden, unregistered and its slot freed.
 */
using UnityEngine;

public class SimParallaxBG {

	protected float _modeTimer;
	protected float _modeSpawnTimer;
	/// <summary>
	/// Height shared by every mode-driven spawn until the next mode change, between -1100 (draw of
	/// 1) and -300 (draw of 0).
	/// </summary>
	protected float _modeSpawnY;
	protected SIM_BG_MODE _spawnMode;

	private WMCamera _camera;
	protected AnimatedElementPool _pool;
	protected AnimatedElementPool _specialPool;
	protected ElementManager _elementManager;
	protected float _leftEdge;
	protected float _rightEdge;
	protected float _spawnTimer;
	/// <summary>
	/// A null slot is free. Slots 0 and 1 first hold the ship and highway; once those leave, the
	/// slots are reused like any other.
	/// </summary>
	protected ParallaxAnimatedPooledElement[] _active;
	protected bool _spawnShip;
	protected bool _spawnHighway;

	public SimParallaxBG(Transform worldTransform, ElementManager elementManager, WMCamera camera, float leftEdge, float rightEdge) {
		_camera = camera;
		_elementManager = elementManager;
		_leftEdge = leftEdge;
		// Spawn x sits 100 units right of the given edge.
		_rightEdge = rightEdge + 100.0f;
		
		_pool = new AnimatedElementPool();
		_pool.buildPool(typeof(ParallaxAnimatedPooledElement), worldTransform, 40, "sim_lax_bg", 1, -500.0f, 400.0f, 40.0f);

		_specialPool = new AnimatedElementPool();
		// Two elements, one for the ship and one for the highway, kept apart from the 40-element
		// general pool.
		_specialPool.buildPool(typeof(ParallaxAnimatedPooledElement), worldTransform, 2, "sim_lax_bg", 1, -500.0f, 400.0f, 40.0f);

		_active = new ParallaxAnimatedPooledElement[20];
		_modeSpawnY = 0.0f;
		_modeSpawnTimer = 0.0f;
		_spawnTimer = 0.0f;
		// All timers start at zero, so the first update picks a mode and spawns at once.
		_modeTimer = 0.0f;
		_spawnShip = true;
		_spawnHighway = true;
	}
	
	public void update(float dt, WMPoint worldSpeed) {
		if (_spawnShip) {
			// The flag is cleared first, so this block runs on the first update only.
			_spawnShip = false;
			ParallaxAnimatedPooledElement shipElement = _specialPool.getNext() as ParallaxAnimatedPooledElement;
			shipElement.camera = _camera;
			shipElement.worldSpeed = worldSpeed;
			shipElement.reset();
			shipElement.spawn(_rightEdge * 1.25f, -350.0f, 60.0f, "sim_lax_bg_ship", 0.075f, 0.50f);
			_elementManager.addElement<ParallaxAnimatedPooledElement>(shipElement);
			_active[0] = shipElement;
		}

		if (_spawnHighway) {
			_spawnHighway = false;
			Debug.Log("sdasdasd");
			ParallaxAnimatedPooledElement hElement = _specialPool.getNext() as ParallaxAnimatedPooledElement;
			hElement.camera = _camera;
			hElement.worldSpeed = worldSpeed;
			hElement.reset();
			hElement.spawn(_rightEdge * 3.0f, 60.0f, 44.0f, "none", 0.075f, 1.0f);
			// The highway is assembled from child parts at fixed offsets from its root.
			hElement.addElement<Element>(new Element(ASSET.space_highway_center, string.Empty, 0.0f, 0.0f, 10.0f));
			hElement.addElement<Element>(new Element(ASSET.space_highway_left, string.Empty, -64.0f, 144.0f, 9.0f));
			hElement.addElement<Element>(new Element(ASSET.space_highway_right_1, string.Empty, 482.0f, 95.0f, 9.0f));
			hElement.addElement<Element>(new Element(ASSET.space_highway_right_2, string.Empty, 993.0f, 138.0f, 9.0f));
			_elementManager.addElement<ParallaxAnimatedPooledElement>(hElement);
			_active[1] = hElement;
		}

		_modeTimer -= dt;
		if (_modeTimer <= 0.0f) {
			// Each mode lasts 2 to 4 seconds. The second draw is independent, so NONE has a 50%
			// chance and JUNK and DUST 25% each.
			_modeTimer = 2.0f + Random.value * 2.0f;
			if (Random.value < 0.5f) {
				_spawnMode = SIM_BG_MODE.NONE;
			} else if (Random.value < 0.5f) {
				_spawnMode = SIM_BG_MODE.JUNK;
			} else {
				_spawnMode = SIM_BG_MODE.DUST;
			}

			_modeSpawnY = (Random.value * -800.0f) - 300.0f;
		}

		_modeSpawnTimer -= dt;
		// NONE mode spawns nothing, and the 0.25 to 0.75 s interval is reset only when a spawn is
		// attempted.
		if (_modeSpawnTimer <= 0.0f && _spawnMode != SIM_BG_MODE.NONE) {
			_modeSpawnTimer = 0.25f + Random.value * 0.50f;
			// Takes the first free slot; if all 20 are full, nothing spawns this tick.
			for (int i = 0; i < _active.Length; ++i) {
				if (_active[i] == null) {
					ParallaxAnimatedPooledElement pe = _pool.getNext() as ParallaxAnimatedPooledElement;
					string id = string.Empty;
					switch (_spawnMode) {
					case SIM_BG_MODE.DUST:
						if (Random.value < 0.25f) {
							id = "sim_lax_bg_dust";
						} else {
							// RoundToInt of a value from 1 to 3 rounds halves to even: values
							// below 1.5 give 1, 1.5 to 2.5 give 2, and above 2.5 give 3, so 2
							// comes up half the time.
							id = "sim_lax_bg_meteroidStream" + Mathf.RoundToInt(Random.value * 2 + 1);
						}
						break;
					case SIM_BG_MODE.JUNK:
						if (Random.value < 0.25f) {
							id = "sim_lax_bg_dust";
						} else {
							id = "sim_lax_bg_debris_" + Mathf.RoundToInt(Random.value * 2 + 1);
						}
						break;
					}

					if (Random.value < 0.5f) {
						pe.renderable.scaleX *= -1.0f;
					}
					if (Random.value < 0.5f) {
						pe.renderable.scaleY *= -1.0f;
					}
					
					pe.camera = _camera;
					pe.worldSpeed = worldSpeed;
					pe.reset();
					// Subtracting a negative offset adds 0 to 25 units to _modeSpawnY.
					pe.spawn(_rightEdge, _modeSpawnY - (Random.value * -25.0f), 45.0f + Random.value * 5.0f, id, 0.0f, 0.0f);
					_elementManager.addElement<ParallaxAnimatedPooledElement>(pe);
					_active[i] = pe;
					break;
				}
			}
		}
		
		_spawnTimer -= dt;
		if (_spawnTimer <= 0.0f) {
			_spawnTimer = 3.0f + Random.value * 2.0f;
			for (int i = 0; i < _active.Length; ++i) {
				if (_active[i] == null) {
					ParallaxAnimatedPooledElement pe = _pool.getNext() as ParallaxAnimatedPooledElement;
					pe.camera = _camera;
					pe.worldSpeed = worldSpeed;
					pe.reset();
					// Generic pieces with an empty id, at a height between -1500 and 0, every 3 to
					// 5 seconds.
					pe.spawn(_rightEdge, Random.value * -1500.0f, 40.0f + Random.value * 10.0f, string.Empty, 0.0f, 0.0f);
					_elementManager.addElement<ParallaxAnimatedPooledElement>(pe);
					_active[i] = pe;
					break;
				}
			}
		}

		ParallaxAnimatedPooledElement paPooled;
		for (int i = 0; i < _active.Length; ++i) {
			if (_active[i] != null) {
				paPooled = _active[i];
				// render() runs after hiding so the hidden state is applied before the piece is
				// unregistered; nulling the slot lets a later spawn reuse it.
				if (paPooled.pos.x <= _leftEdge) {
					paPooled.renderable.visible = false;
					paPooled.active = false;
					paPooled.render();
					_elementManager.removeElement(paPooled);
					_active[i] = null;
				}
			}
		}
	}

	/// <summary>
	/// Unregisters and deactivates each tracked piece, then disposes both pools and drops every
	/// reference, so update must not run afterwards.
	/// </summary>
	public void dispose() {
		for (int i = 0; i < _active.Length; ++i) {
			if (_active[i] != null) {
				_elementManager.removeElement(_active[i]);
				_active[i].active = false;
				_active[i] = null;
			}
		}
		_active = null;
		_pool.dispose();
		_pool = null;
		_specialPool.dispose();
		_specialPool = null;
		_elementManager = null;
		_camera = null;
	}
}
