/*
 * Plays paired position and rotation tweens forward on enable; Reverse plays them backward and
 * then deactivates the object.
 */
using UnityEngine;

public class WelcomeEffect : MonoBehaviour {

	public GameObject giftIcon, backLetters;
	public TweenPosition[] tweensP;
	public TweenRotation[] tweensR;
	
	void OnEnable() {
		Forward();
		Reset();
	}
	
	public void DisableMe(){
		gameObject.SetActive(false);
	}
	
	public void Reverse(){
		if(tweensP.Length > 0){
			for(int n = 0; n < tweensP.Length; ++n){
				tweensP[n].Play(false);
				// Rotation tweens are paired by index, so any beyond the position tween count are
				// never played.
				if(n < tweensR.Length)
					tweensR[n].Play(false);
			}
			// The object is deactivated after the first position tween's duration.
			Invoke("DisableMe",tweensP[0].duration);
		}
	}
	
	public void Forward(){
		if(tweensP.Length > 0){
			for(int n = 0; n < tweensP.Length; ++n){
				tweensP[n].Play(true);
				if(n < tweensR.Length)
					tweensR[n].Play(true);
			}
		}
	}

	public void Reset(){
		if(tweensP.Length > 0){
			for(int n = 0; n < tweensP.Length; ++n){
				tweensP[n].Reset();
				if(n < tweensR.Length)
					tweensR[n].Reset();
			}
		}
	}
}
