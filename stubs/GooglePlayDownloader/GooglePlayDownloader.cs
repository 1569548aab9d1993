// Stands in for the Android expansion-file (OBB) download plug-in. Off the device there is no
// expansion storage: not running on Android, no paths, and a fetch only logs.
public static class GooglePlayDownloader
{
	public static bool RunningOnAndroid()
	{
		return false;
	}

	public static string GetExpansionFilePath()
	{
		return null;
	}

	public static string GetMainOBBPath(string pExpansionPath)
	{
		return null;
	}

	public static string GetPatchOBBPath(string pExpansionPath)
	{
		return null;
	}

	public static void FetchOBB()
	{
		UnityEngine.Debug.Log("[GooglePlayDownloader](FetchOBB)");
	}
}
