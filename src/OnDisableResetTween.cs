/*
 * When the object is disabled, resets and re-enables every UITweener on it and on all its
 * descendants, depth first, so the tweens start from the beginning next time.
 */
using UnityEngine;

public class OnDisableResetTween : MonoBehaviour {
	void OnDisable()
	{
		ResetEffectRecursively(this.transform); 
	}
	
	public void ResetEffectRecursively(Transform t)
	{
		UITweener[] tweens = t.GetComponents<UITweener>();
		if (tweens.Length > 0)
		{
			for (int i = 0; i<tweens.Length; ++i)
			{
				tweens[i].Reset();
				tweens[i].enabled = true;
			}
		}
		foreach (Transform child in t) { ResetEffectRecursively(child); }
	}
}
