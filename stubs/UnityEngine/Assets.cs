// Stand-in for the Unity engine: Resources, TextAsset, Texture and Texture2D (assets read from the output's Resources folder).
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Resources
	{
		static string Find(string path, params string[] extensions)
		{
			string root = Path.Combine(AppContext.BaseDirectory, "Resources");
			foreach (string ext in extensions)
			{
				string file = Path.Combine(root, path + ext);
				if (File.Exists(file)) return file;
			}
			return null;
		}

		public static Object Load(string path)
		{
			Object o = Load(path, typeof(TextAsset));
			return o != null ? o : Load(path, typeof(Texture2D));
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (path == null) return null;
			if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
			{
				string file = Find(path, ".txt", ".json", ".bytes");
				if (file != null) return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
			}
			if (systemTypeInstance.IsAssignableFrom(typeof(Texture2D)))
			{
				string file = Find(path, ".png");
				if (file != null)
				{
					Texture2D t = new Texture2D(2, 2);
					t.LoadImage(File.ReadAllBytes(file));
					t.name = Path.GetFileName(path);
					return t;
				}
			}
			return null;
		}

		// Every live object of the type, inactive ones included.
		public static Object[] FindObjectsOfTypeAll(Type type)
		{
			return (Object[])Runtime.TypedArray(type, Runtime.FindLive(type, false, true));
		}

		public static void UnloadUnusedAssets()
		{
		}
	}

	public class TextAsset : Object
	{
		readonly byte[] data;

		public TextAsset()
		{
			data = new byte[0];
		}

		internal TextAsset(byte[] data)
		{
			this.data = data;
		}

		public string text
		{
			get
			{
				int start = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(data, start, data.Length - start);
			}
		}
	}

	public class Texture : Object
	{
	}

	// Accepts PNG and JPEG bytes (it keeps nothing: nothing is drawn).
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
		}

		public bool LoadImage(byte[] data)
		{
			if (data == null) return false;
			if (data.Length >= 24 && data[0] == 0x89 && data[1] == (byte)'P' && data[2] == (byte)'N' && data[3] == (byte)'G') return true;
			if (data.Length >= 4 && data[0] == 0xFF && data[1] == 0xD8) return true;
			return false;
		}
	}
}

namespace UnityEngine
{
	// A downloaded bundle: its main asset is the image that the downloaded bytes hold.
	public class AssetBundle : Object
	{
		public Object mainAsset;
	}

	public static class Caching
	{
		public static bool ready
		{
			get { return true; }
		}
	}
}
