/*
 * Loads asset bundles through a WMLoader, keeps them by id, and announces EVENT_ALL_LOAD_COMPLETE
 * once every requested load has finished. With staging on, loadAssetBundle only queues and counts
 * ids, and update drains the queue. Each finished load goes through _onLoadComplete, whether it
 * comes from the loader callback or from a short timer for an id that is already loaded.
 * Completion callbacks are added as event listeners and removed after the batch fires. The class
 * also reads Resources assets and text, saves and loads text files under
 * Application.persistentDataPath, and loads scenes.
 */
using UnityEngine;
using System.Collections.Generic;

public class WMAssetManager
{
	public delegate void LoadCallbackDelegate(string pId, string pUrl, AssetBundle pBundle, GameObject pObject);

	/// <summary>
	/// Upper bound on loads started by update that have not yet completed.
	/// </summary>
	private const int _FILES_LOADING_MAX = 2;
	private static bool _STAGE_LOADING = true;

	private WMTweener _tween;

	private List<string> _unloadBatch;
	private Dictionary<string, BundleAssetPair> _loadedAssets;

	private WMEventDispatcher _dispatcher;

	/// <summary>
	/// Running totals that are never reset: a batch is done when completions catch up with
	/// requests. For example, two requests complete at 2 of 2; a later request makes the target 3
	/// and needs one more completion.
	/// </summary>
	private int _filesLoaded;
	private int _filesToLoad;
	private WMLoader _loader;
	private WMEventDispatcher.EventDelegate _callback;
	private List<WMEventDispatcher.EventDelegate> _pendingCallbacks = new List<WMEventDispatcher.EventDelegate>();

	private List<string> _assetsToLoad;
	private int _filesLoadingCurrently;

	private WMManifest _manifest;

	public WMAssetManager()
	{
		GameObject rootContent = GameObject.Find("Root Content");
		GameObject loaderReference = GameObject.Instantiate(Resources.Load<GameObject>("Manifest/Loader")) as GameObject;
		if (loaderReference == null)
			throw new System.Exception("Cannot Create Loader! Did you build a Prefab Manifest?");

		_loader = loaderReference.GetComponent<WMLoader>();
		if (_loader == null)
			throw new System.Exception("Cannot find Loader Component! Did you build a Prefab Manifest?");

		// Needs a 'Root Content' object in the scene, since its transform becomes the loader's
		// parent.
		loaderReference.transform.parent = rootContent.transform;
		rootContent = null;
		loaderReference = null;

		if (WMUtils.isLowQualityDevice())
		{
			Debug.Log("[WMAssetManager](new) Using legacy shader.");
			_loader.spriteMaterial.shader = _loader.legacySpriteShader;
		}
		else
		{
			Debug.Log("[WMAssetManager](new) Using modern shader.");
			_loader.spriteMaterial.shader = _loader.modernSpriteShader;
		}

		_loadedAssets = new Dictionary<string, BundleAssetPair>();
		_unloadBatch = new List<string>();
		_dispatcher = new WMEventDispatcher();
		_tween = new WMTweener();
		_callback = null;

		_filesLoaded = 0;
		_filesToLoad = 0;
		_filesLoadingCurrently = 0;

		_assetsToLoad = new List<string>();

		_manifest = new WMManifest();
	}

	public WMEventDispatcher dispatcher { get { return _dispatcher; }}

	public void addAssetToUnloadBatch(string pAsset)
	{
		_unloadBatch.Add(pAsset);
	}

	public bool isAssetLoaded(string pId)
	{
		return _loadedAssets.ContainsKey(pId);
	}

	public void loadFromDependencies(List<string> pParams, WMEventDispatcher.EventDelegate pCallback = null)
	{
		// Only the first path carries the callback, because the completion event fires once for
		// all the loads and one listener is enough. A null callback is treated as already added.
		bool hasAddedCallback = false;
		if (pCallback == null) hasAddedCallback = true;

		foreach(string path in pParams)
		{
			if (!hasAddedCallback)
			{
				loadAssetBundle(path, pCallback);
				hasAddedCallback = true;
				continue;
			}
			
			loadAssetBundle(path);
		}
	}

	/// <summary>
	/// Appends each entry of pList that is not already in the result, keeps first-seen order and
	/// changes pResult in place. For example, pList {a, b, a} with pResult {b} gives {b, a}.
	/// </summary>
	public List<string> buildDependencyList(string[] pList, List<string> pResult = null)
	{
		List<string> retVal = null;
		if (pResult != null)
			retVal = pResult;
		else
			retVal = new List<string>();

		bool isValid;
		foreach(string s in pList)
		{
			isValid = true;
			foreach(string s1 in retVal)
			{
				if (s == s1)
				{
					isValid = false;
					continue;
				}
			}

			if (isValid) retVal.Add(s);
		}

		return retVal;
	}

