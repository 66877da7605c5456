/*
 * Each time the object is enabled, logs and calls GooglePlusOnePlugin.Show with the configured
 * marketUrl; disabling only logs.
 */
using UnityEngine;

public class OnEnableShowGooglePlusOne : MonoBehaviour {
	public OnEnableShowGooglePlusOne(){}
	
	void OnEnable(){
		Debug.LogWarning("*********************");
		Debug.LogWarning("Show Google Plus One");
		
		GooglePlusOnePlugin.Show(App.Config.Key("marketUrl"));
	}

	void OnDisable(){
		Debug.LogWarning("*********************");
		Debug.LogWarning("Stop Showing Google Plus One");
	}
}
