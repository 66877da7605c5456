/*
 * Holds a hide flag that starts true, with empty Awake and OnEnable handlers.
 */
using UnityEngine;

public class AutoHide : MonoBehaviour
{
    private bool hide = true;
    private void Awake()
    {
    }

    private void OnEnable()
    {
    }
}
