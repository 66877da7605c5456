// The language set at start and by a choice; labels show the localized text and the player's data.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class LanguageTests
{
	static TextAsset Language(string name)
	{
		// Only English is loaded from resources. Spanish is an empty asset, so text in Spanish
		// falls back to the bare key.
		TextAsset file = name == "English" ? (TextAsset)Resources.Load(name, typeof(TextAsset)) : new TextAsset();
		file.name = name;
		return file;
	}

	static void Set(object target, string field, object value)
	{
		// Writes a non-public instance field by name.
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
	}

	static void StartWith(SystemLanguage device, string i18n = null, string picked = null)
	{
		Launch.Start(scene: () =>
		{
			Application.systemLanguage = device;
			if (i18n != null) PlayerPrefs.SetString("i18n", i18n);
			if (picked != null) PlayerPrefs.SetString("Language", picked);
			// The language list is set in the scene callback, before the first frame chooses a
			// language.
			Localization.instance.languages = new[] { Language("English"), Language("Spanish") };
		});
	}

	[Fact]
	public void DeviceLanguageAtStartThenThePlayersChoiceRelocalizesTheBoundLabels()
	{
		StartWith(SystemLanguage.Spanish);
		// The device language is Spanish, which is in the list, so Spanish is chosen.
		Assert.Equal("Spanish", Localization.instance.currentLanguage);

		LocalizeDataBind points = EngineHost.Load<LocalizeDataBind>(b =>
		{
			b.GetComponent<UILocalize>().key = "add_club_points";
			Set(b, "ParamKeys", new List<string> { "clubpoints_bonus" });
		});
		// The label's newline is replaced with a space when it is localized.
		OnLocalizeReplaceStringAll twoLines = EngineHost.Load<OnLocalizeReplaceStringAll>(r => r.gameObject.AddComponent<UILabel>().text = "Video\nPoker");
		// Credits are brought to exactly 12000.
		Launch.Player.AddCredits(12000 - Launch.Player.credits);
		DefaultDataBind credits = EngineHost.Load<DefaultDataBind>(d =>
		{
			d.gameObject.AddComponent<UILabel>();
			d.key = "player_credits";
			d.index = "1000";
			// With index "1000" and innerIndex "n0", 12000 credits read as "12", and 30000 later
			// read as "30".
			d.innerIndex = "n0";
			// constantRefresh lets the label follow the later change of credits.
			d.constantRefresh = true;
		});
		TextRandomizer tip = EngineHost.Load<TextRandomizer>(t => Set(t, "possibleText", new[] { "Good luck!", "Have fun!" }));

		GameObject button = new GameObject("LanguageButton");
		button.AddComponent<UICheckbox>();
		new GameObject("Label").AddComponent<UILabel>().transform.parent = button.transform;
		LanguageRadioButtons choice = EngineHost.Load<LanguageRadioButtons>(l => l.buttonPrefab = button.GetComponent<UICheckbox>());
		EngineHost.Step();

		// In Spanish, the empty asset leaves the key itself as the label text.
		Assert.Equal("add_club_points", points.GetComponent<UILabel>().text);
		Assert.Equal("Video Poker", twoLines.GetComponent<UILabel>().text);
		Assert.Equal("12", credits.GetComponent<UILabel>().text);
		Assert.Contains(tip.GetComponent<UILabel>().text, new[] { "Good luck!", "Have fun!" });
		Transform english = choice.transform.Find("English");
		Assert.False(english.GetComponent<UICheckbox>().isChecked);
		Assert.True(choice.transform.Find("Spanish").GetComponent<UICheckbox>().isChecked);
		// Each radio button is labelled with its language name.
		Assert.Equal("English", english.GetComponentInChildren<UILabel>().text);

		EngineHost.Tap(english.gameObject);
		EngineHost.Step();
		Assert.Equal("English", Localization.instance.currentLanguage);
		Assert.Equal("English", PlayerPrefs.GetString("Language"));
		Assert.True(english.GetComponent<UICheckbox>().isChecked);
		Assert.False(choice.transform.Find("Spanish").GetComponent<UICheckbox>().isChecked);
		// The English text fills in the club-points bonus parameter.
		Assert.Equal("+10 club points", points.GetComponent<UILabel>().text);
		Assert.True(choice.windowRoot.gameObject.activeSelf);
		EngineHost.Run(0.3f);
		// The language window is still open right after the choice and closes within 0.3 s.
		Assert.False(choice.windowRoot.gameObject.activeSelf);

		Launch.Player.AddCredits(30000 - Launch.Player.credits);
		EngineHost.Run(1f);
		Assert.Equal("30", credits.GetComponent<UILabel>().text);
	}

	[Fact]
	public void StoredLanguageComesFirstAndOneTheGameLacksFallsBackToEnglish()
	{
		// A stored i18n value wins over both the picked language and the device language.
		StartWith(SystemLanguage.French, i18n: "Spanish", picked: "English");
		Assert.Equal("Spanish", Localization.instance.currentLanguage);
		// A language missing from the list, such as Klingon, falls back to English.
		StartWith(SystemLanguage.French, picked: "Klingon");
		Assert.Equal("English", Localization.instance.currentLanguage);
	}
}
