// Stand-in for NGUI 2.x's inventory example: InvDatabase, a list of item definitions; every enabled one is searchable.
using System.Collections.Generic;
using UnityEngine;

public class InvDatabase : MonoBehaviour
{
	static List<InvDatabase> mList = new List<InvDatabase>();

	/// <summary>
	/// The enabled databases, in the order they were enabled.
	/// </summary>
	public static List<InvDatabase> list
	{
		get
		{
			mList.RemoveAll(delegate(InvDatabase db) { return db == null; });
			return mList;
		}
	}

	public List<InvBaseItem> items = new List<InvBaseItem>();

	void OnEnable()
	{
		if (!mList.Contains(this)) mList.Add(this);
	}

	void OnDisable()
	{
		mList.Remove(this);
	}

	/// <summary>
	/// The definition with that id in any enabled database, or null.
	/// </summary>
	public static InvBaseItem FindByID(int id)
	{
		List<InvDatabase> dbs = list;
		for (int i = 0; i < dbs.Count; ++i)
		{
			List<InvBaseItem> items = dbs[i].items;
			for (int j = 0; j < items.Count; ++j)
			{
				if (items[j] != null && items[j].id == id) return items[j];
			}
		}
		return null;
	}
}
