// Stand-in for the UnityEngine platform statics (Unity 4.x): Time, Screen, Application, Debug,
// Handheld, AndroidJavaClass/AndroidJavaObject and their enums. What would leave the game (a URL,
// a movie, a Java call) is written to the log.
using System;

namespace UnityEngine
{
	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch,
		English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic,
		Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian,
		Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese,
		Unknown
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		OSXWebPlayer = 3,
		WindowsWebPlayer = 5,
		WindowsEditor = 7,
		LinuxPlayer = 13,
		FlashPlayer = 15
	}

	public enum FullScreenMovieControlMode
	{
		Full,
		Minimal,
		CancelOnInput,
		Hidden
	}

	public enum FullScreenMovieScalingMode
	{
		None,
		AspectFit,
		AspectFill,
		Fill
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
		public static float realtimeSinceStartup { get; internal set; }
	}

	public static class Screen
	{
		public static int width { get; internal set; }
		public static int height { get; internal set; }
	}

	public static class Debug
	{
		public static void Log(object pMessage)
		{
			Console.WriteLine(pMessage);
		}
		public static void LogError(object pMessage)
		{
			// Writes to the console just as Log does, unlike Unity, which records the message as
			// an error.
			Console.WriteLine(pMessage);
		}
		/// <summary>
		/// Draws nothing here; Unity draws the line in the Scene view for pDuration seconds.
		/// </summary>
		public static void DrawRay(Vector3 pStart, Vector3 pDirection, Color pColor, float pDuration)
		{
		}
	}

	public static class Application
	{
		private static string[] _languageCodes = { "en", "de", "fr", "es", "it", "pt", "nl", "ja", "ko", "zh", "ru", "sv", "da", "fi", "pl" };
		private static SystemLanguage[] _languages = { SystemLanguage.English, SystemLanguage.German, SystemLanguage.French, SystemLanguage.Spanish, SystemLanguage.Italian, SystemLanguage.Portuguese, SystemLanguage.Dutch, SystemLanguage.Japanese, SystemLanguage.Korean, SystemLanguage.Chinese, SystemLanguage.Russian, SystemLanguage.Swedish, SystemLanguage.Danish, SystemLanguage.Finnish, SystemLanguage.Polish };

		public static string loadedLevelName { get; private set; }

		public static string persistentDataPath
		{
			get { return EngineHost.dataPath; }
		}
		public static string dataPath
		{
			get { return AppContext.BaseDirectory.TrimEnd('/'); }
		}
		public static RuntimePlatform platform
		{
			// Fixed at LinuxPlayer whatever the machine, unlike Unity, which reports the platform
			// actually running.
			get { return RuntimePlatform.LinuxPlayer; }
		}

		//--------------------------------------------------------------------------------------------
		// From LANG: unset, C or POSIX is English; otherwise its first two letters.
		//--------------------------------------------------------------------------------------------
		public static SystemLanguage systemLanguage
		{
			get
			{
				string tLang = Environment.GetEnvironmentVariable("LANG");
				if (string.IsNullOrEmpty(tLang) || tLang == "C" || tLang.StartsWith("C.") || tLang == "POSIX")
				{
					return SystemLanguage.English;
				}
				int tIndex = Array.IndexOf(_languageCodes, tLang.Length < 2 ? tLang : tLang.Substring(0, 2));
				return tIndex < 0 ? SystemLanguage.Unknown : _languages[tIndex];
			}
		}

		//--------------------------------------------------------------------------------------------
		// Scenes are not written (the host builds the one scene): loading records the level and
		// tells the behaviours. Level 0 is the start scene; other names get the next index on first
		// load.
		//--------------------------------------------------------------------------------------------
		public static void LoadLevel(string pName)
		{
			if (!EngineHost._levels.Contains(pName))
			{
				EngineHost._levels.Add(pName);
			}
			loadedLevelName = pName;
			EngineHost._SendToAll("OnLevelWasLoaded", EngineHost._levels.IndexOf(pName) + 1);
		}
		public static AsyncOperation LoadLevelAsync(string pName)
		{
			// Loads at once and only then returns a new AsyncOperation, unlike Unity, which loads
			// in the background over later frames.
			LoadLevel(pName);
			return new AsyncOperation();
		}
		public static void Quit()
		{
			// Only sets the host's flag; Unity's Quit closes the running player.
			EngineHost.quitRequested = true;
		}
		public static void OpenURL(string pUrl)
		{
			Debug.Log("[Application](OpenURL) " + pUrl);
		}
	}

	public static class Handheld
	{
		public static bool PlayFullScreenMovie(string pPath)
		{
			Debug.Log("[Handheld](PlayFullScreenMovie) " + pPath);
			return true;
		}
		public static bool PlayFullScreenMovie(string pPath, Color pBackground, FullScreenMovieControlMode pControlMode, FullScreenMovieScalingMode pScalingMode)
		{
			Debug.Log("[Handheld](PlayFullScreenMovie) " + pPath + " " + pControlMode + " " + pScalingMode);
			return true;
		}
		public static void ClearShaderCache()
		{
		}
	}

	public class AndroidJavaObject
	{
		protected string _className;

		public AndroidJavaObject(string pClassName, params object[] pArgs)
		{
			_className = pClassName;
			Debug.Log("[" + GetType().Name + "](new) " + pClassName);
		}
		public void Call(string pMethodName, params object[] pArgs)
		{
			Debug.Log("[AndroidJavaObject](Call) " + _className + "." + pMethodName + "(" + string.Join(", ", pArgs) + ")");
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string pClassName) : base(pClassName)
		{
		}
	}
}
