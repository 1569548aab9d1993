// Stand-in for UnityEngine.GameObject (Unity 4.x): name, layer, active state, components, Find.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> _components = new List<Component>();
		internal bool _activeSelf = true;
		internal bool _inScene;

		public int layer;

		public GameObject(string pName) : this(pName, true)
		{
		}
		internal GameObject(string pName, bool pInScene)
		{
			name = pName;
			_inScene = pInScene;
			if (pInScene)
			{
				EngineHost._objects.Add(this);
			}
			_Attach(new Transform());
		}

		#region properties
		public Transform transform
		{
			get { return (Transform)_components[0]; }
		}
		public bool activeSelf
		{
			get { return _activeSelf; }
		}
		public bool activeInHierarchy
		{
			get { return _activeSelf && (transform._parent == null || transform._parent.gameObject.activeInHierarchy); }
		}
		#endregion

		#region methods
		/// <summary>
		/// Matches the exact name only, so a path such as "Parent/Child" finds nothing here, unlike
		/// Unity, whose Find also accepts such paths.
		/// </summary>
		public static GameObject Find(string pName)
		{
			foreach (GameObject tObject in EngineHost._objects)
			{
				if (tObject.name == pName && !tObject._destroyed && tObject.activeInHierarchy)
				{
					return tObject;
				}
			}
			return null;
		}
		/// <summary>
		/// Activation sends no OnEnable here, unlike Unity, which calls OnEnable on the newly
		/// active scripts; only deactivation is announced, with OnDisable.
		/// </summary>
		public void SetActive(bool pValue)
		{
			if (activeInHierarchy && !pValue)
			{
				_SendDisable();
			}
			_activeSelf = pValue;
		}
		public T GetComponent<T>() where T : class
		{
			foreach (Component tComponent in _components)
			{
				if (tComponent is T)
				{
					return tComponent as T;
				}
			}
			return null;
		}
		public T[] GetComponents<T>() where T : class
		{
			List<T> tList = new List<T>();
			foreach (Component tComponent in _components)
			{
				if (tComponent is T)
				{
					tList.Add(tComponent as T);
				}
			}
			return tList.ToArray();
		}
		public T GetComponentInChildren<T>() where T : class
		{
			T[] tAll = GetComponentsInChildren<T>(false);
			return tAll.Length > 0 ? tAll[0] : null;
		}
		public T[] GetComponentsInChildren<T>() where T : class
		{
			return GetComponentsInChildren<T>(false);
		}
		public T[] GetComponentsInChildren<T>(bool pIncludeInactive) where T : class
		{
			List<T> tList = new List<T>();
			_Collect(tList, pIncludeInactive);
			return tList.ToArray();
		}
		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}
		/// <summary>
		/// Only Awake is sent and RequireComponent attributes are ignored in this stub, unlike
		/// Unity, which also calls OnEnable and adds the required components.
		/// </summary>
		public Component AddComponent(Type pType)
		{
			Component tComponent = (Component)Activator.CreateInstance(pType);
			_Attach(tComponent);
			if (_inScene && tComponent is MonoBehaviour)
			{
				((MonoBehaviour)tComponent)._Message("Awake", null);
			}
			return tComponent;
		}
		public void SendMessage(string pMethodName)
		{
			SendMessage(pMethodName, null);
		}
		public void SendMessage(string pMethodName, object pValue)
		{
			foreach (Component tComponent in _components.ToArray())
			{
				if (tComponent is MonoBehaviour)
				{
					((MonoBehaviour)tComponent)._Message(pMethodName, pValue);
				}
			}
		}
		#endregion

		#region internals
		internal void _Attach(Component pComponent)
		{
			pComponent._gameObject = this;
			pComponent._destroyed = false;
			if (pComponent is MonoBehaviour)
			{
				((MonoBehaviour)pComponent)._started = false;
			}
			_components.Add(pComponent);
			if (_inScene)
			{
				EngineHost._components.Add(pComponent);
			}
		}
		private void _Collect<T>(List<T> pList, bool pIncludeInactive) where T : class
		{
			if (!pIncludeInactive && !activeInHierarchy)
			{
				return;
			}
			pList.AddRange(GetComponents<T>());
			foreach (Transform tChild in transform._children)
			{
				tChild.gameObject._Collect(pList, pIncludeInactive);
			}
		}
		private void _SendDisable()
		{
			foreach (MonoBehaviour tBehaviour in GetComponentsInChildren<MonoBehaviour>(false))
			{
				tBehaviour._Message("OnDisable", null);
			}
			// A disabled Animator drops its state, as Unity's does.
			foreach (Animator tAnimator in GetComponentsInChildren<Animator>(false))
			{
				tAnimator._state = null;
			}
		}
		internal override void _DestroyNow()
		{
			if (_destroyed)
			{
				return;
			}
			if (activeInHierarchy)
			{
				_SendDisable();
			}
			foreach (Transform tChild in transform._children.ToArray())
			{
				tChild.gameObject._DestroyNow();
			}
			foreach (Component tComponent in _components)
			{
				tComponent._destroyed = true;
			}
			if (transform._parent != null)
			{
				transform._parent._children.Remove(transform);
			}
			_destroyed = true;
		}
		#endregion
	}
}
