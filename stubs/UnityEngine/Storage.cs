// Stand-in for the Unity engine's Resources and PlayerPrefs (UnityEngine). Resources.Load gives a
// prefab the host put at the path, else a file of the Resources folder (text as a TextAsset, an image
// as a Texture2D, an empty .prefab file as a blank prefab), else, when a GameObject or Texture is
// asked for, a blank placeholder for missing art. PlayerPrefs is a dictionary that Save writes to the
// file the host names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Resources
	{
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		/// <summary>The Resources folder: src/Resources as the build copies it next to the game.</summary>
		public static string Folder = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (assets.TryGetValue(path, out Object asset)) return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
			string dir = Path.GetDirectoryName(Path.Combine(Folder, path));
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			string last = path.Substring(path.LastIndexOf('/') + 1);
			Object found = null;
			if (file != null && file.EndsWith(".prefab"))
			{
				found = Player.Prefab(path, root => { });
			}
			else if (file != null && (file.EndsWith(".png") || file.EndsWith(".jpg")))
			{
				found = new Texture2D(2, 2) { name = last };
			}
			else if (file != null)
			{
				found = new TextAsset { text = File.ReadAllText(file), name = last };
			}
			else if (systemTypeInstance == typeof(Texture) || systemTypeInstance == typeof(Texture2D))
			{
				found = new Texture2D(2, 2) { name = last };
			}
			else if (systemTypeInstance == typeof(GameObject))
			{
				found = Player.Prefab(path, root => { });
			}
			return found != null && systemTypeInstance.IsInstanceOfType(found) ? found : null;
		}

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }

		public static void UnloadAsset(Object assetToUnload) { }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		/// <summary>The file that Save writes and Load reads; none keeps the prefs in memory.</summary>
		public static string File;

		public static void Load()
		{
			values.Clear();
			if (File == null || !System.IO.File.Exists(File)) return;
			foreach (string line in System.IO.File.ReadAllLines(File))
			{
				string[] parts = line.Split('\t');
				string text = Uri.UnescapeDataString(parts[2]);
				values[Uri.UnescapeDataString(parts[0])] = parts[1] == "i" ? int.Parse(text) : parts[1] == "f" ? float.Parse(text, System.Globalization.CultureInfo.InvariantCulture) : (object)text;
			}
		}

		public static void Save()
		{
			if (File == null) return;
			System.IO.File.WriteAllLines(File, values.Select(p => Uri.EscapeDataString(p.Key) + "\t"
				+ (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t"
				+ Uri.EscapeDataString(Convert.ToString(p.Value, System.Globalization.CultureInfo.InvariantCulture))));
		}

		internal static void Clear() { values.Clear(); }

		public static bool HasKey(string key) { return values.ContainsKey(key); }

		public static void DeleteKey(string key) { values.Remove(key); }

		public static int GetInt(string key) { return GetInt(key, 0); }

		public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }

		public static float GetFloat(string key) { return GetFloat(key, 0f); }

		public static float GetFloat(string key, float defaultValue) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }

		public static string GetString(string key) { return GetString(key, ""); }

		public static string GetString(string key, string defaultValue) { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }

		public static void SetInt(string key, int value) { values[key] = value; }

		public static void SetFloat(string key, float value) { values[key] = value; }

		public static void SetString(string key, string value) { values[key] = value; }
	}
}
