/*
 * Places every child in a ring around this object's Y axis. While the hinge moves, it shows only
 * the children on the near side of a z threshold for the current layout.
 */
using UnityEngine;

public class UICarousel : MonoBehaviour
{
    public							float			hideAtZLandscape;
	public							float			hideAtZPortrait;
    public                          HingeJoint      hingeJoint;
	public							float			widthPadding=1;
	public							float			radius=1;
	public							bool			autoRadius = true;
	
	const float PI = 3.14159f;
	
	private System.Collections.Generic.List<Transform> list = new System.Collections.Generic.List<Transform>();
	
	void Start ()
	{
		Reposition();
	}

    void Update() {
        if (list.Count > 0) {
            HideZ();
        }
    }

    public void Reposition()
	{
		list.Clear();
		for (int i = 0; i < transform.GetChildCount(); ++i)
		{
			Transform t =  transform.GetChild(i);
			list.Add(t);
		}
        
        if(list.Count > 0)
        {
			// A single child gets the full 360 degrees, and totalWidth then equals widthPadding.
			float degreePerCard = 360f /list.Count;
			// Example: lossyScale.x of 1, child scale.x of 2, five children and padding of 1 give
			// 2 × 4 + 1 = 9, and a radius of 9 / (2π) ≈ 1.43.
			float totalWidth = (transform.lossyScale.x * list[0].localScale.x) * (list.Count-1) + widthPadding;
			if(autoRadius) 
				radius = totalWidth / (2*PI);
			for(int i=0;i<list.Count;i++){				
				// Each child faces outward at its own angle, for example 90 degrees apart with
				// four children.
				list[i].localRotation = Quaternion.Euler(0f, -(degreePerCard * i), 0f);
				// Translate works in the child's own rotated space and adds to its current
				// position, so the ring assumes children start at the centre.
				list[i].Translate(0, 0, -radius);
			}			
		}
	}

    private void HideZ() {
        // Visibility is recomputed only when the hinge transform reports a change.
        if (hingeJoint.transform.hasChanged) {
            for (int i = 0; i < list.Count; i++) {
                if(UISavedLayoutsManager.Instance.currentLayoutType == UISavedLayoutType.Landscape)
                    NGUITools.SetActive(list[i].gameObject, list[i].position.z < hideAtZLandscape ? true : false);
                else
                    NGUITools.SetActive(list[i].gameObject, list[i].position.z < hideAtZPortrait ? true : false);
            }
        }
    }
}
