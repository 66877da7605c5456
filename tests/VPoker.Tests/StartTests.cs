// Job 1: the start and the bundled data, both editions.
using System.Linq;
using pririto.storage;
using UnityEngine;

public class StartTests
{
	[Fact]
	public void VideoPokerStartsWithItsComponentsAndBundledData()
	{
		Launch.Start();
		Assert.NotNull(App.Storage.getData("knobs"));
		Assert.NotNull(App.Storage.getData(VPokerApp.SCRAPBOOKS));
		Assert.Contains(TrackerManager.Instance.Trackers, t => t is CurrencyTracker);
		Assert.Equal("English", Localization.instance.currentLanguage);
	}

	[Fact]
	public void BlueEditionHasNoScrapbooksAndNoLeaderboardComponent()
	{
		VPokerApp app = Launch.Start(VPokerApp.GameNames.VideoPokerBlue);
		Assert.Equal("vpokerblue", app.ResourcesDataPath);
		Assert.NotNull(App.Storage.getData("knobs"));
		Assert.Null(App.Storage.getData(VPokerApp.SCRAPBOOKS));
		Assert.DoesNotContain(app.GameComponents, t => t == typeof(NativeLeaderboardsComponent));
	}

	[Fact]
	public void DataReadyReachesItsObserversAtStart()
	{
		GameObject hidden = null;
		Launch.Start(scene: () =>
		{
			hidden = new GameObject("after data");
			hidden.SetActive(false);
			EngineHost.Load<ActivateAfterDataIsLoaded>(a => a.enableGameObject = new[] { hidden });
		});
		Assert.True(hidden.activeSelf);
	}
}
