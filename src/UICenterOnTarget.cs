using UnityEngine;

/// <summary>
/// Attaching this script to a UIDraggablePanel allows you to center it on some object.
/// If you're making a horizontally-scrolling list, your panel should be horizontal.
/// If you're making a vertically-scrolling list, your panel should be vertical.
/// 
/// Call RecenterOnGameObject with one of the panel's items and the panel will spring
/// so that the given item is centered.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Center On Target (velvavia)")]
public class UICenterOnTarget : MonoBehaviour
{
    UIDraggablePanel mDrag;
    GameObject mCenteredObject;

    public float springStrength = 8f;
    public bool halfOffset = true;

    
    /// <summary>
    /// The game object the draggable panel has most recently been centered upon.
    /// </summary>
    public GameObject centeredObject { get { return mCenteredObject; } }

    /// <summary>
    /// Recenter the draggable list on the given target.
    /// </summary>
    public void RecenterOnGameObject(GameObject target)
    {
        // The panel is looked up on the first call and cached. If there is none, the component
        // disables itself.
        if (mDrag == null)
        {
            mDrag = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
            
            if (mDrag == null)
            {
                Debug.LogWarning(GetType() + " requires " + typeof(UIDraggablePanel) + " on a parent object in order to work", this);
                enabled = false;
                return;
            }
        }

        // Without a panel there is no clip range to center against.
        if (mDrag.panel == null) return;

        Vector4 clip = mDrag.panel.clipRange;
        Transform dpt = mDrag.panel.cachedTransform;
        Vector3 offset = dpt.localPosition;

        // The clip x and y give the clip center in panel space, so adding them to the panel
        // position gives the visible center.
        offset.x += clip.x;
        offset.y += clip.y;

        //As panel has half of its width to the right of its center, we offset the point right by half the clip width
        if (halfOffset) offset = dpt.parent.TransformPoint(offset + new Vector3(clip.z / 2f, 0f, 0f));
        // The clip region should be visible in its entirety
        else offset = dpt.parent.TransformPoint(offset);

        // Stop the motion
        Vector3 before = offset - (mDrag.currentMomentum * (mDrag.momentumAmount * 0.1f));
        // Momentum is cleared so the spring does not fight leftover drag motion.
        mDrag.currentMomentum = Vector3.zero;

        float min = float.MaxValue;
        Transform ct = transform;
        
        // Choose the relevant game object to scroll to
        if (target != null)
        {
            // This is recorded before moving, so centeredObject shows the latest target even while
            // the spring is still running.
            mCenteredObject = target;

            Vector3 localPickTarget = dpt.InverseTransformPoint(target.transform.position);
            Vector3 localOffset = dpt.InverseTransformPoint(offset);
            Vector3 localCenter = localPickTarget - localOffset;

            // Constrain the movement to only allowed axes
            if (mDrag.scale.x == 0f) { localCenter.x = 0f; }
            // Axes with zero drag scale cannot scroll. Zeroing them keeps the spring from moving
            // the panel along those axes.
            if (mDrag.scale.y == 0f) { localCenter.y = 0f; }
            if (mDrag.scale.z == 0f) { localCenter.z = 0f; }

            // Offset this value to center it
            SpringPanel.Begin(mDrag.gameObject, dpt.localPosition - localCenter, springStrength);
        }
        else
            mCenteredObject = null;
    }
}