	public void loadAssetBundle(string pId, WMEventDispatcher.EventDelegate pCallback = null)
	{
		// Counted even when the id is already loaded, since that path still completes through
		// _onLoadComplete.
		_filesToLoad ++;

		if (pCallback != null)
		{
			// A later non-null callback replaces this field; every registered callback is also kept
			// in a list so all of them are removed when the batch completes.
			_callback = pCallback;
			_pendingCallbacks.Add(pCallback);
			_dispatcher.addEventListener(EVENT.EVENT_ALL_LOAD_COMPLETE, _callback);
		}

		if (_STAGE_LOADING)
		{
			_assetsToLoad.Add(pId);
			return;
		}
		else
		{
			if (isAssetLoaded(pId))
			{
				_tween.timer(0.1f, 0f).onComplete(new WMTweenDef.TweenCompleteDelegate(_loadTimerComplete));
				return;
			}
			
			_loader.loadAsset(pId, new LoadCallbackDelegate(_onRecieveObject));
		}
	}

	public void update(float dt)
	{
		_tween.update(dt);

		// Starts at most one queued id per call. An already-loaded id still takes a slot until its
		// timer fires, which keeps this counter matched with the decrement in _onLoadComplete.
		if (_filesLoadingCurrently < _FILES_LOADING_MAX && _assetsToLoad.Count > 0)
		{
			if (isAssetLoaded(_assetsToLoad[0]))
			{
				_tween.timer(0.1f, 0f).onComplete(new WMTweenDef.TweenCompleteDelegate(_loadTimerComplete));
			}
			else
			{
				_loader.loadAsset(_assetsToLoad[0], new LoadCallbackDelegate(_onRecieveObject));
			}

			_assetsToLoad.RemoveAt(0);
			_filesLoadingCurrently ++;
		}
	}

	/// <summary>
	/// Registers an object that has no bundle and lets its first IBundleable component finish
	/// loading with the object's name. Dictionary.Add throws if the id is already taken.
	/// </summary>
	public void addCustomAsset(string pId, GameObject pObject)
	{
		BundleAssetPair container = new BundleAssetPair(null, pObject, pId);
		MonoBehaviour[] comps = pObject.GetComponents<MonoBehaviour>();
		foreach(MonoBehaviour mb in comps)
		{
			if (mb is IBundleable)
			{
				((mb as IBundleable)).finishLoad(pObject.name);
				break;
			}
		}

		_loadedAssets.Add(pId, container);
	}

	private void _loadTimerComplete(params object[] pParams)
	{
		_onLoadComplete();
	}
	
	private void _onRecieveObject(string pId, string pUrl, AssetBundle pBundle, GameObject pObject)
	{
		// The pair is stored under both the requested id and the url.
		BundleAssetPair container = new BundleAssetPair(pBundle, pObject, pId, pUrl);
		foreach(string s in container.ids)
		{
			// Every id of the container maps to the same pair, so unloading any one id removes
			// them all. A duplicate id is mapped to the newest pair.
			_loadedAssets[s] = container;
		}

		_onLoadComplete();
	}

	public void unloadAsset(string pId)
	{
		BundleAssetPair container = _loadedAssets[pId];
		foreach(string id in container.ids)
		{
			_loadedAssets.Remove(id);
		}

		container.unload();
		container = null;
	}

	/// <summary>
	/// An id listed twice, or two ids of the same pair, throws KeyNotFoundException on the second
	/// unload, because the first unload removed all of the pair's ids.
	/// </summary>
	public void unloadBatch()
	{
		foreach(string id in _unloadBatch)
		{
			unloadAsset(id);
		}

		_unloadBatch.Clear();
	}

	public bool hasAsset(string pId)
	{
		return _loader.containsAsset(pId);
	}

	public ASSET getFontEnum(FONT pFont)
	{
		return _manifest.fonts[pFont];
	}

	public GameObject getAssetEnum(ASSET pAsset)
	{
		return GameObject.Instantiate(Resources.Load<GameObject>(_manifest.paths[pAsset])) as GameObject;
	}

	/// <summary>
	/// Tries a path known to the loader, then the Resources folder by id, then loaded bundles. Only
	/// the first two return a new instance; the last returns the stored object itself.
	/// </summary>
	public GameObject getAsset(string pId)
	{
		if (_loader.containsAsset(pId))
		{
			return GameObject.Instantiate(Resources.Load<GameObject>(_loader.getAssetPath(pId))) as GameObject;
		}
		else if (Resources.Load(pId) != null) //Try Resources folder...
		{
			return GameObject.Instantiate(Resources.Load<GameObject>(pId)) as GameObject;
		}
		else
		{
			if (!isAssetLoaded(pId))
			{
				Debug.Log("[WMAssetManager](getAsset) Asset named '" + pId + "' is not loaded! Returning null!");
				return null;
			}

			return _loadedAssets[pId].loadedObject;
		}
	}

