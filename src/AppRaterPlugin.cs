/*
 * Keeps prompt settings in static fields and gets a static instance from an Android Java class,
 * only once, on the first init call that gets a non-null instance.
 */
using UnityEngine;

public class AppRaterPlugin  {
	private static AndroidJavaObject plugin = null;
	private static string appName;
	private static string appUrl;
	private static string gameObjectName;
	private static int daysUntilPrompt;
	private static int launchesUntilPrompt;
	public static int creditsToAward;
	private static bool initialized = false;
	
	public static void init( string appName, string appUrl, int daysUntilPrompt, int launchesUntilPrompt, int creditsToAward, string gameObjectName ){
		if (initialized) {
			return;
		}
		
		// The settings are stored before the Java lookup, so a failed lookup still keeps them.
		AppRaterPlugin.appName = appName;
		AppRaterPlugin.appUrl = appUrl;
		AppRaterPlugin.daysUntilPrompt = daysUntilPrompt;
		AppRaterPlugin.launchesUntilPrompt = launchesUntilPrompt;
		AppRaterPlugin.creditsToAward = creditsToAward;
		AppRaterPlugin.gameObjectName = gameObjectName;

		//Find the class AppRater.instance
		AndroidJavaClass javaClass = new AndroidJavaClass ("com.pririto.plugins.AppRaterPlugin");
				//Grab static instance
		plugin = javaClass.CallStatic<AndroidJavaObject> ("instance");
		// Leaving initialized false here means the next init call runs the whole setup again.
		if (plugin == null) {
			return;
		}
				
		initialized = true;
	}
	
	public static void show(){
	}
}
