// Stand-in for UnityEngine.PlayerPrefs (Unity 4.x): string keys kept in a file under
// Application.persistentDataPath, read on first use and written on each change.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		internal static Dictionary<string, string> _values;

		private static string _file
		{
			get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
		}
		private static Dictionary<string, string> _prefs
		{
			get
			{
				if (_values == null)
				{
					_values = File.Exists(_file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(_file)) : new Dictionary<string, string>();
				}
				return _values;
			}
		}

		public static bool HasKey(string pKey)
		{
			return _prefs.ContainsKey(pKey);
		}
		public static string GetString(string pKey)
		{
			string tValue;
			return _prefs.TryGetValue(pKey, out tValue) ? tValue : "";
		}
		public static void SetString(string pKey, string pValue)
		{
			_prefs[pKey] = pValue;
			// Each set goes to the file at once, unlike Unity, which keeps changes in memory until
			// PlayerPrefs.Save or the app quits.
			_Write();
		}
		public static void DeleteAll()
		{
			_prefs.Clear();
			_Write();
		}
		private static void _Write()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(_file, JsonSerializer.Serialize(_values));
		}
	}
}