	public string loadResourceText(string pId)
	{
		if (Resources.Load(pId) != null)
		{
			return Resources.Load<TextAsset>(pId).text;
		}

		Debug.Log("[WMAssetManager](getText) No text file named '" + pId + "' in resources folder!");
		return string.Empty;
	}

	public string[] loadResourceTextFolder(string pPath)
	{
		TextAsset[] arr = Resources.LoadAll<TextAsset>(pPath);

		string[] retVal = new string[arr.Length];
		for(int i = 0; i < retVal.Length; i++)
		{
			retVal[i] = arr[i].text;
			Resources.UnloadAsset(arr[i]);
		}

		arr = null;
		return retVal;
	}

	/// <summary>
	/// pPath is relative to Application.persistentDataPath and uses '/' separators. Missing folders
	/// are created and an existing file is replaced.
	/// </summary>
	public void saveLocalText(string pText, string pPath)
	{
		//Create Folders First, if not present...
		_checkSavePathExists(pPath, true);

		pPath = Application.persistentDataPath + "/" + pPath;
		Debug.Log(pPath);

		if (System.IO.File.Exists(pPath))
		{
			System.IO.File.Delete(pPath);
		}

		System.IO.StreamWriter writer = System.IO.File.CreateText(pPath);

		writer.Write(pText);

		writer.Close();

		Debug.Log("Sucessfully Saved");
	}

	public string loadLocalText(string pPath)
	{
		pPath = Application.persistentDataPath + "/" + pPath;
		if (!System.IO.File.Exists(pPath))
		{
			Debug.Log("[WMAssetManager](loadLocalText) No file '" + pPath + "' exists");
			return string.Empty;
		}

		System.IO.StreamReader reader = System.IO.File.OpenText(pPath);

		string retVal = reader.ReadToEnd();
		reader.Close();

		return retVal;
	}

	//Returns true if file exists, false if not (and not created)
	private bool _checkSavePathExists(string pPath, bool pCreate)
	{
		// Walks every segment except the last, which is the file name. For 'saves/slot1/data.txt'
		// it checks persistentDataPath/saves, then persistentDataPath/saves/slot1.
		string[] pathSplit = pPath.Split(new char[] {'/'});
		string tempPath = Application.persistentDataPath;

		for(int i = 0; i < pathSplit.Length - 1; i++)
		{
			tempPath = tempPath + "/" + pathSplit[i];
			if (!System.IO.Directory.Exists(tempPath))
			{
				if (pCreate)
				{
					System.IO.Directory.CreateDirectory(tempPath);
				}
				else
				{
					return false;
				}
			}
		}

		return true;
	}

	private void _onLoadComplete()
	{
		if (_STAGE_LOADING)
			_filesLoadingCurrently --;

		_filesLoaded ++;

		// When the totals meet, the in-flight count is reset and the listeners run. Their
		// callbacks are removed only if no listener requested more loads during the dispatch. If
		// one did, _filesToLoad grew, the batch is not done, and the callbacks stay to hear its
		// end.
		if (_filesLoaded >= _filesToLoad)
		{
			_filesLoadingCurrently = 0;
			int filesToLoadTemp = _filesToLoad;
			_dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.EVENT_ALL_LOAD_COMPLETE));

			if (_callback != null)
			{
				if (filesToLoadTemp == _filesToLoad)
				{
					foreach(WMEventDispatcher.EventDelegate cb in _pendingCallbacks)
					{
						_dispatcher.removeEventListener(EVENT.EVENT_ALL_LOAD_COMPLETE, cb);
					}
					_pendingCallbacks.Clear();
				}
			}
		}
	}


	public void preloadScene(string pSceneName)
	{
		_loadScene(pSceneName);
	}

	private void _loadScene(string pSceneName)
	{
		Debug.Log("[WMAssetManager](loadScene) Loading Scene: \"" + pSceneName + "\"");
		// Unused assets are released and the shader cache is cleared before the synchronous
		// LoadLevel.
		Resources.UnloadUnusedAssets();
		Handheld.ClearShaderCache();

		Application.LoadLevel(pSceneName);
	}

	/// <summary>
	/// Has the same parameter shape as _loadTimerComplete; pParams[0] is converted to the scene
	/// name.
	/// </summary>
	private void _retrySceneLoad(params object[] pParams)
	{
		Resources.UnloadUnusedAssets();
		Handheld.ClearShaderCache();
		_loadScene(System.Convert.ToString(pParams[0]));
	}
}
