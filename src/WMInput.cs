using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Turns keys, axes, virtual codes and pointers into per-frame DOWN and UP events. Inputs must be
/// registered and then baked before update runs.
/// </summary>
public class WMInput
{
	public delegate void EventInputListener(INPUT_TYPE pInput, INPUT_PHASE pPhase, WMPointer pPointer);
	public event EventInputListener inputEvent;

	/// <summary>
	/// Touch ids are fingerId strings, so this value must differ from any touch id.
	/// </summary>
	private const string _DEFAULT_POINTER = "def"; //This _CANNOT_ be 'Touch0'
	private const string _CONSTANT_TOUCH = "const";

	private INPUT_TYPE[] _inputs;

	//Tracking whether or not the input is down at the given moment
	private Dictionary<INPUT_TYPE, bool> _inputDown;

	//Test whether or not the input is a new press (only works on inputs that support it)
	private Dictionary<INPUT_TYPE, bool> _inputFresh;

	//The keycodes registered to an Input
	private Dictionary<INPUT_TYPE, KeyCode[]> _keyCodes;

	//The Axes registered to an input
	private Dictionary<INPUT_TYPE, AxisTracker[]> _axis;

	//Virtual Codes registered to an Input
	private Dictionary<INPUT_TYPE, INPUT_TYPE[]> _virtualCodes;

	//This stores the Inputs temporarily for when we bake
	private List<INPUT_TYPE> _tempInputs;

	//This tracks whether or not a given keycode is down
	private Dictionary<KeyCode, bool> _keyDown;

	//This tracks whether or not a given Virtual Code is down
	private Dictionary<INPUT_TYPE, bool> _virtualDown;

	//Tracker for either the left mouse button or touch '0'
	private WMPointer _pointer;

	//List of touches being tracking
	private Dictionary<string, WMPointer> _touchList;
	/// <summary>
	/// Fixed 15 slots; more pointers ending in one frame would overrun it.
	/// </summary>
	private string[] _touchRemoval;
	private int _removalIndex;

	//Tracker for last mouse position
	private Vector3 _lastMousePosition;

	//Test for whether or not this is a multitouch device
	private bool _multiTouchAvail;

	//After we remove a pointer, this is a tmp place to store the next free _index
	private int _searchIndex;
	private bool _searchFound;

	//Whether or not inputs are baked, this blocks off case where AxisTrackers are added after
	private bool _baked;

	public WMInput()
	{
		_multiTouchAvail = Input.multiTouchEnabled;
		// Touches also raise mouse events, so a touch drives both its own pointer and the default
		// pointer.
		Input.simulateMouseWithTouches = true;

		inputEvent = null;

		_tempInputs = new List<INPUT_TYPE>();
		_inputDown = new Dictionary<INPUT_TYPE, bool>();
		_inputFresh = new Dictionary<INPUT_TYPE, bool>();
		_keyCodes = new Dictionary<INPUT_TYPE, KeyCode[]>();
		_axis = new Dictionary<INPUT_TYPE, AxisTracker[]>();
		_virtualCodes = new Dictionary<INPUT_TYPE, INPUT_TYPE[]>();
		_keyDown = new Dictionary<KeyCode, bool>();
		_virtualDown = new Dictionary<INPUT_TYPE, bool>();

		_touchList = new Dictionary<string, WMPointer>();
		_touchRemoval = new string[15]; //Don't need this many, but just in case...
		_removalIndex = 0;

		_lastMousePosition = new Vector3();

		_baked = false;

		// The mouse input is always registered, so even an empty setup has one entry.
		registerInput(INPUT_TYPE.INPUT_MOUSE);
		_pointer = new WMPointer(_DEFAULT_POINTER, 0);
	}

