// Stand-in for the Unity engine: PlayerPrefs, saved settings kept in a file under Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.json";
		static Dictionary<string, object> values;
		static string loadedFrom;

		static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, FileName); }
		}

		static Dictionary<string, object> Values
		{
			get
			{
				if (values == null || loadedFrom != Application.persistentDataPath) Load();
				return values;
			}
		}

		internal static void Reset()
		{
			values = null;
			loadedFrom = null;
		}

		static void Load()
		{
			values = new Dictionary<string, object>();
			loadedFrom = Application.persistentDataPath;
			string path = FilePath;
			if (!File.Exists(path)) return;
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path, Encoding.UTF8)))
				{
					foreach (JsonProperty p in doc.RootElement.EnumerateObject())
					{
						string type = p.Value.GetProperty("t").GetString();
						JsonElement v = p.Value.GetProperty("v");
						if (type == "i") values[p.Name] = v.GetInt32();
						else if (type == "f") values[p.Name] = v.GetSingle();
						else values[p.Name] = v.GetString();
					}
				}
			}
			catch (Exception e)
			{
				Debug.LogError("PlayerPrefs: could not read " + path + ": " + e.Message);
			}
		}

		public static void Save()
		{
			Dictionary<string, object> all = Values;
			string dir = Application.persistentDataPath;
			if (string.IsNullOrEmpty(dir)) return;
			Directory.CreateDirectory(dir);
			using (MemoryStream stream = new MemoryStream())
			{
				using (Utf8JsonWriter w = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = true }))
				{
					w.WriteStartObject();
					foreach (KeyValuePair<string, object> kv in all)
					{
						w.WriteStartObject(kv.Key);
						if (kv.Value is int)
						{
							w.WriteString("t", "i");
							w.WriteNumber("v", (int)kv.Value);
						}
						else if (kv.Value is float)
						{
							w.WriteString("t", "f");
							w.WriteNumber("v", (float)kv.Value);
						}
						else
						{
							w.WriteString("t", "s");
							w.WriteString("v", (string)kv.Value);
						}
						w.WriteEndObject();
					}
					w.WriteEndObject();
				}
				File.WriteAllBytes(FilePath, stream.ToArray());
			}
		}

		static void Set(string key, object value)
		{
			Values[key] = value;
			// Each Set writes the whole file to disk straight away in this stub, and so does
			// DeleteKey when it removes a key. Unity keeps these changes in memory and writes them
			// only when Save is called or the application quits.
			Save();
		}

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static string GetString(string key) { return GetString(key, ""); }

		public static int GetInt(string key, int defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
		}

		public static string GetString(string key, string defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
		}

		public static bool HasKey(string key)
		{
			return Values.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			if (Values.Remove(key)) Save();
		}
	}
}
