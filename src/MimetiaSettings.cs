/// <summary>
/// Build settings of this build flavour: the Google (Android) build. bundleIdentifier is the
/// package id, which also names the native UnityBridge class.
/// </summary>
public static class MimetiaSettings
{
	public static string bundleIdentifier = "com.studio.runner";

	public static bool IsGoogleBuild()
	{
		return true;
	}

	public static bool IsIOSBuild()
	{
		return false;
	}

	public static bool IsAmazonBuild()
	{
		return false;
	}
}
