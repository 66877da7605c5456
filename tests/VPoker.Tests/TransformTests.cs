// Transforms and scrolling (FreezeLocalPosition, FreezeRotation, shake, rotate, ResetScrollBar, UICenterOnTarget).
using UnityEngine;

public class TransformTests
{
	[Fact]
	public void FrozenAxesStayAndTheOthersMove()
	{
		Launch.Start();
		// Y is frozen at its starting 2, so after one step only X and Z keep the moved values 5
		// and 7.
		FreezeLocalPosition freeze = EngineHost.Load<FreezeLocalPosition>(f => { f.transform.localPosition = new Vector3(1f, 2f, 3f); f.freezeY = true; });
		freeze.transform.localPosition = new Vector3(5f, 6f, 7f);
		EngineHost.Step();
		Assert.Equal(new Vector3(5f, 2f, 7f), freeze.transform.localPosition);

		GameObject parent = new GameObject("parent");
		parent.transform.rotation = Quaternion.Euler(0f, 0f, 45f);
		FreezeRotation upright = EngineHost.Load<FreezeRotation>();
		// The parent is turned 45° about Z, yet after a second of running the child's world
		// rotation stays at 0 on Z.
		upright.transform.parent = parent.transform;
		// At a speed of 90, one second of running turns the spinner to 90° on Z, checked to the
		// nearest degree.
		rotate spinner = EngineHost.Load<rotate>(r => r.rotateSpeed = 90f);
		EngineHost.Run(1f);
		Assert.Equal(0f, upright.transform.rotation.z, 4);
		Assert.Equal(90f, spinner.transform.localEulerAngles.z, 0);
	}

	[Fact]
	public void ShakeJoltsWithinTheMagnitudeAndSettlesBack()
	{
		Launch.Start();
		shake s = EngineHost.Load<shake>(x =>
		{
			x.shakePosition = true;
			x.positionMagnitude = new Vector3(10f, 0f, 0f);
			x.startDelay = 0f;
			// With no start delay and no loop, the shake begins on the first step and runs only
			// once.
			x.loopType = iTween.LoopType.none;
		});
		bool moved = false;
		for (int i = 0; i < 10; i++)
		{
			EngineHost.Step();
			Vector3 p = s.transform.localPosition;
			// Over the first ten steps X stays within ±10, its magnitude, and Y, whose magnitude
			// is 0, never moves; at least one step must leave X away from zero.
			Assert.InRange(p.x, -10f, 10f);
			Assert.Equal(0f, p.y);
			moved |= p.x != 0f;
		}
		Assert.True(moved);
		EngineHost.Run(1f);
		// After a further second the shake has ended and the object is back at the origin.
		Assert.Equal(Vector3.zero, s.transform.localPosition);
	}

	[Fact]
	public void ScrollBarResetsWhenTheSceneStartsAndOnClick()
	{
		Launch.Start();
		// The reset value 0.2 is applied on the first step, replacing 0.7, and again on a tap,
		// replacing 0.9.
		ResetScrollBar reset = EngineHost.Load<ResetScrollBar>(r => { r.bar.scrollValue = 0.7f; r.resetValue = 0.2f; });
		EngineHost.Step();
		Assert.Equal(0.2f, reset.bar.scrollValue);
		reset.bar.scrollValue = 0.9f;
		EngineHost.Tap(reset.gameObject);
		Assert.Equal(0.2f, reset.bar.scrollValue);
	}

	[Fact]
	public void CenterOnTargetSpringsThePanelToTheTarget()
	{
		Launch.Start();
		GameObject root = new GameObject("UI");
		GameObject list = new GameObject("list");
		list.transform.parent = root.transform;
		list.AddComponent<UIPanel>().clipRange = new Vector4(0f, 0f, 200f, 200f);
		// The panel's scale is 0 on Y, so the panel moves on X only: the item at (300, 40) is
		// brought in on X while the list's Y stays 0.
		list.AddComponent<UIDraggablePanel>().scale = new Vector3(1f, 0f, 0f);
		GameObject item = new GameObject("item");
		item.transform.parent = list.transform;
		item.transform.localPosition = new Vector3(300f, 40f, 0f);
		UICenterOnTarget center = EngineHost.Load<UICenterOnTarget>(c => c.halfOffset = false);
		center.transform.parent = list.transform;
		// With halfOffset off, the list springs to -300 on X, which puts the item at the clip's
		// centre, and the clip range shifts by +300 to match.
		center.RecenterOnGameObject(item);
		EngineHost.Run(2f);
		Assert.Same(item, center.centeredObject);
		Assert.Equal(-300f, list.transform.localPosition.x, 1);
		Assert.Equal(0f, list.transform.localPosition.y);
		Assert.Equal(300f, list.GetComponent<UIPanel>().clipRange.x, 1);

		// With the half offset (the default) the target goes half the clip's width right of its center.
		center.halfOffset = true;
		// With the half offset on, the list stops at -(300 - 200 / 2) = -200.
		center.RecenterOnGameObject(item);
		EngineHost.Run(2f);
		Assert.Equal(-200f, list.transform.localPosition.x, 1);

		// A UICenterOnTarget that has no draggable panel above it disables itself when asked to
		// recenter.
		UICenterOnTarget loose = EngineHost.Load<UICenterOnTarget>();
		loose.RecenterOnGameObject(item);
		Assert.False(loose.enabled);
	}
}
