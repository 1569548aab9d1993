/*
 * Maps asset names to bundle paths using serialized key and value arrays, and loads a GameObject
 * out of an AssetBundle by coroutine. setAssetPaths fills the arrays and Awake turns them into the
 * lookup dictionary, so the paths must be set before Awake runs to be seen by containsAsset and
 * getAssetPath. loadAsset downloads the bundle, lets the first IBundleable component finish its
 * setup, then hands everything to the caller's delegate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WMLoader : MonoBehaviour
{
    public Material spriteMaterial;
    public Shader legacySpriteShader;
    public Shader modernSpriteShader;
    public Dictionary<string, string> _assets;
    public string[] keys = new string[0];
    public string[] values = new string[0];

    public void Awake()
    {
        _assets = new Dictionary<string, string>();

        // Keys and values pair up by index; a duplicate key throws from Dictionary.Add, and a
        // values array shorter than keys throws IndexOutOfRangeException.
        for (int i = 0; i < keys.Length; ++i)
        {
            _assets.Add(keys[i], values[i]);
        }
    }
    public bool containsAsset(string pString)
    {
        return _assets.ContainsKey(pString);
    }
    /// <summary>
    /// Only refills the arrays; the dictionary used by lookups is built in Awake. The loop runs to
    /// pNames.Count, so pPaths must hold at least as many entries.
    /// </summary>
    public void setAssetPaths(List<string> pNames, List<string> pPaths)
    {
        keys = new string[pNames.Count];
        values = new string[pPaths.Count];

        for (int i = 0; i < keys.Length; ++i)
        {
            keys[i] = pNames[i];
            values[i] = pPaths[i];
        }
    }
    public string getAssetPath(string pString)
    {
        if (!_assets.ContainsKey(pString))
        {
            return string.Empty;
        }

        return _assets[pString];
    }
    public void loadAsset(string pId, WMAssetManager.LoadCallbackDelegate pDelegate)
    {
        StartCoroutine(_beginDownload(pId, pDelegate));
    }
    private IEnumerator _beginDownload(string pUrl, WMAssetManager.LoadCallbackDelegate pDelegate)
    {
        GameObject tObject = null;
        AssetBundle tBundle = null;

        // The asset inside the bundle is named after the last path segment, e.g. "chars/hero"
        // loads the object "hero" from "chars/hero.flBundle".
        string[] tSplit = pUrl.Split('/');
        string tName = tSplit[tSplit.Length - 1];

        using (WWW www = new WWW(AssetbundleBaseURL + pUrl + ".flBundle"))
        {
            yield return www;

            // Throwing here ends the coroutine, so pDelegate is never called for a failed
            // download.
            if (www.error != null)
            {
                Debug.Log("Error Loading " + pUrl);
                throw new System.Exception("WWW download had an error:" + www.error);
            }

            tBundle     = www.assetBundle;
            tObject     = tBundle.Load(tName, typeof(GameObject)) as GameObject;
        }

        if (tObject == null)
        {
            Debug.Log("Error Loading " + pUrl);
            yield break;
        }

        // Only the first component implementing IBundleable gets finishLoad, and it runs before
        // pDelegate sees the object.
        foreach (MonoBehaviour tMono in tObject.GetComponents<MonoBehaviour>())
        {
            if (tMono is IBundleable)
            {
                (tMono as IBundleable).finishLoad(tName);
                break;
            }
        }

        pDelegate(tName, pUrl, tBundle, tObject);

        tObject = null;
        tSplit = null;
    }

    public static string AssetbundleBaseURL
    {
        get
        {
            if (Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer || Application.platform == RuntimePlatform.FlashPlayer)
            {
                return Application.dataPath + "/AssetBundles/";
            }

            return "file://" + Application.dataPath + "/AssetBundles/";
        }
    }
}
