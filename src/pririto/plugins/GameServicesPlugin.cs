using UnityEngine;

namespace pririto.plugins
{
	public class GameServicesPlugin
	{
		static AndroidJavaObject plugin = null;

		public static void Init()
		{

			// In the editor, plugin stays null.
			if(!Application.isEditor){	
				// only initialize if we are on inited on device
				AndroidJavaClass pluginClass = new AndroidJavaClass("com.pririto.plugins.gameservices.GameServicesPlugin");
				plugin = pluginClass.CallStatic<AndroidJavaObject>("instance", new object[0]);
			}

			if (plugin == null)
			{
				return;
			}

		}


		public static void DisplayAchievements()
		{
			// The Java object is created on first use; without one (in the editor) nothing is shown.
			if (plugin == null) Init();
			if (plugin == null) return;
			plugin.Call("gsDisplayAchievements");
		}


		public static void UnlockAchievement(string achievementId)
		{
			if (plugin == null) Init();
			if (plugin == null) return;
			// The achievement id is the only argument passed to the Java method.
			object[] param = new object[1] { achievementId };
			plugin.Call("gsUnlockAchievement", param);
		}



	}
}