	public void update(float dt)
	{
		//Keyboard input
		foreach(KeyCode[] keyCodes in _keyCodes.Values)
		foreach(KeyCode k in keyCodes)
		{
			if(Input.GetKeyDown(k))
			{
				_onKeyDown(k);
			}

			if (Input.GetKeyUp(k))
			{
				_onKeyUp(k);
			}
		}

		//Touch input
		foreach(Touch t in Input.touches)
		{
			if (t.phase == TouchPhase.Began)
			{
				_onPointerDown(t.position.x, t.position.y, t.fingerId.ToString());
			}

			if (t.phase == TouchPhase.Moved)
			{
				_onPointerMove(t.position.x, t.position.y, t.fingerId.ToString());
			}

			if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
			{
				_onPointerUp(t.position.x, t.position.y, t.fingerId.ToString());
			}
		}

		if (Input.GetMouseButtonDown(0))
		{
			_onPointerDown(Input.mousePosition.x, Input.mousePosition.y, _DEFAULT_POINTER);
		}
		else if (Input.GetMouseButtonUp(0))
		{
			_onPointerUp(Input.mousePosition.x, Input.mousePosition.y, _DEFAULT_POINTER);
		}
		else if (_lastMousePosition != Input.mousePosition)
		{
			_onPointerMove(Input.mousePosition.x, Input.mousePosition.y, _DEFAULT_POINTER);
		}

		_lastMousePosition = Input.mousePosition;

		// _inputs exists only after bakeInputs; calling update earlier throws.
		foreach(INPUT_TYPE type in _inputs)
		{
			if (type == INPUT_TYPE.INPUT_NONE) continue;

			//Reset fresh test
			_inputFresh[type] = false;

			if (_inputDown[type])
			{
				if (!_isInputDown(type))
				{
					_inputDown[type] = false;
					_fireEvent(type, INPUT_PHASE.UP);
				}
			}
			else
			{
				if (_isInputDown(type))
				{
					_inputDown[type] = true;
					_inputFresh[type] = true;
					_fireEvent(type, INPUT_PHASE.DOWN);
				}
			}
		}

		_pointer.update(dt);
		foreach(WMPointer p in _touchList.Values)
		{
			// Pointers that ended are disposed one frame later, so listeners can still read them.
			if (p.phase == INPUT_PHASE.UP)
			{
				_touchRemoval[_removalIndex] = p.id;
				_removalIndex ++;
			}
			else
			{
				p.update(dt);
			}
		}

		//Clean up any up phases
		while(_removalIndex > 0)
		{
			_removalIndex --;
			_touchList[_touchRemoval[_removalIndex]].dispose();
			_touchList.Remove(_touchRemoval[_removalIndex]);
		}
	}

	private void _fireEvent(INPUT_TYPE pId, INPUT_PHASE pPhase, WMPointer pPointer = null)
	{
		if (inputEvent != null) inputEvent(pId, pPhase, pPointer);
	}

	public WMPointer pointer { get { return _pointer; }}

	public Dictionary<string, WMPointer> multiTouch { get { return _touchList; }}
	public bool multiTouchAvailable { get { return _multiTouchAvail; }}

	public void registerInput(INPUT_TYPE pInput, params KeyCode[] pKeys)
	{
		if (_baked)
		{
			throw new WMInputException("[WMInput](registerInput) Cannot register another input, input arrays have been baked.");
		}

		_initInput(pInput);

		// Registering the same input again replaces its keys instead of adding to them.
		_keyCodes[pInput] = pKeys;
		foreach(KeyCode k in pKeys)
		{
			if (!_keyDown.ContainsKey(k)) _keyDown.Add(k, false);
		}
	}

	public void registerInputAxis(INPUT_TYPE pInput, params AxisTracker[] pAxis)
	{
		if (_baked)
		{
			throw new WMInputException("[WMInput](registerInputAxis) Cannot register another input, input arrays have been baked.");
		}

		_initInput(pInput);

		_axis[pInput] = pAxis;
	}

	public void registerInputVirtual(INPUT_TYPE pInput, params INPUT_TYPE[] pVirtual)
	{
		if (_baked)
		{
			throw new WMInputException("[WMInput](registerInputVirtual) Cannot register another input, input arrays have been baked.");
		}

		_initInput(pInput);

		_virtualCodes[pInput] = pVirtual;
		foreach(INPUT_TYPE v in pVirtual)
		{
			setVirtual(v, false);
		}
	}

	private void _initInput(INPUT_TYPE pInput)
	{
		// Registering an input twice keeps its first place in the order.
		if (_inputDown.ContainsKey(pInput)) return;

		_tempInputs.Add(pInput);

		_inputDown.Add(pInput, false);
		_inputFresh.Add(pInput, false);
		_keyCodes.Add(pInput, new KeyCode[]{});
		_virtualCodes.Add(pInput, new INPUT_TYPE[]{});
		_axis.Add(pInput, new AxisTracker[]{});
	}

	//Locks you in to have no more Inputs or anything added to it, only then can you do certain operations on it.
	public void bakeInputs()
	{
		_baked = true;

		_inputs = new INPUT_TYPE[_tempInputs.Count];
		for(int i = 0; i < _inputs.Length; i++)
			_inputs[i] = _tempInputs[i];

		_tempInputs = null;
	}

	public bool getAnyInput()
	{
		foreach(bool b in _inputDown.Values)
			if (b) return true;

		return false;
	}

	public bool getInput(INPUT_TYPE pKey)
	{
		// Throws for an input that was never registered.
		return _inputDown[pKey];
	}

	public bool getInputFresh(INPUT_TYPE pKey)
	{
		return _inputFresh[pKey];
	}

	private void _onKeyDown(KeyCode pKey)
	{
		_keyDown[pKey] = true;
	}

	private void _onKeyUp(KeyCode pKey)
	{
		_keyDown[pKey] = false;
	}

