using UnityEngine;

/// <summary>
/// Resets every tweener under this object on disable, so the effects replay from the start next
/// time.
/// </summary>
public class OnDisableResetTween : MonoBehaviour {
	void OnDisable()
	{
		ResetEffectRecursively(this.transform); 
	}
	
	public void ResetEffectRecursively(Transform t)
	{
		UITweener[] tween = t.GetComponents<UITweener>();
		if (tween.Length > 0)
		{
			for (int i = 0; i<tween.Length; ++i)
			{
				tween[i].Reset();
				// Re-enabling makes each tween play again when the object is shown.
				tween[i].enabled = true;
			}
		}
		foreach (Transform t2 in t) { ResetEffectRecursively(t2); }
	}
}
