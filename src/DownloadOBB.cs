/// <summary>
/// On Awake, keeps the object alive across scene loads and, for builds that the settings mark as
/// Google builds running on Android, looks up the expansion storage path, logs the main and patch
/// OBB paths derived from it, and calls FetchOBB when no main OBB path is found.
/// </summary>
public class DownloadObb : UnityEngine.MonoBehaviour
{
    void Awake()
    {
        DontDestroyOnLoad (this);
        if (MimetiaSettings.IsGoogleBuild())
        {
            if (!GooglePlayDownloader.RunningOnAndroid())
            {
                // Non-Android runs return here, so no path lookup or fetch happens.
                return;
            }

            string expPath = GooglePlayDownloader.GetExpansionFilePath();
            if (expPath == null)
            {
                UnityEngine.GUI.Label(new UnityEngine.Rect(10, 10, UnityEngine.Screen.width - 10, 20),
                "External storage is not available!");
            }
            else
            {
                string mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
                string patchPath = GooglePlayDownloader.GetPatchOBBPath(expPath);
                UnityEngine.Debug.Log("EXP PATH " + expPath);
                UnityEngine.Debug.Log("MAIN PATH " + mainPath);
                UnityEngine.Debug.Log("PATCH PATH " + patchPath);

                // Only a missing main path triggers the fetch; a missing patch path is just
                // logged.
                if (mainPath == null)
                {
                    GooglePlayDownloader.FetchOBB();
                }
            }
        }
    }

}
