// Profile name and avatar (UIProfile, AvatarManager, AvatarSlot).
using UnityEngine;

public class ProfileTests
{
	// The avatar atlas as the scene holds it; "bigstar" is not offered, so "fox" is avatar 1.
	static AvatarManager LoadAvatars()
	{
		return EngineHost.Load<AvatarManager>(m =>
		{
			foreach (string name in new[] { "cat", "bigstar", "fox", "owl" })
				m.avatarAtlas.spriteList.Add(new UIAtlas.Sprite { name = name });
		});
	}

	// The profile screen with its edit button: background, button text, the typed name's label, the button message to the screen.
	static UIProfile LoadProfile()
	{
		return EngineHost.Load<UIProfile>(p =>
		{
			p.leaderboard = EngineHost.Load<UILeaderboard>();
			GameObject button = p.editButton.gameObject;
			new GameObject("Background").AddComponent<UISlicedSprite>().transform.parent = button.transform;
			new GameObject("Text").AddComponent<UILabel>().transform.parent = button.transform;
			p.editButton.label = new GameObject("Typed").AddComponent<UILabel>();
			p.editButton.label.transform.parent = button.transform;
			button.AddComponent<UIButtonMessage>().target = p.gameObject;
		});
	}

	[Fact]
	public void EditSaveAndAvatarChoiceAreSetAndKept()
	{
		string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "vpoker-tests", System.Guid.NewGuid().ToString("N"));
		Launch.Start(folder: folder);
		AvatarManager avatars = LoadAvatars();
		UIProfile profile = LoadProfile();
		EngineHost.Step();
		GameObject button = profile.editButton.gameObject;
		UILabel buttonText = button.transform.Find("Text").GetComponent<UILabel>();
		Assert.Equal("EDIT\nNAME", buttonText.text);

		EngineHost.Tap(button);
		Assert.Equal("SAVE", buttonText.text);
		profile.editButton.label.text = "Lucky Ann";
		EngineHost.Tap(button);
		Assert.Equal("EDIT\nNAME", buttonText.text);
		Assert.Equal("Lucky Ann", Launch.Player.profile_name);
		profile.OpenProfile();
		Assert.Equal("Lucky Ann", profile.nameLabel.text);

		AvatarSlot slot = EngineHost.Load<AvatarSlot>(s => s.icon.spriteName = "owl");
		EngineHost.Tap(slot.gameObject);
		Assert.Equal(2, Launch.Player.profile_avatar_id);
		Assert.Equal("owl", avatars.playerIcon.spriteName);
		Assert.False(avatars.avatarSelection.activeSelf);

		// The next launch on the same device reads both back, and the profile shows the name.
		Launch.Start(folder: folder);
		Assert.Equal("Lucky Ann", Launch.Player.profile_name);
		Assert.Equal("owl", LoadAvatars().playerIcon.spriteName);
		profile = LoadProfile();
		EngineHost.Step();
		profile.OpenProfile();
		Assert.Equal("Lucky Ann", profile.nameLabel.text);
	}
}
