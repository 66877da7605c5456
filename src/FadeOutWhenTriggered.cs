/*
 * Fades this object to fadeToAlpha with a TweenAlpha, either when FadeOut is called or on enable
 * if autoFadeOutOnActivate is set. After the optional delay, FadeOutNow starts the tween and
 * registers Hide as its finish callback. Hide deactivates the object, or fades it back to full
 * alpha.
 */
using UnityEngine;

public class FadeOutWhenTriggered : MonoBehaviour {

	public float fadeToAlpha = 0;
	public float fadeTime = 1.0f;
	
	public bool onlyRunOnce;
	bool ranAlready = false;
	
	public float delay = 0;
	
	public bool autoFadeOutOnActivate;
	public bool disableWhenComplete = true;
	
	public bool fadeOutThenFadeBackIn;
	
	void OnEnable(){
		if( autoFadeOutOnActivate ){
			FadeOut();	
		}		
	}
	
	public void FadeOut(){
		if( onlyRunOnce && ranAlready ) return;
		
		if( delay == 0 ){
			FadeOutNow();
		}else{
			CancelInvoke();
			Invoke("FadeOutNow", delay);
		}
	}
	
	public void FadeOutNow(){
		// An inactive object is skipped and not marked as run, so a later FadeOut can still fire.
		if( !this.gameObject.activeSelf ) return;
		ranAlready = true;
		
		UIWidget widget = gameObject.GetComponent<UIWidget>();
		if( widget != null){
			widget.alpha = 1;
		}
		
		TweenAlpha tween = TweenAlpha.Begin( this.gameObject, fadeTime, fadeToAlpha );
		if( disableWhenComplete || fadeOutThenFadeBackIn ){
			tween.callWhenFinished = "Hide";
			tween.eventReceiver = this.gameObject;	
		}
	}
	
	
	void Hide(){
		// disableWhenComplete wins when both flags are set, so the fade-back-in then never
		// happens.
		if( disableWhenComplete ){
			NGUITools.SetActive(this.gameObject, false );	
		}else if( fadeOutThenFadeBackIn ){
			FadeIn();
		}
	}
	
	void FadeIn(){
		if( disableWhenComplete || fadeOutThenFadeBackIn ){
			UIWidget widget = gameObject.GetComponent<UIWidget>();
			TweenAlpha tween = TweenAlpha.Begin( this.gameObject, fadeTime, 1 );
			// Clearing the callback stops the finished fade-in from calling Hide again.
			tween.callWhenFinished = "";
		}
	}
	
	void CancelFadeOut(){
		CancelInvoke();	
	}
}
