// Tweens and fades (FadeInOnActivate, FadeOutWhenTriggered, HideSelfAfterTweens, OnDisableResetTween(s), WelcomeEffect, SaveAlpha).
using UnityEngine;

/// <summary>
/// Each test loads one component with EngineHost.Load, sets its fields in the callback, then drives
/// time with Run or Step and checks the widget's alpha or the object's active state.
/// </summary>
public class FadeTests
{
	[Fact]
	public void FadeInStartsHiddenFadesInAfterTheDelayAndRunsOnce()
	{
		Launch.Start();
		FadeInOnActivate fade = EngineHost.Load<FadeInOnActivate>(f =>
		{
			f.gameObject.AddComponent<UISprite>();
			// The 0.5 s delay paired with runOnce lets one object check both the late start and
			// that a second activation does not replay the fade.
			f.delay = 0.5f;
			f.runOnce = true;
		});
		UISprite sprite = fade.GetComponent<UISprite>();
		// Without a delay the fade starts at once, from hidden.
		UISprite now = EngineHost.Load<FadeInOnActivate>(f => f.gameObject.AddComponent<UISprite>()).GetComponent<UISprite>();
		// At 0.4 s the delayed sprite is still at 0, since 0.4 is under its 0.5 delay, while the
		// undelayed sprite is already partway up.
		EngineHost.Run(0.4f);
		Assert.Equal(0f, sprite.alpha);
		Assert.InRange(now.alpha, 0.2f, 0.6f);
		// 0.4 + 1.3 = 1.7 s is past the delay and the whole fade, so alpha must sit at exactly 1.
		EngineHost.Run(1.3f);
		Assert.Equal(1f, sprite.alpha);
		// Deactivating and reactivating would normally restart the fade from hidden; with runOnce,
		// alpha is still 1 one frame later.
		fade.gameObject.SetActive(false);
		fade.gameObject.SetActive(true);
		EngineHost.Step();
		Assert.Equal(1f, sprite.alpha);
	}

	[Fact]
	public void FadeOutHidesTheObjectOrFadesBackIn()
	{
		Launch.Start();
		// disableWhenComplete is left unset, and the test expects this object to be switched off
		// once its 0.5 s fade ends.
		FadeOutWhenTriggered hide = EngineHost.Load<FadeOutWhenTriggered>(f => { f.gameObject.AddComponent<UISprite>(); f.autoFadeOutOnActivate = true; f.fadeTime = 0.5f; });
		FadeOutWhenTriggered back = EngineHost.Load<FadeOutWhenTriggered>(f =>
		{
			f.gameObject.AddComponent<UISprite>();
			f.fadeTime = 0.5f;
			f.disableWhenComplete = false;
			f.fadeOutThenFadeBackIn = true;
		});
		// Unlike hide, back does not fade on activation, so its fade-out has to be started here.
		back.FadeOut();
		EngineHost.Run(0.25f);
		// 0.25 s into a 0.5 s fade, the wide range allows for frame steps and easing.
		Assert.InRange(back.GetComponent<UISprite>().alpha, 0.25f, 0.75f);
		EngineHost.Run(0.6f);
		Assert.False(hide.gameObject.activeSelf);
		Assert.True(back.gameObject.activeSelf);
		// By 1.45 s the fade back in has finished, and alpha returns to exactly 1.
		EngineHost.Run(0.6f);
		Assert.Equal(1f, back.GetComponent<UISprite>().alpha);
	}

	[Fact]
	public void WindowHidesItselfAfterItsLongestTween()
	{
		Launch.Start();
		HideSelfAfterTweens window = EngineHost.Load<HideSelfAfterTweens>(w =>
		{
			GameObject child = new GameObject("slide");
			child.transform.parent = w.transform;
			// The 2 s position tween is the only tween under the window, so the hide should come
			// just after 2 s. The 1.9 s and 2.1 s checks bracket that time.
			child.AddComponent<TweenPosition>().duration = 2f;
		});
		EngineHost.Run(1.9f);
		Assert.True(window.gameObject.activeSelf);
		EngineHost.Run(0.2f);
		Assert.False(window.gameObject.activeSelf);
	}

