// Stand-in for the Unity engine's assets and saved settings: Resources.Load from the Resources
// folder beside the program, TextAsset, Sprite, AudioClip, RuntimeAnimatorController and PlayerPrefs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public class TextAsset : Object { public string text; }
	public class Sprite : Object { }
	/// <summary>Blank sound: it has no length.</summary>
	public class AudioClip : Object { public float length { get { return 0; } } }

	/// <summary>
	/// Read from a text file: one line a trigger, "trigger length event@time ...", the events sent to
	/// the animator's object at their times.
	/// </summary>
	public class RuntimeAnimatorController : Object
	{
		internal readonly Dictionary<string, (float length, List<(float time, string name)> events)> _clips = new Dictionary<string, (float, List<(float, string)>)>();
		internal static RuntimeAnimatorController Parse(string i_text)
		{
			RuntimeAnimatorController rc = new RuntimeAnimatorController();
			foreach(string line in i_text.Split('\n'))
			{
				string[] tag = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
				if(tag.Length < 2) continue;
				var events = new List<(float, string)>();
				for(int i = 2; i < tag.Length; i++)
				{
					string[] ev = tag[i].Split('@');
					events.Add((float.Parse(ev[1], CultureInfo.InvariantCulture), ev[0]));
				}
				rc._clips[tag[0]] = (float.Parse(tag[1], CultureInfo.InvariantCulture), events);
			}
			return rc;
		}
	}

	public static class Resources
	{
		public static string Folder = Path.Combine(AppContext.BaseDirectory, "Resources");
		static readonly Dictionary<string, Object> _cache = new Dictionary<string, Object>();

		public static Object Load(string i_path)
		{
			Object obj;
			if(_cache.TryGetValue(i_path, out obj)) return obj;
			string file = Path.Combine(Folder, i_path);
			if(File.Exists(file + ".txt")) obj = new TextAsset { text = File.ReadAllText(file + ".txt") };
			else if(File.Exists(file + ".controller")) obj = RuntimeAnimatorController.Parse(File.ReadAllText(file + ".controller"));
			else if(File.Exists(file + ".png")) obj = new Sprite();
			else if(File.Exists(file + ".wav")) obj = new AudioClip();
			else obj = Engine.GetPrefab(i_path);
			if(obj == null) return null;
			obj.name = Path.GetFileName(i_path);
			return _cache[i_path] = obj;
		}
		public static T Load<T>(string i_path) where T : Object { return Load(i_path) as T; }
		public static void UnloadUnusedAssets() { }
	}

	/// <summary>Kept in a JSON file named by the PLAYERPREFS_FILE setting; written by Save and when the game quits.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> _prefs;
		static string FilePath { get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.json"; } }
		static Dictionary<string, JsonElement> Prefs
		{
			get
			{
				if(_prefs == null)
					_prefs = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath)) : new Dictionary<string, JsonElement>();
				return _prefs;
			}
		}
		/// <summary>Forgets what is in memory, so the next read comes from the file.</summary>
		public static void Reload() { _prefs = null; }

		public static bool HasKey(string i_key) { return Prefs.ContainsKey(i_key); }
		public static int GetInt(string i_key) { return GetInt(i_key, 0); }
		public static int GetInt(string i_key, int i_default)
		{
			JsonElement e;
			return Prefs.TryGetValue(i_key, out e) && e.ValueKind == JsonValueKind.Number ? e.GetInt32() : i_default;
		}
		public static string GetString(string i_key, string i_default)
		{
			JsonElement e;
			return Prefs.TryGetValue(i_key, out e) && e.ValueKind == JsonValueKind.String ? e.GetString() : i_default;
		}
		public static void SetInt(string i_key, int i_value) { Prefs[i_key] = JsonSerializer.SerializeToElement(i_value); }
		public static void SetString(string i_key, string i_value) { Prefs[i_key] = JsonSerializer.SerializeToElement(i_value); }
		public static void DeleteKey(string i_key) { Prefs.Remove(i_key); }
		public static void DeleteAll() { Prefs.Clear(); }
		public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Prefs)); }
	}
}
