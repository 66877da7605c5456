// Stand-in for NGUI 2.x: Localization, the singleton that loads a language file of "key = value" lines and looks keys up.
using System.Collections.Generic;
using UnityEngine;

public class Localization : MonoBehaviour
{
	static Localization mInstance;

	/// <summary>
	/// The Localization in the scene; when there is none, one is made on a new object that survives level loads.
	/// </summary>
	public static Localization instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = Object.FindObjectOfType(typeof(Localization)) as Localization;
				if (mInstance == null)
				{
					GameObject go = new GameObject("_Localization");
					Object.DontDestroyOnLoad(go);
					mInstance = go.AddComponent<Localization>();
				}
			}
			return mInstance;
		}
	}

	/// <summary>
	/// The language used when the player has not picked one (PlayerPrefs "Language").
	/// </summary>
	public string startingLanguage;

	/// <summary>
	/// Language files set in the inspector; a language with no file here is loaded from Resources by its name.
	/// </summary>
	public TextAsset[] languages;

	Dictionary<string, string> mDictionary = new Dictionary<string, string>();
	string mLanguage;

	/// <summary>
	/// The loaded language. Setting it loads that language's file (from languages, else from Resources), stores the
	/// choice in PlayerPrefs "Language" and sends OnLocalize(this) to every active object. A language with no file
	/// leaves the table empty, so every key reads as itself.
	/// </summary>
	public string currentLanguage
	{
		get
		{
			if (string.IsNullOrEmpty(mLanguage)) LoadStartingLanguage();
			return mLanguage;
		}
		set
		{
			if (string.IsNullOrEmpty(value) || value == mLanguage) return;
			TextAsset asset = null;
			if (languages != null)
			{
				for (int i = 0; i < languages.Length; ++i)
				{
					if (languages[i] != null && languages[i].name == value)
					{
						asset = languages[i];
						break;
					}
				}
			}
			if (asset == null) asset = Resources.Load(value, typeof(TextAsset)) as TextAsset;

			mDictionary = (asset != null) ? Parse(asset.text) : new Dictionary<string, string>();
			mLanguage = value;
			PlayerPrefs.SetString("Language", value);
			Broadcast();
		}
	}

	void Awake()
	{
		if (mInstance == null || mInstance == this)
		{
			mInstance = this;
			Object.DontDestroyOnLoad(gameObject);
			LoadStartingLanguage();
		}
		else
		{
			Object.Destroy(gameObject);
		}
	}

	void OnDestroy()
	{
		if (mInstance == this) mInstance = null;
	}

	/// <summary>
	/// The stored choice, else startingLanguage, else the first language file.
	/// </summary>
	void LoadStartingLanguage()
	{
		string lang = PlayerPrefs.GetString("Language", startingLanguage);
		if (string.IsNullOrEmpty(lang) && languages != null && languages.Length > 0 && languages[0] != null)
			lang = languages[0].name;
		currentLanguage = lang;
	}

	/// <summary>
	/// One "key = value" per line, split at the first '='; blank lines and lines starting with // are skipped, and a
	/// written \n in a value becomes a line break.
	/// </summary>
	static Dictionary<string, string> Parse(string text)
	{
		Dictionary<string, string> dict = new Dictionary<string, string>();
		if (text == null) return dict;
		string[] lines = text.Split('\n');
		for (int i = 0; i < lines.Length; ++i)
		{
			string line = lines[i].Trim();
			if (line.Length == 0 || line.StartsWith("//")) continue;
			int eq = line.IndexOf('=');
			if (eq < 0) continue;
			string key = line.Substring(0, eq).Trim();
			string val = line.Substring(eq + 1).Trim().Replace("\\n", "\n");
			dict[key] = val;
		}
		return dict;
	}

	static void Broadcast()
	{
		Transform[] all = Object.FindObjectsOfType<Transform>();
		for (int i = 0; i < all.Length; ++i)
		{
			Transform t = all[i];
			if (t != null && t.parent == null)
				t.gameObject.BroadcastMessage("OnLocalize", mInstance, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// The text for the key in the loaded language, or the key itself when it has none.
	/// </summary>
	public string Get(string key)
	{
		if (key == null) return null;
		string val;
		return mDictionary.TryGetValue(key, out val) ? val : key;
	}

	/// <summary>
	/// Localization.instance.Get(key).
	/// </summary>
	public static string Localize(string key)
	{
		return instance.Get(key);
	}
}
