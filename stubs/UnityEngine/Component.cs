// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour (Unity 4.x): components of a
// GameObject, message methods found by name, coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject _gameObject;

		public GameObject gameObject
		{
			get { return _gameObject; }
		}
		public Transform transform
		{
			get { return _gameObject.transform; }
		}
		public Renderer renderer
		{
			get { return GetComponent<Renderer>(); }
		}
		public T GetComponent<T>() where T : class
		{
			return _gameObject.GetComponent<T>();
		}
		public void SendMessage(string pMethodName)
		{
			_gameObject.SendMessage(pMethodName, null);
		}
		public void SendMessage(string pMethodName, object pValue)
		{
			_gameObject.SendMessage(pMethodName, pValue);
		}
		/// <summary>
		/// No OnDisable or OnDestroy is sent here, unlike Unity, which calls both on a destroyed
		/// script.
		/// </summary>
		internal override void _DestroyNow()
		{
			_gameObject._components.Remove(this);
			_destroyed = true;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		private static Dictionary<string, MethodInfo> _methods = new Dictionary<string, MethodInfo>();

		internal bool _started;

		public void StartCoroutine(IEnumerator pRoutine)
		{
			Stack<IEnumerator> tStack = new Stack<IEnumerator>();
			tStack.Push(pRoutine);
			if (EngineHost._StepCoroutine(tStack))
			{
				EngineHost._coroutines.Add(new KeyValuePair<MonoBehaviour, Stack<IEnumerator>>(this, tStack));
			}
		}

		//--------------------------------------------------------------------------------------------
		// Calls the named method (private or public, on this class or a base) if it exists, passing
		// pValue when the method takes one parameter.
		//--------------------------------------------------------------------------------------------
		internal void _Message(string pName, object pValue)
		{
			Type tType = GetType();
			string tKey = tType.FullName + ":" + pName;
			MethodInfo tMethod;
			if (!_methods.TryGetValue(tKey, out tMethod))
			{
				for (Type tSearch = tType; tMethod == null && tSearch != typeof(MonoBehaviour); tSearch = tSearch.BaseType)
				{
					foreach (MethodInfo tCandidate in tSearch.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
					{
						if (tCandidate.Name == pName && tCandidate.GetParameters().Length <= 1)
						{
							tMethod = tCandidate;
							break;
						}
					}
				}
				_methods[tKey] = tMethod;
			}
			if (tMethod != null)
			{
				// Exceptions from the called method propagate unwrapped, out of EngineHost.Step
				// for Start and Update, unlike Unity, which logs them and goes on with the other
				// scripts.
				tMethod.Invoke(this, BindingFlags.DoNotWrapExceptions, null, tMethod.GetParameters().Length == 0 ? null : new object[] { pValue }, null);
			}
		}
	}
}
