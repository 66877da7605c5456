/*
 * Opens a URL in an Android webview through a Java plugin; on other platforms, or with a null URL,
 * it only logs.
 */
using UnityEngine;

public class WebviewPlugin : MonoBehaviour{

	private static AndroidJavaObject webviewPlugin;

	public static void OpenWebview(string url){
		//Android Only Function
		if(url == null)
		{
			Debug.Log("URL was null, can't open that.");
			return;
		}
		if(Application.platform == RuntimePlatform.Android)
		{
			using(AndroidJavaClass jc = new AndroidJavaClass("com.pririto.plugins.webview.WebviewPlugin")){
				// Obtains the plugin object from the Java class's static instance method.
				AndroidJavaObject webviewPlugin = jc.CallStatic<AndroidJavaObject>("instance");
				webviewPlugin.Call("openWebview",url);	
			}
			return;
		}
		else
		{
			Debug.Log("WebviewPlugin not implemented on your platform");
		}
	}

}
