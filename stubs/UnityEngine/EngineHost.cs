// Stand-in only (no Unity counterpart): the engine's player loop and device side, driven by the
// host and the tests. One Step is one frame.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal static List<GameObject> _objects = new List<GameObject>();
		internal static List<Component> _components = new List<Component>();
		internal static List<Object> _pendingDestroy = new List<Object>();
		internal static List<KeyValuePair<MonoBehaviour, Stack<IEnumerator>>> _coroutines = new List<KeyValuePair<MonoBehaviour, Stack<IEnumerator>>>();
		internal static List<string> _levels = new List<string>();

		private static List<KeyCode> _fedDown = new List<KeyCode>();
		private static List<KeyCode> _fedUp = new List<KeyCode>();
		private static bool _fedMouseDown;
		private static bool _fedMouseUp;

		public static bool quitRequested { get; internal set; }
		public static string dataPath { get; set; } = System.IO.Path.Combine(AppContext.BaseDirectory, "PersistentData");
		public static string resourcesPath { get; set; } = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources");

		static EngineHost()
		{
			SetScreen(960, 560);
		}

		#region frame
		//--------------------------------------------------------------------------------------------
		// One frame: time, input edges, pending Starts, Updates (creation order), coroutines,
		// Animators and AudioSources, then what was destroyed.
		//--------------------------------------------------------------------------------------------
		public static void Step(float pDeltaTime)
		{
			Time.deltaTime = pDeltaTime * Time.timeScale;
			Time.realtimeSinceStartup += pDeltaTime;

			Input._keysDown = new HashSet<KeyCode>(_fedDown);
			Input._keysUp = new HashSet<KeyCode>(_fedUp);
			Input._mouseDown = _fedMouseDown;
			Input._mouseUp = _fedMouseUp;
			_fedDown.Clear();
			_fedUp.Clear();
			_fedMouseDown = _fedMouseUp = false;

			Component[] tComponents = _components.ToArray();
			foreach (Component tComponent in tComponents)
			{
				MonoBehaviour tBehaviour = tComponent as MonoBehaviour;
				if (_IsRunning(tBehaviour) && !tBehaviour._started)
				{
					tBehaviour._started = true;
					tBehaviour._Message("Start", null);
				}
			}
			foreach (Component tComponent in tComponents)
			{
				MonoBehaviour tBehaviour = tComponent as MonoBehaviour;
				if (_IsRunning(tBehaviour) && tBehaviour._started)
				{
					// Only Start and Update are sent each frame in this stub; Unity also calls
					// FixedUpdate, LateUpdate and OnGUI on running scripts.
					tBehaviour._Message("Update", null);
				}
			}

			foreach (KeyValuePair<MonoBehaviour, Stack<IEnumerator>> tRoutine in _coroutines.ToArray())
			{
				// A coroutine ends here only when its MonoBehaviour is destroyed or the routine
				// finishes, unlike Unity, which also stops a script's coroutines when its
				// GameObject is deactivated.
				if (tRoutine.Key == null || !_StepCoroutine(tRoutine.Value))
				{
					_coroutines.Remove(tRoutine);
				}
			}

			foreach (Component tComponent in _components.ToArray())
			{
				if (tComponent is Animator && _IsRunning((Behaviour)tComponent))
				{
					((Animator)tComponent)._Step(Time.deltaTime);
				}
				else if (tComponent is AudioSource && tComponent != null)
				{
					((AudioSource)tComponent)._Step(pDeltaTime);
				}
			}

			foreach (Object tObject in _pendingDestroy.ToArray())
			{
				tObject._DestroyNow();
			}
			_pendingDestroy.Clear();
			_objects.RemoveAll(o => o._destroyed);
			_components.RemoveAll(c => c._destroyed);
		}

		// Steps the innermost routine once; false when the whole routine has ended.
		internal static bool _StepCoroutine(Stack<IEnumerator> pStack)
		{
			while (pStack.Count > 0)
			{
				IEnumerator tTop = pStack.Peek();
				if (!tTop.MoveNext())
				{
					pStack.Pop();
					continue;
				}
				if (tTop.Current is IEnumerator)
				{
					pStack.Push((IEnumerator)tTop.Current);
					continue;
				}
				// Any yielded value that is not an IEnumerator resumes on the next Step here,
				// whereas Unity waits out yield instructions such as WaitForSeconds.
				return true;
			}
			return false;
		}
		private static bool _IsRunning(Behaviour pBehaviour)
		{
			return pBehaviour != null && pBehaviour.enabled && pBehaviour.gameObject.activeInHierarchy;
		}
		#endregion

		#region device
		public static void SetScreen(int pWidth, int pHeight)
		{
			Screen.width = pWidth;
			Screen.height = pHeight;
		}
		public static void KeyDown(KeyCode pKey)
		{
			_fedDown.Add(pKey);
		}
		public static void KeyUp(KeyCode pKey)
		{
			_fedUp.Add(pKey);
		}
		public static void MouseMove(float pX, float pY)
		{
			Input.mousePosition = new Vector3(pX, pY, 0);
		}
		public static void MouseDown()
		{
			_fedMouseDown = true;
		}
		public static void MouseUp()
		{
			_fedMouseUp = true;
		}
		public static void Focus(bool pFocus)
		{
			_SendToAll("OnApplicationFocus", pFocus);
		}
		public static void Pause(bool pPaused)
		{
			_SendToAll("OnApplicationPause", pPaused);
		}
		public static IEnumerable<GameObject> AllObjects()
		{
			return _objects.FindAll(o => o != null);
		}
		internal static void _SendToAll(string pMessage, object pValue)
		{
			foreach (Component tComponent in _components.ToArray())
			{
				if (_IsRunning(tComponent as MonoBehaviour))
				{
					((MonoBehaviour)tComponent)._Message(pMessage, pValue);
				}
			}
		}
		#endregion

		// For tests: a fresh engine, keeping the paths and the PlayerPrefs file.
		public static void Reset()
		{
			foreach (GameObject tObject in _objects)
			{
				tObject._destroyed = true;
			}
			foreach (Component tComponent in _components)
			{
				tComponent._destroyed = true;
			}
			_objects.Clear();
			_components.Clear();
			_pendingDestroy.Clear();
			_coroutines.Clear();
			_levels.Clear();
			Time.deltaTime = 0;
			Time.timeScale = 1;
			Time.realtimeSinceStartup = 0;
			Input._keysDown.Clear();
			Input._keysUp.Clear();
			Input._mouseDown = Input._mouseUp = false;
			Input.mousePosition = Vector3.zero;
			_fedDown.Clear();
			_fedUp.Clear();
			_fedMouseDown = _fedMouseUp = false;
			quitRequested = false;
			PlayerPrefs._values = null;
			Random.seed = Environment.TickCount;
		}
	}
}
