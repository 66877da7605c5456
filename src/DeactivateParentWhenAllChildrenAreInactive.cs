/*
 * Each frame counts this object's active children and, when none are active, deactivates this
 * object's parent rather than this object itself.
 */
using UnityEngine;
using pririto.storage;

public class DeactivateParentWhenAllChildrenAreInactive : MonoBehaviour 
{
	
	// Use this for initialization
	void Start () 
	{
		
	}

	void Update () 
	{
		int count = 0;
		for(int i = 0; i < transform.GetChildCount(); i++)
		{
			if(transform.GetChild(i).gameObject.activeSelf)
			{
				count++;
			}
		}
		if(count == 0)
		{
			NGUITools.SetActive(transform.parent.gameObject, false);
		}
	}
}
