/*
 * On each enable, sets this object's UIWidget alpha, or its UIPanel alpha if there is no widget,
 * to 0. It then tweens to fadeToAlpha, either at once or after delay seconds.
 */
using UnityEngine;

public class FadeInOnActivate : MonoBehaviour {
	
	public float delay;
	public float fadeToAlpha = 1.0f;
	public float fadeTime = 1.0f;
	public bool runOnce;
	bool ranAlready = false;
	
	UIWidget widget;
	UIWidget panel;
	
	void OnEnable(){
		
		// ranAlready is set only when FadeIt actually runs, so runOnce blocks re-enables only
		// after a fade has started.
		if( runOnce && ranAlready ) return;
		
		widget = gameObject.GetComponent<UIWidget>();
		if( widget != null){
			widget.alpha = 0;
		} else {
			UIPanel panel = gameObject.GetComponent<UIPanel>();
			if( panel != null){
				panel.alpha = 0;
			}
		}	
		if( delay == 0 ){
			FadeIt();
		}else{
			// Cancelling first keeps quick re-enables from stacking several delayed fades.
			CancelInvoke();
			Invoke("FadeIt", delay);
		}
	}
	
	void FadeIt(){
		ranAlready = true;
		TweenAlpha.Begin( this.gameObject, fadeTime, fadeToAlpha );
	}
	
}
