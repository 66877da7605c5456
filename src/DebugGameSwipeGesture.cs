using UnityEngine;

/// <summary>
/// Turns a debug game object on if swiped to the right.
/// </summary>
public class DebugGameSwipeGesture : MonoBehaviour
{
    private bool showDebug = false;

    /// <summary>
    /// The top level object for adding debug information
    /// </summary>
    public GameObject debugObject;

    /// <summary>
    /// Minimum drag required to register a right swipe. 
    /// Otherwise tiny drags probably generate false positives.
    /// </summary>
    public float minimumDragMagnitude = 16;

    Vector2 draggedAmountSincePressed;

    /// Just makes sure the game object is disabled on start
    /// 
    public void Start()
    {
        // The debug object always starts hidden; only a completed right swipe shows it, and
        // nothing in this class hides it again.
        NGUITools.SetActive(debugObject, false);

        // If we are NOT a company device, disable this game object (to prevent triggering by accident)
        if (AllowedDevices.CompanyDevice() == false)
        {
            // Deactivating this object stops it from receiving press and drag events, so the swipe
            // cannot fire on other devices.
            NGUITools.SetActive(gameObject, false);
        }
    }

    /// <summary>
    /// Refresh on press
    /// </summary>
    /// <param name="isPressed"></param>
    public void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            // Resets the total at every new press so drags from earlier touches never add up.
            draggedAmountSincePressed = Vector2.zero;
        }
        else
        {
            OnRelease();
        }   
    }

    /// <summary>
    /// Handles event, adds delta. 
    /// </summary>
    /// <param name="delta"></param>
    public void OnDrag(Vector2 delta)
    {
        draggedAmountSincePressed += delta;
    }

    /// <summary>
    /// Handler for release event
    /// </summary>
    public void OnRelease()
    {
        if (draggedAmountSincePressed.magnitude < minimumDragMagnitude)
            return;

        // Both the total length and the rightward part must reach the minimum. A drag of (-20, 0)
        // has magnitude 20 but a negative x, so it is ignored.
        if (draggedAmountSincePressed.x < minimumDragMagnitude)
            return;

        NGUITools.SetActive(debugObject, true);
    }
}
