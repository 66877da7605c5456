// Stand-in for NGUI 2.x: UILocalize, which puts the localized text of its key into the label on its object.
using UnityEngine;

public class UILocalize : MonoBehaviour
{
	/// <summary>
	/// The key to look up; left empty, the label's own starting text is used as the key.
	/// </summary>
	public string key;

	string mLanguage;
	bool mStarted = false;

	void OnLocalize(Localization loc)
	{
		if (mLanguage != loc.currentLanguage) Localize();
	}

	void OnEnable()
	{
		if (mStarted) Localize();
	}

	void Start()
	{
		mStarted = true;
		Localize();
	}

	/// <summary>
	/// Sets the label's text to the key's text in the current language.
	/// </summary>
	public void Localize()
	{
		Localization loc = Localization.instance;
		UILabel lbl = GetComponent<UILabel>();
		if (string.IsNullOrEmpty(key) && lbl != null) key = lbl.text;
		if (!string.IsNullOrEmpty(key) && lbl != null) lbl.text = loc.Get(key);
		mLanguage = loc.currentLanguage;
	}
}
