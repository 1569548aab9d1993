// Stand-in for UnityEngine.Object (Unity 4.x): the base of every engine object, with Unity's
// null test for destroyed objects, Destroy (end of frame), Instantiate and DontDestroyOnLoad.
using System;
using System.Reflection;

namespace UnityEngine
{
	public enum HideFlags
	{
		None = 0,
		HideInHierarchy = 1,
		HideInInspector = 2,
		DontSave = 4,
		NotEditable = 8,
		HideAndDontSave = 13
	}

	public class Object
	{
		internal bool _destroyed;

		public string name { get; set; }
		public HideFlags hideFlags { get; set; }

		#region null semantics
		//--------------------------------------------------------------------------------------------
		// A destroyed object compares equal to null, as in Unity.
		//--------------------------------------------------------------------------------------------
		public static bool operator ==(Object pA, Object pB)
		{
			bool tANull = (object)pA == null || pA._destroyed;
			bool tBNull = (object)pB == null || pB._destroyed;
			if (tANull || tBNull)
			{
				return tANull && tBNull;
			}
			return ReferenceEquals(pA, pB);
		}
		public static bool operator !=(Object pA, Object pB)
		{
			return !(pA == pB);
		}
		public static implicit operator bool(Object pObject)
		{
			return pObject != null;
		}
		#endregion

		#region statics
		public static void Destroy(Object pObject)
		{
			if (pObject != null)
			{
				EngineHost._pendingDestroy.Add(pObject);
			}
		}
		public static void DestroyImmediate(Object pObject)
		{
			pObject._DestroyNow();
		}
		public static void DontDestroyOnLoad(Object pObject)
		{
			// Scenes are not unloaded here (the host builds the one scene), so nothing to keep.
		}
		public static Object Instantiate(Object pOriginal)
		{
			GameObject tCopy = _Clone((GameObject)pOriginal, null);
			foreach (MonoBehaviour tBehaviour in tCopy.GetComponentsInChildren<MonoBehaviour>(true))
			{
				tBehaviour._Message("Awake", null);
			}
			return tCopy;
		}
		#endregion

		#region internals
		internal virtual void _DestroyNow()
		{
			_destroyed = true;
		}

		//--------------------------------------------------------------------------------------------
		// Copies an object with its children into the scene. Engine components keep all their state;
		// the game's MonoBehaviours get their public fields, as Unity serializes them.
		//--------------------------------------------------------------------------------------------
		private static GameObject _Clone(GameObject pSource, Transform pParent)
		{
			GameObject tCopy = new GameObject(pParent == null ? pSource.name + "(Clone)" : pSource.name);
			tCopy.layer = pSource.layer;
			tCopy._activeSelf = pSource._activeSelf;
			Transform tTransform = tCopy.transform;
			tTransform._parent = pParent;
			if (pParent != null)
			{
				pParent._children.Add(tTransform);
			}
			tTransform.localPosition = pSource.transform.localPosition;
			tTransform.localRotation = pSource.transform.localRotation;
			tTransform.localScale = pSource.transform.localScale;
			foreach (Component tSource in pSource._components)
			{
				if (tSource is Transform)
				{
					continue;
				}
				Type tType = tSource.GetType();
				Component tComponent;
				if (tType.Assembly == typeof(Object).Assembly)
				{
					tComponent = (Component)tSource.MemberwiseClone();
				}
				else
				{
					tComponent = (Component)Activator.CreateInstance(tType);
					foreach (FieldInfo tField in tType.GetFields(BindingFlags.Public | BindingFlags.Instance))
					{
						tField.SetValue(tComponent, _CopyValue(tField.GetValue(tSource)));
					}
				}
				tCopy._Attach(tComponent);
			}
			foreach (Transform tChild in pSource.transform._children)
			{
				_Clone(tChild.gameObject, tTransform);
			}
			return tCopy;
		}

		// Arrays and lists are copied, as Unity's serialization copies them.
		private static object _CopyValue(object pValue)
		{
			if (pValue is Array)
			{
				return ((Array)pValue).Clone();
			}
			if (pValue is System.Collections.IList)
			{
				return Activator.CreateInstance(pValue.GetType(), pValue);
			}
			return pValue;
		}
		#endregion
	}
}
