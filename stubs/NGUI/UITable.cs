// Stand-in for NGUI 2.x: UITable, which stacks its active children (ordered by name) one below the other.
using System.Collections.Generic;
using UnityEngine;

public class UITable : MonoBehaviour
{
	List<Transform> mChildren = new List<Transform>();

	/// <summary>
	/// The children as of the last Reposition (filled on first use). Entries destroyed since then read as null.
	/// </summary>
	public List<Transform> children
	{
		get
		{
			if (mChildren.Count == 0) CollectChildren();
			return mChildren;
		}
	}

	void Start()
	{
		Reposition();
	}

	void CollectChildren()
	{
		mChildren.Clear();
		Transform myTrans = transform;
		for (int i = 0; i < myTrans.childCount; ++i)
		{
			Transform t = myTrans.GetChild(i);
			if (t != null && t.gameObject.activeSelf) mChildren.Add(t);
		}
		mChildren.Sort(delegate(Transform a, Transform b) { return string.CompareOrdinal(a.name, b.name); });
	}

	/// <summary>
	/// Lays the active children out from the top down, in name order. Each child takes as much height as its tallest
	/// active widget (an NGUI 2.x widget's size is its local scale).
	/// </summary>
	public void Reposition()
	{
		CollectChildren();
		float y = 0f;
		for (int i = 0; i < mChildren.Count; ++i)
		{
			Transform t = mChildren[i];
			t.localPosition = new Vector3(t.localPosition.x, y, t.localPosition.z);
			y -= HeightOf(t);
		}
	}

	static float HeightOf(Transform t)
	{
		float height = 0f;
		UIWidget[] widgets = t.GetComponentsInChildren<UIWidget>();
		for (int i = 0; i < widgets.Length; ++i)
		{
			Transform wt = widgets[i].transform;
			float h = Mathf.Abs(wt == t ? t.localScale.y : wt.localScale.y * t.localScale.y);
			if (h > height) height = h;
		}
		return height;
	}
}
