// Stand-in for NGUI 2.x: NGUITools, the helper functions the UI code calls (activation, children, destroying, lookups).
using UnityEngine;

public static class NGUITools
{
	/// <summary>
	/// Activating turns on the object and goes down into its children only when none of them is on (children hidden
	/// while a sibling is on stay hidden); deactivating turns off only the object itself (which hides everything below it).
	/// </summary>
	public static void SetActive(GameObject go, bool state)
	{
		if (go == null) return;
		if (state) Activate(go.transform);
		else go.SetActive(false);
	}

	static void Activate(Transform t)
	{
		t.gameObject.SetActive(true);
		for (int i = 0; i < t.childCount; ++i)
			if (t.GetChild(i).gameObject.activeSelf) return;
		for (int i = 0; i < t.childCount; ++i) Activate(t.GetChild(i));
	}

	/// <summary>
	/// Sets the state of the object's direct children; the object itself is left alone.
	/// </summary>
	public static void SetActiveChildren(GameObject go, bool state)
	{
		if (go == null) return;
		Transform t = go.transform;
		for (int i = 0; i < t.childCount; ++i) SetActive(t.GetChild(i).gameObject, state);
	}

	/// <summary>
	/// Adds a copy of the prefab below the parent, keeping the prefab's local position, rotation and scale. The copy
	/// takes the parent's layer. A null prefab gives a new empty child.
	/// </summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (prefab != null) ? (GameObject)Object.Instantiate(prefab) : new GameObject();
		if (parent != null)
		{
			Transform t = go.transform;
			Vector3 pos = (prefab != null) ? prefab.transform.localPosition : Vector3.zero;
			Quaternion rot = (prefab != null) ? prefab.transform.localRotation : Quaternion.identity;
			Vector3 scale = (prefab != null) ? prefab.transform.localScale : Vector3.one;
			t.parent = parent.transform;
			t.localPosition = pos;
			t.localRotation = rot;
			t.localScale = scale;
			go.layer = parent.layer;
		}
		return go;
	}

	/// <summary>
	/// Destroys the object at the end of the frame. A game object is taken out of its parent first, so it no longer
	/// counts among the parent's children (grids and tables lay out without it).
	/// </summary>
	public static void Destroy(Object obj)
	{
		if (obj == null) return;
		GameObject go = obj as GameObject;
		if (go != null) go.transform.parent = null;
		Object.Destroy(obj);
	}

	/// <summary>
	/// The first component of type T on the object or on one of its parents.
	/// </summary>
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		if (go == null) return null;
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T comp = t.gameObject.GetComponent<T>();
			if (comp != null) return comp;
		}
		return null;
	}

	/// <summary>
	/// The path of the object from its root, for logs: "Root/Child/Object".
	/// </summary>
	public static string GetHierarchy(GameObject obj)
	{
		if (obj == null) return "";
		string path = obj.name;
		for (Transform t = obj.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
		return path;
	}

	/// <summary>
	/// A random whole number from min to max, both included.
	/// </summary>
	public static int RandomRange(int min, int max)
	{
		if (min == max) return min;
		return Random.Range(min, max + 1);
	}
}
