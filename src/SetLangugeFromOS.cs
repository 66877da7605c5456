using UnityEngine;

/// <summary>
/// Picks the language at start (VPokerApp.onI18n): a stored choice first, then the device's
/// language if the game has it, else English.
/// </summary>
public class SetLangugeFromOS : MonoBehaviour
{
	/// <summary>
	/// A language set on purpose (DebugGame shows it beside the system language).
	/// </summary>
	private const string STORED_LANGUAGE_KEY = "i18n";

	/// <summary>
	/// Where NGUI's Localization keeps the player's pick (LanguageRadioButtons).
	/// </summary>
	private const string PICKED_LANGUAGE_KEY = "Language";

	private const string DEFAULT_LANGUAGE = "English";

	public void SetupLanguage()
	{
		if (Localization.instance == null)
		{
			Debug.Log("No Localization, language not set");
			return;
		}

		string language = PlayerPrefs.GetString(STORED_LANGUAGE_KEY, string.Empty);
		if (!HasLanguage(language))
		{
			language = PlayerPrefs.GetString(PICKED_LANGUAGE_KEY, string.Empty);
		}
		if (!HasLanguage(language))
		{
			// The language files are named after SystemLanguage values, e.g. English, Spanish.
			language = Application.systemLanguage.ToString();
		}
		if (!HasLanguage(language))
		{
			language = DEFAULT_LANGUAGE;
		}

		Debug.Log("Language: " + language + " (system: " + Application.systemLanguage + ")");
		Localization.instance.currentLanguage = language;
	}

	/// <summary>
	/// True if the game has a language file of that name: one of Localization's languages, or a
	/// text file of that name in Resources.
	/// </summary>
	private bool HasLanguage(string language)
	{
		if (string.IsNullOrEmpty(language))
		{
			return false;
		}

		TextAsset[] languages = Localization.instance.languages;
		if (languages != null)
		{
			for (int i = 0; i < languages.Length; i++)
			{
				if (languages[i] != null && languages[i].name == language)
				{
					return true;
				}
			}
		}
		return Resources.Load(language, typeof(TextAsset)) != null;
	}
}
