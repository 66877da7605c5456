/*
 * Static wrappers forward notification calls to native functions linked into the app, and skip
 * them in the macOS editor.
 */
using UnityEngine;
using System.Runtime.InteropServices;



public class MoonlightNotificationPlugin : MonoBehaviour {

	// Accessors to the platform specific wrapper
	[DllImport ("__Internal")]
	private static extern void _sendNotification(string msg, float time);

	[DllImport ("__Internal")] 
	private static extern void _clearNotification();

	[DllImport ("__Internal")] 
	private static extern void _numberNotification(int number);

	
	/// <summary>
	/// The message and time go to the native side unchanged, with no checks on either value.
	/// </summary>
	public static void sendNotification(string msg, float time) {
				// Only the macOS editor is skipped, so any other editor or player still makes the
				// native call.
				if (Application.platform != RuntimePlatform.OSXEditor) {
						_sendNotification (msg, time);
				}
		}
		public static void clearNotification(){
				if (Application.platform != RuntimePlatform.OSXEditor) {
						_clearNotification ();
				}
		}
		public static void numberNotification(int number){
				if (Application.platform != RuntimePlatform.OSXEditor) {
						_numberNotification (number);
				}
		}
}
