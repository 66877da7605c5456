using UnityEngine;

public class HideSelfAfterTweens : MonoBehaviour
{

    [HideInInspector]
    public float duration = 1.0f;

    /// <summary>
    /// Takes the longest child tween duration, but never less than the default of 1 second.
    /// </summary>
    public void Awake()
    {
        // go through and look for the longest tween duration and store it
        UITweener[] tweens = transform.GetComponentsInChildren<UITweener>();
        for (int i = 0; i < tweens.Length; i++)
        {
            if (tweens[i].duration > duration)
            {
                duration = tweens[i].duration;
            }
        }
    }

    public void OnEnable()
    {
        // stop any timers and restart them
        CancelInvoke();
        // Restarted on every enable, so reshowing the window resets the hide timer instead of
        // stacking timers.
        Invoke("HideSelf", duration);
    }

    /// <summary>
    /// Simple timer for hiding this window after the main animation completes.
    /// </summary>
    private void HideSelf()
    {
        NGUITools.SetActive(gameObject, false);
    }

    public void close()
    {
        NGUITools.SetActive(gameObject, false);
    }


}
