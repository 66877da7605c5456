// Stand-in for NGUI 2.x: UIScrollBar, a scroll bar that keeps its position (0 to 1).
using UnityEngine;

public class UIScrollBar : MonoBehaviour
{
	[SerializeField] float mScroll;

	public float scrollValue
	{
		get { return mScroll; }
		set { mScroll = Mathf.Clamp01(value); }
	}
}
