/*
 * When this object is disabled, walks its transform and every descendant, resetting each tween
 * component and enabling it again for the next activation.
 */
using UnityEngine;

public class OnDisableResetTweens : MonoBehaviour {	

	void OnDisable(){
		ResetEffectRecursively(transform);
	}
	
	public void ResetEffectRecursively(Transform t){
		UITweener[] tweens = t.GetComponents<UITweener>();
		if(tweens.Length > 0){
			for(int n = 0; n < tweens.Length; ++n)
			{
				tweens[n].Reset();
				tweens[n].enabled = true;
			}
		}
		foreach(Transform childTransform in t){
			ResetEffectRecursively(childTransform);
		}
	}
}
