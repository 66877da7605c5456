using UnityEngine;

public class LoadingDialogPlugin
{
	public LoadingDialogPlugin()
	{
	}


	public static void hide()
	{
		// only on Android
		if( Application.platform != RuntimePlatform.Android )
			return;

		// The Java instance is fetched once and kept.
		if( plugin == null )
		{
			AndroidJavaClass pluginClass = new AndroidJavaClass( "com.pririto.plugins.LoadingDialogPlugin" );
			plugin = pluginClass.CallStatic<AndroidJavaObject>( "instance", new object[0] );
		}
		
		if( plugin == null )
		{
			return;
		}
		
		plugin.Call("hide");
	}

	
	public static string getTaps()
	{
		// "0" is returned off Android or when no instance exists. The count is a string, so
		// callers must parse it.
		string taps = "0"; // Return value if no Android

		// only show on Android
		if( Application.platform != RuntimePlatform.Android )
			return taps;

		if( plugin == null )
		{
			AndroidJavaClass pluginClass = new AndroidJavaClass( "com.pririto.plugins.LoadingDialogPlugin" );
			plugin = pluginClass.CallStatic<AndroidJavaObject>( "instance", new object[0] );
		}
		
		if( plugin == null )
		{
			return taps;
		}
		
		taps = plugin.Call<string>("getTaps");

		return taps;
	}	

	static AndroidJavaObject plugin;
}