	[Fact]
	public void HidingRewindsTheTweensBelow()
	{
		Launch.Start();
		// Both resetter types are put through the same checks.
		Component[] resetters = { EngineHost.Load<OnDisableResetTween>(), EngineHost.Load<OnDisableResetTweens>() };
		foreach (Component resetter in resetters)
		{
			GameObject child = new GameObject("slide");
			child.transform.parent = resetter.transform;
			TweenPosition tween = child.AddComponent<TweenPosition>();
			// A non-zero target makes a rewound position distinguishable from a finished one.
			tween.to = new Vector3(100f, 0f, 0f);
			// 1.1 s lets the tween finish with its other settings left at their defaults. The
			// disabled state on the next line confirms that it finished.
			EngineHost.Run(1.1f);
			Assert.False(tween.enabled);
			// Hiding the parent must rewind the child to zero and re-enable the tween at once,
			// because the checks that follow run without another frame.
			resetter.gameObject.SetActive(false);
			Assert.Equal(Vector3.zero, child.transform.localPosition);
			Assert.True(tween.enabled);
		}
	}

	[Fact]
	public void WelcomeEffectPlaysInOnEnableAndOutBeforeHiding()
	{
		Launch.Start();
		TweenPosition slide = null;
		WelcomeEffect welcome = EngineHost.Load<WelcomeEffect>(w =>
		{
			GameObject gift = new GameObject("gift");
			gift.transform.parent = w.transform;
			// Starting the gift at (7, 7, 0) shows that the −200 seen after loading comes from the
			// tween's from value, not from where the object was placed.
			gift.transform.localPosition = new Vector3(7f, 7f, 0f);
			slide = gift.AddComponent<TweenPosition>();
			slide.from = new Vector3(0f, -200f, 0f);
			w.tweensP = new[] { slide };
			w.tweensR = new[] { gift.AddComponent<TweenRotation>() };
		});
		// Right after loading, the slide is at its from position, so enabling the effect started
		// the tweens forward from the beginning.
		Assert.Equal(new Vector3(0f, -200f, 0f), slide.transform.localPosition);
		EngineHost.Run(1.1f);
		Assert.Equal(Vector3.zero, slide.transform.localPosition);
		// Reverse plays the tweens back to their from values and then deactivates the effect's own
		// object, as the two checks after 1.1 s require.
		welcome.Reverse();
		EngineHost.Run(1.1f);
		Assert.Equal(new Vector3(0f, -200f, 0f), slide.transform.localPosition);
		Assert.False(welcome.gameObject.activeSelf);
	}

	[Fact]
	public void SaveAlphaRestoresTheSavedAlphasOnReshow()
	{
		Launch.Start();
		SaveAlpha book = EngineHost.Load<SaveAlpha>(s =>
		{
			s.scraps = new[] { new GameObject("scrap").AddComponent<UITexture>() };
			// The scrap texture and chest sprite are separate objects, not children of the book,
			// so only SaveAlpha can restore them.
			s.chests = new[] { new GameObject("chest").AddComponent<UISprite>() };
		});
		book.scraps[0].alpha = 0.5f;
		book.chests[0].alpha = 0.25f;
		// Save is invoked by message and records the alphas at that moment, 0.5 and 0.25. The
		// later values of 1 must not survive the reshow.
		book.SendMessage("Save");
		book.scraps[0].alpha = 1f;
		book.chests[0].alpha = 1f;
		book.gameObject.SetActive(false);
		book.gameObject.SetActive(true);
		Assert.Equal(0.5f, book.scraps[0].alpha);
		Assert.Equal(0.25f, book.chests[0].alpha);
	}
}
