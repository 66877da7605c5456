/*
 * Wraps a Java Facebook object. init stores a game object name and fetches the Java instance once.
 * requestAppUserId refuses to run before a successful init and, on Android, sends the stored name
 * to Java.
 */
using UnityEngine;
using pririto.plugins;

public class FacebookPlugin
{
	static string gameObjectName;
	static bool initialized = false;
	static AndroidJavaObject plugin = null;
	public static void init(string gameObjectName)
	{
		if(initialized == true) 
		{
			return;
		}
		FacebookPlugin.gameObjectName = gameObjectName;

		AndroidJavaClass pluginClass = new AndroidJavaClass("com.pririto.plugins.FacebookPlugin");
		plugin = pluginClass.CallStatic<AndroidJavaObject>("instance", new object[0]);

		if (plugin == null)
		{
			return;
		}
		// Set only after a non-null instance, so a failed lookup lets a later init retry, possibly
		// with a new name.
		initialized = true;
	}

    
    public static void requestAppUserId()
    {
        if (!initialized) {
            Debug.Log("FacebookPlugin not initialized!");
            return;       
        }
        if (Application.platform == RuntimePlatform.IPhonePlayer) {
        } else if (Application.platform == RuntimePlatform.Android) {
            Debug.Log("FacebookPlugin requestAppUserId dude! with gameObjectName " + gameObjectName);
            // The name is passed as the single argument of the Java call.
            object[] param = new object[1] { gameObjectName };
            plugin.Call("requestAppUserId", param);
        }
    }
}
