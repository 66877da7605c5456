// Labels and counters (TickerLabel, CountUpLabel, TweenSlider).
using UnityEngine;

public class LabelTests
{
	[Fact]
	public void TickerCountsUpOverFiftyFramesAndJumpsDown()
	{
		Launch.Start();
		TickerLabel ticker = EngineHost.Load<TickerLabel>(t => t.gameObject.AddComponent<UILabel>().text = "100");
		UILabel label = ticker.GetComponent<UILabel>();
		// The first frame takes "100" as the starting value.
		EngineHost.Step();
		ticker.text = "600";
		EngineHost.Step();
		// One frame after the target becomes 600, the label moves by a fiftieth of the gap: 100 +
		// 500 / 50 = 110.
		Assert.Equal("110", label.text);
		// 49 more frames make 50 in all, reaching exactly 600.
		for (int i = 0; i < 49; i++) EngineHost.Step();
		Assert.Equal("600", label.text);
		ticker.text = "50";
		// A lower target is shown at once, without counting down.
		EngineHost.Step();
		Assert.Equal("50", label.text);
		ticker.text = "900";
		// skip shows the target without waiting for any frames.
		ticker.skip();
		Assert.Equal("900", label.text);
	}

	[Fact]
	public void CountUpLabelCountsFromStartToTargetAfterTheDelay()
	{
		Launch.Start();
		CountUpLabel count = EngineHost.Load<CountUpLabel>(c =>
		{
			c.startDelay = 0.5f;
			c.countDuration = 1f;
			c.targetValue = 1000f;
			c.prefixString = "$";
			c.formatString = "0";
		});
		EngineHost.Run(0.4f);
		UILabel label = count.GetComponent<UILabel>();
		// Before the 0.5 s delay the label stays empty.
		Assert.Equal("", label.text);
		EngineHost.Run(0.6f);
		int shown = int.Parse(label.text.Substring(1));
		// At 1.0 s the count is halfway through its 1 s run, so it is strictly between 0 and 1000.
		Assert.InRange(shown, 1, 999);
		EngineHost.Run(1f);
		Assert.Equal("$1000", label.text);
	}

	[Fact]
	public void TweenSliderMovesTheBarAndNeverShowsItEmpty()
	{
		Launch.Start();
		TweenSlider tween = EngineHost.Load<TweenSlider>(t => t.easeType = iTween.EaseType.linear);
		UISlider slider = tween.GetComponent<UISlider>();
		tween.DoTweenSlider(0f, 0.8f, 1f);
		EngineHost.Step();
		// After one frame of a tween starting at 0, the bar is already above 0.01.
		Assert.InRange(slider.sliderValue, 0.01f, 0.1f);
		EngineHost.Run(0.5f);
		Assert.InRange(slider.sliderValue, 0.3f, 0.6f);
		EngineHost.Run(0.6f);
		Assert.Equal(0.8f, slider.sliderValue, 3);
		// The iTween component is gone once the tween finishes.
		Assert.Null(tween.GetComponent<iTween>());
	}
}
