// Stand-in for UnityEngine.Resources, TextAsset, AsyncOperation, WWW and AssetBundle (Unity 4.x).
// Resources reads the Resources/ folder next to the game: <path>.xml/.txt is a TextAsset,
// <path>.prefab a GameObject in the plain text format below; a prefab path with no file gives the
// blank placeholder (one SpriteRenderer of the placeholder size).
//
//   # comment
//   [ComponentTypeName]
//   fieldName=value
//
// Values: string, int, float, bool, enum by name, comma lists for arrays/Lists and vectors, engine
// objects (Material, Shader, Texture) by name, AudioClips as name:lengthSeconds.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Each path is loaded once and the same object is given back after that. A .xml or .txt beats
	/// a .prefab of the same path unless a GameObject is asked for. A GameObject path with no file
	/// gets the placeholder, where Unity gives null.
	/// </summary>
	public class TextAsset : Object
	{
		public string text;
	}

	public class AsyncOperation
	{
		public float progress = 1;
		public bool allowSceneActivation = true;
	}

	public class AssetBundle : Object
	{
		public Object Load(string pName, Type pType)
		{
			// Always null here; Unity's AssetBundle.Load returns the named asset.
			return null;
		}
		public void Unload(bool pUnloadAllLoadedObjects)
		{
		}
	}

	public class WWW : IDisposable
	{
		public string error;
		public AssetBundle assetBundle;

		public WWW(string pUrl)
		{
			// Nothing is fetched: error is set at once and assetBundle stays null, where Unity's
			// WWW downloads the URL.
			error = "no network here: " + pUrl;
		}
		public void Dispose()
		{
		}
	}

	public static class Resources
	{
		private static Dictionary<string, Object> _loaded = new Dictionary<string, Object>();

		public static T Load<T>(string pPath) where T : Object
		{
			return _Load(pPath, typeof(T)) as T;
		}
		public static Object Load(string pPath)
		{
			return _Load(pPath, typeof(Object));
		}
		public static T[] LoadAll<T>(string pPath) where T : Object
		{
			List<T> tList = new List<T>();
			string tFolder = Path.Combine(EngineHost.resourcesPath, pPath);
			if (Directory.Exists(tFolder))
			{
				foreach (string tFile in Directory.GetFiles(tFolder))
				{
					T tAsset = Load<T>(Path.Combine(pPath, Path.GetFileNameWithoutExtension(tFile)));
					if (tAsset != null)
					{
						tList.Add(tAsset);
					}
				}
			}
			return tList.ToArray();
		}
		public static AsyncOperation UnloadUnusedAssets()
		{
			// Nothing is unloaded; the operation comes back already at progress 1.
			return new AsyncOperation();
		}
		public static void UnloadAsset(Object pAsset)
		{
		}

		#region loading
		//--------------------------------------------------------------------------------------------
		// Loaded assets are kept, so each path gives the same template. The placeholder is made only
		// when a GameObject is asked for.
		//--------------------------------------------------------------------------------------------
		private static Object _Load(string pPath, Type pType)
		{
			string tFile = Path.Combine(EngineHost.resourcesPath, pPath);
			Object tAsset;
			if (pType != typeof(GameObject) && (File.Exists(tFile + ".xml") || File.Exists(tFile + ".txt")))
			{
				if (!_loaded.TryGetValue(pPath + ".txt", out tAsset))
				{
					tAsset = new TextAsset { name = Path.GetFileName(pPath), text = File.ReadAllText(File.Exists(tFile + ".xml") ? tFile + ".xml" : tFile + ".txt") };
					_loaded[pPath + ".txt"] = tAsset;
				}
				return tAsset;
			}
			if (pType == typeof(TextAsset) || (pType != typeof(GameObject) && !File.Exists(tFile + ".prefab")))
			{
				return null;
			}
			if (!_loaded.TryGetValue(pPath + ".prefab", out tAsset))
			{
				tAsset = File.Exists(tFile + ".prefab") ? _ReadPrefab(Path.GetFileName(pPath), File.ReadAllLines(tFile + ".prefab")) : _Placeholder(Path.GetFileName(pPath));
				_loaded[pPath + ".prefab"] = tAsset;
			}
			return tAsset;
		}
		private static GameObject _Placeholder(string pName)
		{
			GameObject tObject = new GameObject(pName, false);
			tObject.AddComponent<SpriteRenderer>();
			return tObject;
		}
		private static GameObject _ReadPrefab(string pName, string[] pLines)
		{
			GameObject tObject = new GameObject(pName, false);
			Component tComponent = null;
			foreach (string tRawLine in pLines)
			{
				string tLine = tRawLine.Trim();
				if (tLine.Length == 0 || tLine.StartsWith("#"))
				{
					continue;
				}
				if (tLine.StartsWith("["))
				{
					tComponent = tObject.AddComponent(_FindType(tLine.Substring(1, tLine.Length - 2)));
					continue;
				}
				int tEquals = tLine.IndexOf('=');
				string tKey = tLine.Substring(0, tEquals).Trim();
				string tValue = tLine.Substring(tEquals + 1).Trim();
				Type tType = tComponent.GetType();
				FieldInfo tField = tType.GetField(tKey);
				if (tField != null)
				{
					tField.SetValue(tComponent, _Parse(tField.FieldType, tValue));
				}
				else
				{
					PropertyInfo tProperty = tType.GetProperty(tKey);
					tProperty.SetValue(tComponent, _Parse(tProperty.PropertyType, tValue));
				}
			}
			return tObject;
		}
		private static Type _FindType(string pName)
		{
			foreach (Assembly tAssembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				foreach (Type tType in tAssembly.GetTypes())
				{
					if (tType.Name == pName && typeof(Component).IsAssignableFrom(tType))
					{
						return tType;
					}
				}
			}
			throw new Exception("[Resources](_FindType) No component type named '" + pName + "'");
		}
		private static object _Parse(Type pType, string pValue)
		{
			if (pType == typeof(string))
			{
				return pValue;
			}
			if (pType.IsEnum)
			{
				return Enum.Parse(pType, pValue);
			}
			if (pType == typeof(AudioClip))
			{
				string[] tParts = pValue.Split(':');
				return new AudioClip(tParts[0].Trim(), tParts.Length > 1 ? float.Parse(tParts[1], CultureInfo.InvariantCulture) : 1);
			}
			if (typeof(Object).IsAssignableFrom(pType))
			{
				Object tObject = (Object)Activator.CreateInstance(pType, true);
				tObject.name = pValue;
				return tObject;
			}
			if (pType == typeof(Vector2) || pType == typeof(Vector3))
			{
				float[] tF = (float[])_Parse(typeof(float[]), pValue);
				return pType == typeof(Vector2) ? (object)new Vector2(tF[0], tF[1]) : new Vector3(tF[0], tF[1], tF[2]);
			}
			if (pType.IsArray || pType.IsGenericType)
			{
				Type tElement = pType.IsArray ? pType.GetElementType() : pType.GetGenericArguments()[0];
				string[] tItems = pValue.Length == 0 ? new string[0] : pValue.Split(',');
				IList tList = pType.IsArray ? (IList)Array.CreateInstance(tElement, tItems.Length) : (IList)Activator.CreateInstance(pType);
				for (int i = 0; i < tItems.Length; ++i)
				{
					object tItem = _Parse(tElement, tItems[i].Trim());
					if (pType.IsArray)
					{
						tList[i] = tItem;
					}
					else
					{
						tList.Add(tItem);
					}
				}
				return tList;
			}
			return Convert.ChangeType(pValue, pType, CultureInfo.InvariantCulture);
		}
		#endregion
	}
}
