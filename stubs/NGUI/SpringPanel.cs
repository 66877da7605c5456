// Stand-in for NGUI 2.x: SpringPanel, which moves a clipped panel towards a target position over the frames.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
	/// <summary>
	/// The local position the panel moves to.
	/// </summary>
	public Vector3 target = Vector3.zero;

	/// <summary>
	/// How fast it gets there: each second the remaining distance shrinks by a factor of e^strength.
	/// </summary>
	public float strength = 10f;

	UIPanel mPanel;

	void Update()
	{
		Transform t = transform;
		Vector3 before = t.localPosition;
		float k = 1f - Mathf.Exp(-strength * Time.deltaTime);
		Vector3 after = Vector3.Lerp(before, target, k);
		if ((after - target).magnitude < 0.01f)
		{
			after = target;
			enabled = false;
		}
		MoveTo(after);
	}

	/// <summary>
	/// Moves the panel and shifts its clip the other way, so the clip stays put and the content scrolls under it.
	/// </summary>
	void MoveTo(Vector3 pos)
	{
		Transform t = transform;
		Vector3 offset = pos - t.localPosition;
		t.localPosition = pos;
		if (mPanel == null) mPanel = GetComponent<UIPanel>();
		if (mPanel != null)
		{
			Vector4 clip = mPanel.clipRange;
			clip.x -= offset.x;
			clip.y -= offset.y;
			mPanel.clipRange = clip;
		}
	}

	/// <summary>
	/// Starts (or retargets) the spring on the object.
	/// </summary>
	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.enabled = true;
		return sp;
	}
}