	//Methods used for virtual inputs, calls this AND INPUT UP/DOWN EVENTS
	public void onVirtualDown(INPUT_TYPE pId)
	{
		if (_virtualDown.ContainsKey(pId)) _virtualDown[pId] = true;
	}

	public void onVirtualUp(INPUT_TYPE pId)
	{
		if (_virtualDown.ContainsKey(pId)) _virtualDown[pId] = false;
	}

	public void setVirtual(INPUT_TYPE pVirtual, bool pDown)
	{
		_virtualDown[pVirtual] = pDown;
	}

	public bool getVirtual(INPUT_TYPE pVirtual)
	{
		return _virtualDown[pVirtual];
	}

	private bool _isInputDown(INPUT_TYPE pInput)
	{
		foreach(KeyCode k in _keyCodes[pInput])
		{
			if (_keyDown[k])
				return true;
		}

		foreach(AxisTracker a in _axis[pInput])
		{
			if (a.isActive)
				return true;
		}

		foreach(INPUT_TYPE b in _virtualCodes[pInput])
		{
			if (_virtualDown[b])
				return true;
		}

		return false;
	}

	private void _onPointerDown(float pX, float pY, string pId)
	{
		WMPointer p = null;

		if (pId == _DEFAULT_POINTER)
		{
			p = _pointer;
		}
		else
		{
			//Find next index
			_searchIndex = 0;
			_searchFound = false;
			while(!_searchFound)
			{
				_searchFound = true;
				foreach(WMPointer w in _touchList.Values)
				{
					if (_searchIndex == w.index)
					{
						_searchIndex ++;
						_searchFound = false;
						break;
					}
				}
			}

			p = new WMPointer(pId, _searchIndex);
			if (_touchList.ContainsKey(p.id))
				_touchList[p.id] = p;
			else
				_touchList.Add(p.id, p);
		}

		// Y is flipped so the origin is the top-left corner.
		p.begin(pX, Screen.height - pY);
		_fireEvent(INPUT_TYPE.INPUT_MOUSE, INPUT_PHASE.DOWN, p);
		p = null;

		// Without multitouch, a "const" touch mirrors the default pointer so code reading
		// multiTouch still sees a touch.
		if (!_multiTouchAvail)
		{
			p = new WMPointer(_CONSTANT_TOUCH, 0);
			p.begin(_pointer.currentPos.x, _pointer.currentPos.y);

			if (!_touchList.ContainsKey(_CONSTANT_TOUCH))
				_touchList.Add(_CONSTANT_TOUCH, p);
			else
				_touchList[_CONSTANT_TOUCH] = p;

			p = null;
		}
	}

	private void _onPointerMove(float pX, float pY, string pId)
	{
		WMPointer p = null;

		if (pId == _DEFAULT_POINTER)
		{
			p = _pointer;
		}
		else
		{
			// Throws if a move arrives for a finger whose down was not seen.
			p = _touchList[pId];
		}

		p.move(pX, Screen.height - pY);
		_fireEvent(INPUT_TYPE.INPUT_MOUSE, INPUT_PHASE.MOVE, p);
		p = null;

		if (!_multiTouchAvail && _touchList.ContainsKey(_CONSTANT_TOUCH))
		{
			_touchList[_CONSTANT_TOUCH].move(_pointer.currentPos.x, _pointer.currentPos.y);
		}
	}

	private void _onPointerUp(float pX, float pY, string pId)
	{
		WMPointer p = null;

		if (pId == _DEFAULT_POINTER)
		{
			p = _pointer;
		}
		else
		{
			p = _touchList[pId];
		}

		p.end(pX, Screen.height - pY);
		_fireEvent(INPUT_TYPE.INPUT_MOUSE, INPUT_PHASE.UP, p);
		p = null;

		if (!_multiTouchAvail && _touchList.ContainsKey(_CONSTANT_TOUCH))
		{
			_touchList[_CONSTANT_TOUCH].end(_pointer.currentPos.x, _pointer.currentPos.y);
		}
	}
}

/// <summary>
/// Active while the raw axis is strictly below zero, or with pLessThan false strictly above it;
/// zero is never active.
/// </summary>
public class AxisTracker
{
	private string _axis;
	private bool _less;

	public AxisTracker(string pAxis, bool pLessThan)
	{
		_axis = pAxis;
		_less = pLessThan;
	}

	public static AxisTracker make(string pAxis, bool pLessThan)
	{
		return new AxisTracker(pAxis, pLessThan);
	}

	public string axis { get { return _axis; }}
	public bool isActive
	{
		get
		{
			if (_less && Input.GetAxisRaw(_axis) < 0f)
				return true;

			if (!_less && Input.GetAxisRaw(_axis) > 0f)
				return true;

			return false;
		}
	}

	public float getRawData { get { return Input.GetAxisRaw(_axis); }}
}
