// Stand-in for NGUI 2.x: UIDraggablePanel, a scrollable clipped panel; it keeps its drag settings and start position.
using UnityEngine;

public class UIDraggablePanel : MonoBehaviour
{
	/// <summary>
	/// How far the panel moves per unit of drag on each axis; a zero axis does not scroll.
	/// </summary>
	public Vector3 scale = Vector3.one;

	/// <summary>
	/// How much of the drag speed carries on as momentum after the touch ends.
	/// </summary>
	public float momentumAmount = 35f;

	/// <summary>
	/// The drag speed that is still carrying the panel along.
	/// </summary>
	public Vector3 currentMomentum = Vector3.zero;

	UIPanel mPanel;
	bool mHaveStart;
	Vector3 mStartPosition;
	Vector4 mStartClip;

	/// <summary>
	/// The clipped panel on this object.
	/// </summary>
	public UIPanel panel
	{
		get
		{
			if (mPanel == null) mPanel = GetComponent<UIPanel>();
			return mPanel;
		}
	}

	void Awake()
	{
		RememberStart();
	}

	void RememberStart()
	{
		if (mHaveStart) return;
		mHaveStart = true;
		mStartPosition = transform.localPosition;
		if (panel != null) mStartClip = panel.clipRange;
	}

	/// <summary>
	/// Where the content should be scrolled to, 0 to 1 on each axis. There is no content size to scroll over, so the
	/// panel does not move.
	/// </summary>
	public void SetDragAmount(float x, float y, bool updateScrollbars)
	{
	}

	/// <summary>
	/// Stops any motion and puts the panel (and its clip) back where it started.
	/// </summary>
	public void ResetPosition()
	{
		RememberStart();
		currentMomentum = Vector3.zero;
		SpringPanel sp = GetComponent<SpringPanel>();
		if (sp != null) sp.enabled = false;
		transform.localPosition = mStartPosition;
		if (panel != null) panel.clipRange = mStartClip;
	}
}
