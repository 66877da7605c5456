/*
 * Asks a Java object which packages are installed through raw JNI. GetInstalledApps calls Init
 * lazily, passes the names as a Java string array, and pairs the returned booleans with the inputs
 * by position.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace pririto.plugins
{
	public class InstalledAppsPlugin
	{
		static AndroidJavaObject plugin = null;

		public static void Init()
		{

			if(!Application.isEditor){	
				// only initialize if we are on inited on device
				AndroidJavaClass pluginClass = new AndroidJavaClass("com.pririto.plugins.InstalledAppsPlugin");
				plugin = pluginClass.CallStatic<AndroidJavaObject>("instance", new object[0]);
			}

			if (plugin == null)
			{
				return;
			}

		}


		public static Dictionary<string,bool> GetInstalledApps(string[] packagesToCheck)
		{
			Dictionary<string,bool> retVal = new Dictionary<string, bool>();
			if (plugin == null) Init();
			// Without the Java object (in the editor) no app counts as installed.
			if (plugin == null) return retVal;

			IntPtr array = AndroidJNIHelper.ConvertToJNIArray(packagesToCheck);
			jvalue[] param = new jvalue[1];
			param[0].l = array;
			IntPtr methodId = AndroidJNIHelper.GetMethodID(plugin.GetRawClass(),"checkInstalledApps");

			IntPtr returnVal = AndroidJNI.CallObjectMethod(plugin.GetRawObject(),methodId,param);
			bool[] isInstalled = AndroidJNIHelper.ConvertFromJNIArray<bool[]>(returnVal);
			// Both local references are freed only after the results are copied into a managed
			// array.
			AndroidJNI.DeleteLocalRef(array);
			AndroidJNI.DeleteLocalRef(returnVal);

			int count = 0;
			foreach(string packageName in packagesToCheck){
				// Pairing is positional, so ["a","b"] with [true,false] gives a→true and b→false.
				// A repeated package name makes Add throw.
				retVal.Add(packageName, isInstalled[count]);
				count++;
			}
			return retVal;
		}
	}
}
