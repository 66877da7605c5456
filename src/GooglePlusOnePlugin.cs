/*
 * Shows a plus-one view on Android by fetching the Java class's instance on every Show call and
 * passing it the URL. On other platforms, or when no instance is returned, Show returns without
 * logging.
 */
using UnityEngine;

public class GooglePlusOnePlugin
{
	static AndroidJavaObject plugin;

	public GooglePlusOnePlugin()
	{
	}

	public static void Show(string plusUrl)
	{
		// only inited on Android
		if( Application.platform != RuntimePlatform.Android )
			return;
		
		AndroidJavaClass pluginClass = new AndroidJavaClass( "com.pririto.plugins.GooglePlusOnePlugin" );
		plugin = pluginClass.CallStatic<AndroidJavaObject>( "instance", new object[0] );

		if( plugin == null )
		{
			return;
		}
		
		// Show the plusUrl!
		plugin.Call("show", plusUrl);
		

		Debug.LogWarning("Finished showing plus one");
		Debug.LogWarning("*************************");
	}	
}
