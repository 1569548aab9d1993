/*
 * Holds a loaded object and the bundle it came from, under one or more ids that all share this
 * pair.
 */
using UnityEngine;

public class BundleAssetPair
{
	private AssetBundle _bundle;
	private GameObject _asset;
	private string[] _ids;

	public BundleAssetPair (AssetBundle pBundle, GameObject pAsset, params string[] pIds)
	{
		_bundle = pBundle;
		_asset = pAsset;

		_ids = pIds;
	}

	public string[] ids { get { return _ids; }}

	public GameObject loadedObject { get { return _asset; }}

	public void unload()
	{
		_asset = null;
		if (_bundle != null)
		{
			// Unload(true) also destroys objects loaded from the bundle; a pair with no bundle
			// only drops its reference.
			_bundle.Unload(true);
			_bundle = null;
		}
	}
}
