using UnityEngine;

/// <summary>
/// Marks the level-up window; FeedbackOverlay queues its object.
/// </summary>
public class LevelupPopup : MonoBehaviour
{
}
