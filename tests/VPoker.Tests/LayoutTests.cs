// A change of screen shape applies each saved portrait/landscape preset.
using UnityEngine;

public class LayoutTests
{
	/// <summary>
	/// Sets the faked screen size. Width below height (768 by 1024) is portrait here, and the
	/// reverse (1024 by 768) is landscape.
	/// </summary>
	static void Shape(int width, int height)
	{
		Screen.width = width;
		Screen.height = height;
	}

	[Fact]
	public void TurningTheScreenAppliesEachSavedPreset()
	{
		// The shape is set inside the scene callback, so the scene starts in portrait and every
		// layout component first loads against a portrait screen.
		Launch.Start(scene: () => Shape(768, 1024));
		// Two separate holders let the parent swap be checked by identity with Assert.Same.
		Transform portraitHolder = new GameObject("portrait").transform, landscapeHolder = new GameObject("landscape").transform;
		UISavedLayoutTransform placed = EngineHost.Load<UISavedLayoutTransform>(l =>
		{
			l.portraitLayout = new UISavedLayoutTransform.UISavedLayoutData { position = new Vector3(0, 100, 0) };
			l.landscapeLayout = new UISavedLayoutTransform.UISavedLayoutData { position = new Vector3(200, 0, 0), rotation = new Vector3(0, 0, 90), scale = new Vector3(2, 2, 1) };
		});
		UISavedLayoutPanel clipped = EngineHost.Load<UISavedLayoutPanel>(l =>
		{
			// The panel is added in the load callback, before the first step, so the layout has a
			// UIPanel to set clipping on. The tween layouts below add their tween components the
			// same way.
			l.gameObject.AddComponent<UIPanel>();
			l.portraitLayout = new UISavedLayoutPanel.UISavedLayoutData { size = new Vector2(320, 480) };
			l.landscapeLayout = new UISavedLayoutPanel.UISavedLayoutData { center = new Vector2(10, 0), size = new Vector2(480, 320), softness = new Vector2(4, 4) };
		});
		UISavedLayoutParent moved = EngineHost.Load<UISavedLayoutParent>(l => { l.portraitParent = portraitHolder; l.landscapeParent = landscapeHolder; });
		UISavedLayoutSetActive shown = EngineHost.Load<UISavedLayoutSetActive>(l =>
		{
			l.portraitLayout = new UISavedLayoutSetActive.UISavedLayoutData { activeState = false };
			l.landscapeLayout = new UISavedLayoutSetActive.UISavedLayoutData { activeState = true };
		});
		UISavedLayoutSetAlpha faded = EngineHost.Load<UISavedLayoutSetAlpha>(l =>
		{
			l.portraitLayout = new UISavedLayoutSetAlpha.UISavedLayoutData { alpha = 0.5f };
			l.landscapeLayout = new UISavedLayoutSetAlpha.UISavedLayoutData { alpha = 1f };
		});
		UISavedLayoutSlider bar = EngineHost.Load<UISavedLayoutSlider>(l => { l.portraitFullSize = new Vector2(200, 20); l.landscapeFullSize = new Vector2(400, 20); });
		UISavedLayoutTweenRotation turn = EngineHost.Load<UISavedLayoutTweenRotation>(l =>
		{
			l.gameObject.AddComponent<TweenRotation>();
			l.portraitLayout = new UISavedLayoutTweenRotation.UISavedLayoutData { to = new Vector3(0, 0, 90) };
			l.landscapeLayout = new UISavedLayoutTweenRotation.UISavedLayoutData { to = new Vector3(0, 0, 180) };
		});
		UISavedLayoutTweenScale grow = EngineHost.Load<UISavedLayoutTweenScale>(l =>
		{
			l.gameObject.AddComponent<TweenScale>();
			l.portraitLayout = new UISavedLayoutTweenScale.UISavedLayoutData { from = Vector3.one, to = new Vector3(1.2f, 1.2f, 1) };
			l.landscapeLayout = new UISavedLayoutTweenScale.UISavedLayoutData { from = Vector3.one, to = new Vector3(1.5f, 1.5f, 1) };
		});
		UISavedLayoutUIGrid cells = EngineHost.Load<UISavedLayoutUIGrid>(l =>
		{
			l.portraitLayoutData = new UISavedLayoutUIGrid.UISavedLayoutUIGridData { maxPerLine = 2, arrangement = UIGrid.Arrangement.Horizontal };
			l.landscapeLayoutData = new UISavedLayoutUIGrid.UISavedLayoutUIGridData { maxPerLine = 4, cellWidth = 120 };
		});
		// UISavedLayoutUIRoot is loaded with no presets, yet the checks still expect its UIRoot
		// height to move between 480 and 540.
		UISavedLayoutUIRoot root = EngineHost.Load<UISavedLayoutUIRoot>();
		UIGridOrientation list = EngineHost.Load<UIGridOrientation>(g =>
		{
			g.landscapeView = UIGrid.Arrangement.Horizontal;
			g.widthPortrait = 100;
			g.widthLandscape = 200;
			g.panelClipPosPortait = new Vector4(0, 0, 300, 600);
			g.panelClipPosLandscape = new Vector4(0, 0, 600, 300);
		});
		// One step lets the loaded components run and apply the portrait presets before the first
		// checks.
		EngineHost.Step();

		// Three passes check portrait, landscape, then portrait again, so turning back must
		// restore every portrait value, not just apply the landscape ones once.
		for (int turnNo = 0; turnNo < 3; turnNo++)
		{
			bool land = turnNo == 1;
			Assert.Equal(land ? UISavedLayoutType.Landscape : UISavedLayoutType.Portrait, UISavedLayoutsManager.Instance.currentLayoutType);
			Assert.Equal(land ? new Vector3(200, 0, 0) : new Vector3(0, 100, 0), placed.transform.localPosition);
			// The portrait preset gives no scale or rotation, yet identity scale and zero rotation
			// are expected in portrait.
			Assert.Equal(land ? new Vector3(2, 2, 1) : Vector3.one, placed.transform.localScale);
			Assert.True(Quaternion.Euler(0, 0, land ? 90 : 0) == placed.transform.localRotation);
			UIPanel panel = clipped.GetComponent<UIPanel>();
			// clipRange packs center and size as (x, y, width, height): landscape center (10, 0)
			// with size (480, 320) gives (10, 0, 480, 320).
			Assert.Equal(land ? new Vector4(10, 0, 480, 320) : new Vector4(0, 0, 320, 480), panel.clipRange);
			Assert.Equal(land ? new Vector2(4, 4) : Vector2.zero, panel.clipSoftness);
			Assert.Same(land ? landscapeHolder : portraitHolder, moved.transform.parent);
			Assert.Equal(land, shown.target.activeSelf);
			Assert.Equal(land ? 1f : 0.5f, faded.panel.alpha);
			Assert.Equal(land ? new Vector2(400, 20) : new Vector2(200, 20), bar.GetComponent<UISlider>().fullSize);
			Assert.Equal(new Vector3(0, 0, land ? 180 : 90), turn.GetComponent<TweenRotation>().to);
			Assert.Equal(land ? new Vector3(1.5f, 1.5f, 1) : new Vector3(1.2f, 1.2f, 1), grow.GetComponent<TweenScale>().to);
			UIGrid grid = cells.GetComponent<UIGrid>();
			// The landscape grid preset leaves arrangement unset and Vertical is expected there.
			// The portrait preset leaves cellWidth unset and 160 is expected there.
			Assert.Equal(land ? UIGrid.Arrangement.Vertical : UIGrid.Arrangement.Horizontal, grid.arrangement);
			Assert.Equal(land ? 4 : 2, grid.maxPerLine);
			Assert.Equal(land ? 120f : 160f, grid.cellWidth);
			Assert.Equal(land ? 540 : 480, root.GetComponent<UIRoot>().manualHeight);
			// Only landscapeView is set on UIGridOrientation, and portrait is expected as
			// Vertical. The drag panel's scale turns from up to right with the screen.
			Assert.Equal(land ? UIGrid.Arrangement.Horizontal : UIGrid.Arrangement.Vertical, list.grid.arrangement);
			Assert.Equal(land ? 200f : 100f, list.grid.cellWidth);
			Assert.Equal(land ? new Vector4(0, 0, 600, 300) : new Vector4(0, 0, 300, 600), list.panel.clipRange);
			Assert.Equal(land ? Vector3.right : Vector3.up, list.dragPanel.scale);

			// The shape flips after the checks. Pass 0 moves to 1024 by 768 for the landscape
			// pass, pass 1 moves back to 768 by 1024, and the step applies it before the next
			// pass.
			if (land) Shape(768, 1024); else Shape(1024, 768);
			EngineHost.Step();
		}
	}

