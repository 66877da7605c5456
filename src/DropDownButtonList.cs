/*
 * Sizes a dropdown's background to reach the bottom of its active buttons. On enable a coroutine
 * waits 0.1 seconds, gathers the table's active children, repositions the table and sorts the
 * buttons by name. It then moves scaleNode onto the last button and stretches the background's y
 * scale to that button's local offset plus yOffset plus the height of the first collider in its
 * hierarchy. The colliders list is scratch state that the recursive search fills and each lookup
 * clears.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DropDownButtonList : MonoBehaviour
{
    public GameObject background;
    public UITable table;

	public GameObject scaleNode;
    public float yOffset = 20f;
	
	
	private List<Collider> colliders = new List<Collider>();
	private List<GameObject> activeButtons = new List<GameObject>();
		
    void OnEnable()
    {
        StartCoroutine(FitBackground());
    }

    private void InitializedList()
    {
        activeButtons.Clear();

        // Only direct children of the table are checked, and inactive ones are left out.
        int childCount = table.transform.GetChildCount();
        if (childCount > 0)
        {
            for (int i = 0; i < childCount; i++)
            {
                GameObject go = table.transform.GetChild(i).gameObject;
                if (go.activeSelf)
                {
                    activeButtons.Add(go);
                }
                else
                {
                    continue;
                }
            }
        }
    }

	/// <summary>
	/// Lets walk through our children and find a single collider
	/// </summary>
	/// <returns>
	/// The collider in button.
	/// </returns>
	private Collider GetColliderInButton(Transform t)
	{
		// Clearing first keeps colliders found under an earlier button out of this result.
		colliders.Clear();
		// The search visits a node before its children, so the first entry is the collider nearest
		// the top of the hierarchy; when none exists, null is returned.
		GetColliderRecursively(t);
		Collider col = null;
		if(colliders.Count>0)
		{
			Debug.Log("Found "+colliders.Count + " collider(s) in hierarchy of " + t.name);
			col = colliders[0];
		}
		else
		{
			Debug.Log("No colliders were found in hierarchy of " + t.name);
		}
		
		return col;
	}
	
	/// <summary>
	/// Helper funciton to process our array of colliders
	/// </summary>
	private void GetColliderRecursively(Transform t)
	{		
		Collider col = t.GetComponent<Collider>();
		if(col!=null)
		{
			colliders.Add(col);
		}		
		if(t.GetChildCount() > 0) {
			foreach(Transform child in t)
			{
				GetColliderRecursively(child);
			}
			
        }
    }

	
    public IEnumerator FitBackground()
    {
        Debug.LogWarning("FITBACKGROUND!!!!!!!!!!!");
        // The children's active state is read only after this delay.
        yield return new WaitForSeconds(0.1f);
        InitializedList();
        table.Reposition();
        // After sorting by name the final entry is the button with the greatest name, for example
        // "02_Button" after "01_Button".
        activeButtons.Sort(delegate(GameObject go1, GameObject go2)
		                   {return go1.name.CompareTo(go2.name);});
        // Without a background or scale node, only the list and the table layout are updated.
        if (background != null && scaleNode != null)
        {
        GameObject last=	GetLastButton();
			
			Debug.LogWarning(last.name);
			
            scaleNode.transform.position = last.transform.position;
			
			// After placing scaleNode at the button's world position, its local y is the button's
			// offset in scaleNode's parent space; Abs keeps the height positive. With FinalY -180,
			// yOffset 20 and a collider 0.2 high under a root scale of 0.004, the offset is 70 and
			// the scale is 250.
			float FinalY=scaleNode.transform.localPosition.y;
			//Get the true offset of the button
			float trueOffset=yOffset + (GetColliderInButton(last.transform).bounds.size.y / transform.root.localScale.y);
			
			//new background scale. We're using the final bit of the bottom button to infer a width
			background.transform.localScale = new Vector3(background.transform.localScale.x,Mathf.Abs(FinalY) + (trueOffset), background.transform.localScale.z);			
        }
    }

    /// <summary>
    /// Starts from the final entry; while the current pick is active, the loop moves it to each
    /// entry in turn, so with every entry still active the result is again the final entry. The
    /// list must hold at least one button.
    /// </summary>
    private GameObject GetLastButton()
    {
        GameObject last = activeButtons[activeButtons.Count - 1];
        for (int i = 0; i < activeButtons.Count; i++)
        {
            if (last.activeSelf)
            {
                last = activeButtons[i];
            }
        }

        Debug.Log("Last button is " + last.name);
        return last;
    }
}
