using UnityEngine;
using pririto.storage;

/// <summary>
/// Deactivates this object at startup when the flag of the platform it runs on is set.
/// </summary>
public class HideByPlatform : MonoBehaviour 
{
	public bool hideOnIphone = true;
	public bool hideOnKindle = false;
	public bool hideOnAndroid = false;
	public bool hideInEditor = false;
	public bool hideInWebPlayer = false;
	
	// Use this for initialization
	void Start () 
	{
		
		// A Kindle build is an Android one, so the Android flag hides the object there too.
		RuntimePlatform platform = Application.platform;
		if((hideOnIphone && platform == RuntimePlatform.IPhonePlayer)
			|| (hideOnAndroid && platform == RuntimePlatform.Android)
			|| (hideOnKindle && platform == RuntimePlatform.Android && App.Config.Free_Android.androidPlatform == "kindle")
			|| (hideInEditor && Application.isEditor)
			|| (hideInWebPlayer && (platform == RuntimePlatform.OSXWebPlayer || platform == RuntimePlatform.WindowsWebPlayer)))
		{
			NGUITools.SetActive(gameObject, false);
		}
	}
}