	[Fact]
	public void DestroyedLayoutsNoLongerFollowTheScreen()
	{
		Launch.Start(scene: () => Shape(768, 1024));
		Transform portraitHolder = new GameObject("portrait").transform;
		UISavedLayoutParent moved = EngineHost.Load<UISavedLayoutParent>(l => { l.portraitParent = portraitHolder; l.landscapeParent = new GameObject("landscape").transform; });
		UIGridOrientation list = EngineHost.Load<UIGridOrientation>(g => g.landscapeView = UIGrid.Arrangement.Horizontal);
		EngineHost.Step();
		// The game object and grid are kept before the components are destroyed, because the
		// checks afterwards need objects that outlive them.
		GameObject movedObject = moved.gameObject;
		UIGrid grid = list.grid;
		Object.Destroy(moved);
		Object.Destroy(list);
		// This step lets both destroys finish before the screen turns.
		EngineHost.Step();

		Shape(1024, 768);
		EngineHost.Step();
		// The parent stays the portrait holder and the grid stays Vertical, so a destroyed layout
		// no longer reacts to the landscape turn.
		Assert.Same(portraitHolder, movedObject.transform.parent);
		Assert.Equal(UIGrid.Arrangement.Vertical, grid.arrangement);
	}

	[Fact]
	public void CarouselShowsTheFrontCardsForTheLayoutAndItsArrowSpinsTheHinge()
	{
		Launch.Start();
		HingeJoint hinge = new GameObject("hinge").AddComponent<HingeJoint>();
		UICarousel carousel = EngineHost.Load<UICarousel>(c =>
		{
			// The carousel's own hinge object is removed and the shared hinge put in its place, so
			// the arrow and the carousel act on one joint.
			Object.DestroyImmediate(c.hingeJoint.gameObject);
			c.hingeJoint = hinge;
			// The hide depths differ in sign per orientation, which changes which of the four
			// cards count as front cards.
			c.hideAtZPortrait = -0.1f;
			c.hideAtZLandscape = 0.1f;
			for (int i = 0; i < 4; i++) new GameObject("card" + i).transform.parent = c.transform;
		});
		UICarouselArrowSpin arrow = EngineHost.Load<UICarouselArrowSpin>(a => a.hinge = hinge);
		// Two steps run before each read of the cards, both at start and after the turn to
		// landscape.
		EngineHost.Step();
		EngineHost.Step();
		// In portrait only the first card shows. After the turn, cards 0, 1 and 3 show and card 2
		// stays hidden.
		Assert.Equal(new[] { true, false, false, false }, Cards(carousel));

		Shape(1024, 768);
		EngineHost.Step();
		EngineHost.Step();
		Assert.Equal(new[] { true, true, false, true }, Cards(carousel));

		EngineHost.Tap(arrow.gameObject);
		// The arrow's tap shows up as a relative torque of 100 on the y axis of the hinge's
		// rigidbody.
		Assert.Equal(new Vector3(0, 100, 0), hinge.rigidbody.relativeTorque);
	}

