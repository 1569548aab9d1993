// Stand-in for UnityEngine.Input (Unity 4.x) as a device the host feeds through EngineHost: keys
// and the mouse button give one-frame edges, the mouse has a position, there are no touches.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Escape = 27,
		Space = 32,
		Comma = 44,
		Period = 46,
		Alpha0 = 48,
		Alpha1 = 49,
		Alpha2 = 50,
		Alpha3 = 51,
		Alpha4 = 52,
		Alpha5 = 53,
		Alpha6 = 54,
		Alpha7 = 55,
		Alpha8 = 56,
		Alpha9 = 57,
		Semicolon = 59,
		LeftBracket = 91,
		RightBracket = 93,
		BackQuote = 96,
		A = 97,
		D = 100,
		E = 101,
		F = 102,
		G = 103,
		H = 104,
		J = 106,
		O = 111,
		P = 112,
		Q = 113,
		R = 114,
		S = 115,
		T = 116,
		U = 117,
		W = 119,
		Y = 121,
		Z = 122,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
		RightShift = 303,
		LeftShift = 304,
		RightControl = 305,
		LeftControl = 306
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static HashSet<KeyCode> _keysDown = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> _keysUp = new HashSet<KeyCode>();
		internal static bool _mouseDown;
		internal static bool _mouseUp;

		public static bool multiTouchEnabled;
		public static bool simulateMouseWithTouches;
		public static Vector3 mousePosition { get; internal set; }

		public static Touch[] touches
		{
			get { return new Touch[0]; }
		}
		public static bool GetKeyDown(KeyCode pKey)
		{
			return _keysDown.Contains(pKey);
		}
		public static bool GetKeyUp(KeyCode pKey)
		{
			return _keysUp.Contains(pKey);
		}
		public static bool GetMouseButtonDown(int pButton)
		{
			// Buttons other than 0 always give false here, unlike Unity, which reports the right
			// and middle buttons.
			return pButton == 0 && _mouseDown;
		}
		public static bool GetMouseButtonUp(int pButton)
		{
			return pButton == 0 && _mouseUp;
		}
		public static float GetAxisRaw(string pAxisName)
		{
			// Any axis name gives 0 here, unlike Unity, which reads the axis and throws for an
			// unknown name.
			return 0;
		}
	}
}
