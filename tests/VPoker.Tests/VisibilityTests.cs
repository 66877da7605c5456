// Visibility by platform and by children (HideByPlatform, DisableObjectOnPlatform, DisableItems, DeactivateParentWhenAllChildrenAreInactive).
using System.Collections.Generic;
using UnityEngine;

public class VisibilityTests
{
	[Fact]
	public void ObjectsHideOnlyOnTheirPlatformAndAKindleBuildIsAndroid()
	{
		Launch.Start();
		// Setting the Android build's platform to "kindle" makes it count as both Kindle and
		// Android, so the Kindle-only and Android-only objects below are all expected to hide.
		App.Config.Free_Android.androidPlatform = "kindle";
		HideByPlatform kindle = EngineHost.Load<HideByPlatform>(h => { h.hideOnIphone = false; h.hideOnKindle = true; });
		DisableObjectOnPlatform amazon = EngineHost.Load<DisableObjectOnPlatform>(d => d.platformsToDisable = new[] { DisableObjectOnPlatform.Platform.KINDLE });
		HideByPlatform android = EngineHost.Load<HideByPlatform>(h => h.hideOnAndroid = true);
		// hideInEditor is set, yet the object is expected to stay active, so the test host is not
		// treated as the editor and only the iPhone flag matters.
		HideByPlatform iphone = EngineHost.Load<HideByPlatform>(h => { h.hideOnIphone = true; h.hideInEditor = true; });
		DisableObjectOnPlatform off = EngineHost.Load<DisableObjectOnPlatform>(d => d.platformsToDisable = new[] { DisableObjectOnPlatform.Platform.ANDROID });
		DisableObjectOnPlatform ios = EngineHost.Load<DisableObjectOnPlatform>(d => d.platformsToDisable = new[] { DisableObjectOnPlatform.Platform.IOS, DisableObjectOnPlatform.Platform.DESKTOP });
		// One step lets the loaded components act before the checks.
		EngineHost.Step();
		Assert.False(kindle.gameObject.activeSelf);
		Assert.False(amazon.gameObject.activeSelf);
		Assert.False(android.gameObject.activeSelf);
		Assert.True(iphone.gameObject.activeSelf);
		Assert.False(off.gameObject.activeSelf);
		Assert.True(ios.gameObject.activeSelf);
	}

	[Fact]
	public void DisableItemsHidesEveryListedObject()
	{
		Launch.Start();
		GameObject a = new GameObject("a"), b = new GameObject("b");
		DisableItems items = EngineHost.Load<DisableItems>(d => d.List = new List<GameObject> { a, b });
		// SendMessage calls the component's Disable method at once, so the checks need no step.
		items.SendMessage("Disable");
		Assert.False(a.activeSelf);
		Assert.False(b.activeSelf);
	}

	[Fact]
	public void ParentHidesWhenItsLastChildIsHidden()
	{
		Launch.Start();
		GameObject parent = new GameObject("parent");
		DeactivateParentWhenAllChildrenAreInactive watch = EngineHost.Load<DeactivateParentWhenAllChildrenAreInactive>();
		watch.transform.parent = parent.transform;
		GameObject one = new GameObject("one"), two = new GameObject("two");
		one.transform.parent = watch.transform;
		two.transform.parent = watch.transform;
		// The watcher sits between the parent and the children, and a step follows each change so
		// the watcher can react to it.
		EngineHost.Step();
		one.SetActive(false);
		EngineHost.Step();
		Assert.True(parent.activeSelf);
		two.SetActive(false);
		EngineHost.Step();
		Assert.False(parent.activeSelf);
		// The watcher deactivates its parent, not its own object.
		Assert.True(watch.gameObject.activeSelf);
	}
}