	/// <summary>
	/// Reads the active flag of the carousel's first four children in child order. It needs at
	/// least four children, which the test adds.
	/// </summary>
	static bool[] Cards(UICarousel carousel)
	{
		bool[] shown = new bool[4];
		for (int i = 0; i < 4; i++) shown[i] = carousel.transform.GetChild(i).gameObject.activeSelf;
		return shown;
	}

	[Fact]
	public void TabletIsToldByItsScreenSizeAndAutorotationIsOpened()
	{
		// At 132 dpi a 1024 by 768 screen measures about 7.8 by 5.8 inches.
		Launch.Start(scene: () => { Shape(1024, 768); Screen.dpi = 132; });
		// Portrait autorotation starts off, so the later check shows the recognizer switching it
		// back on.
		Screen.autorotateToPortrait = false;
		EngineHost.Load<ScreenRecognizer>();
		// isTablet is already set right after loading, while the orientation and autorotation
		// flags change only after the step.
		Assert.True(ScreenRecognizer.isTablet);
		EngineHost.Step();
		Assert.Equal(ScreenOrientation.AutoRotation, Screen.orientation);
		Assert.True(Screen.autorotateToPortrait && Screen.autorotateToLandscapeLeft);

		// A second launch with the default scene shape is not taken as a tablet.
		Launch.Start();
		EngineHost.Load<ScreenRecognizer>();
		Assert.False(ScreenRecognizer.isTablet);
	}

	[Fact]
	public void NarrowScreensAreLetterboxed()
	{
		Launch.Start();
		// The root height starts at 480 so the step's change to 540 is visible. With the default
		// screen the letterbox panel shows; at 1136 by 640 the height returns to 480 and the panel
		// hides.
		AspectRatioManager aspect = EngineHost.Load<AspectRatioManager>(a => a.GetComponent<UIRoot>().manualHeight = 480);
		EngineHost.Step();
		Assert.Equal(540, aspect.GetComponent<UIRoot>().manualHeight);
		Assert.True(aspect.letterBoxPanel.gameObject.activeSelf);
		Shape(1136, 640);
		EngineHost.Step();
		Assert.Equal(480, aspect.GetComponent<UIRoot>().manualHeight);
		Assert.False(aspect.letterBoxPanel.gameObject.activeSelf);
	}
}
