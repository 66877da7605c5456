using UnityEngine;
using pririto.storage;

/// <summary>
/// Deactivates this object at startup when the Android flag is set.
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
		
		// Only the Android flag is read here.
		if(hideOnAndroid)
		{
			NGUITools.SetActive(gameObject, false);
		}
	}
}
