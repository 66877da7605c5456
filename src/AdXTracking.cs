using UnityEngine;
using pririto.storage;
using System.Collections.Generic;

public class AdXTracking : Tracker
{
	private string clientId;
	private string currency = "USD";
	
	private static AndroidJavaObject plugin;
	
	public AdXTracking(string clientId)
	{
		this.clientId = clientId;
	}
	
	private static void SendAdXEvent(string clientID, string eventname, string valuestr, string currency)
	{
		#if UNITY_ANDROID
		if (Application.platform == RuntimePlatform.Android)
		{
			AndroidJavaClass _unityJavaClass = new AndroidJavaClass("com.pririto.plugins.AdxPlugin");
			plugin = _unityJavaClass.CallStatic<AndroidJavaObject>("instance");
            if (plugin == null) return;
			plugin.Call("sendEvent", eventname, valuestr, currency);
		}
		#else
		return;
		#endif
	}
	
	public void getReferral()
	{
		#if UNITY_ANDROID && !UNITY_EDITOR
		if (Application.platform == RuntimePlatform.Android)
		{
			AndroidJavaClass _unityJavaClass = new AndroidJavaClass("com.pririto.plugins.AdxPlugin");

			plugin = _unityJavaClass.CallStatic<AndroidJavaObject>("instance");			
            if (plugin == null) return;
			plugin.Call("getReferral");
		}
		#else
		return;
		#endif
	}
	
	public override void trackEvent(string eventName, string propertyName, string propertyValue)
	{
		Log("AdXTracking: Tracking " + eventName + " : " + propertyValue);
        SendAdXEvent(clientId, eventName, propertyValue,currency);
	}
	
	public override void increment(string eventName, string eventValue){}
	
	public override void peopleIncrement(string eventName, string eventValue){}
	
	public override void trackCharge(string quantity, Dictionary<string, object> data){}	
	
	public override void trackEvent(string eventName, Dictionary<string, object> data){}

	public override void peopleProperty(string propertyName, string propertyValue){}
	
	public override void superProperty(string propertyName, string propertyValue){}
	
	public override void identify(string id){}
}
