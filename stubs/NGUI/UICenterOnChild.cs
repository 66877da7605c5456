// Stand-in for NGUI 2.x: UICenterOnChild, which springs a draggable panel so the child nearest its centre is centred.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
	public float springStrength = 8f;

	/// <summary>
	/// Finds the active child of this object closest to the centre of the panel's clip area and springs the panel
	/// (found on this object or a parent) so that child sits in the centre.
	/// </summary>
	public void Recenter()
	{
		UIDraggablePanel drag = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
		if (drag == null || drag.panel == null) return;

		UIPanel panel = drag.panel;
		Transform pt = panel.cachedTransform;
		Vector4 clip = panel.clipRange;
		Vector3 centre = new Vector3(clip.x, clip.y, 0f);

		Transform closest = null;
		float best = float.MaxValue;
		Transform myTrans = transform;
		for (int i = 0; i < myTrans.childCount; ++i)
		{
			Transform t = myTrans.GetChild(i);
			if (!t.gameObject.activeInHierarchy) continue;
			Vector3 local = pt.InverseTransformPoint(t.position);
			float d = (new Vector3(local.x, local.y, 0f) - centre).sqrMagnitude;
			if (d < best)
			{
				best = d;
				closest = t;
			}
		}
		if (closest == null) return;

		drag.currentMomentum = Vector3.zero;
		Vector3 childLocal = pt.InverseTransformPoint(closest.position);
		Vector3 shift = new Vector3(childLocal.x - centre.x, childLocal.y - centre.y, 0f);
		if (drag.scale.x == 0f) shift.x = 0f;
		if (drag.scale.y == 0f) shift.y = 0f;
		SpringPanel.Begin(drag.gameObject, pt.localPosition - shift, springStrength);
	}
}
