/*
 * Queues achievement requests until a ready event arrives. UnlockAchievement records each id once
 * in a shared list, then calls UnlockQueuedAchievements. Before the ready flag is set, that method
 * and DisplayAchievements each register themselves once as after-init callbacks.
 * ServiceReadyHandler sets the flag and runs every registered callback in the order it was added.
 * ValidGameCircleApiKey stores the Java helper instance in the shared plugin field as a side
 * effect.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public static class GameCirclePlugin {

	static AndroidJavaObject plugin;
	static bool inited = false;
	/// <summary>
	/// Holds deferred actions in registration order. Each method checks Contains before adding
	/// itself, so each one appears here at most once.
	/// </summary>
	static List<Action> afterInitCallbacks = new List<Action>();
	/// <summary>
	/// Achievement ids wait here until the service is ready. Duplicates are rejected, so unlocking
	/// "a" twice leaves one entry.
	/// </summary>
	static List<String> queuedAchievementIds = new List<String>();

	public static void Init() {
	}


	static void ServiceReadyHandler() {
		Debug.Log( "GameCircle.ServiceReadyHandler()" );
		Debug.Log( "GameCirclePlugin not on Kindle, not initializing" );
		Debug.Log( "There are " + afterInitCallbacks.Count + " afterInitCallbacks!" );
		inited = true;
		// Callbacks are not removed after running, so another ready event runs them again. Each
		// now finds inited true and adds nothing to the list during this loop (that would throw).
		foreach( Action callback in afterInitCallbacks ) {
			callback();
		}
	}


	static void ServiceNotReadyHandler( string error ) {
		Debug.Log( "GameCircle.ServiceNotReadyHandler( " + error + " )" );
	}


	static void UpdateAchievementSucceededHandler( string achievementId ) {
		Debug.Log( "GameCircle.UpdateAchievementSucceededHandler( " + achievementId + " )" );
	}


	static void UpdateAchievementFailedHandler( string achievementId, string error ) {
		Debug.Log( "GameCircle.UpdateAchievementFailedHandler( " + achievementId + ", " + error + " )" );
	}
	

	public static void DisplayAchievements() {
		Debug.Log( "GameCircle.DisplayAchievements()" );

		if( inited ) {
		} else if( !afterInitCallbacks.Contains( DisplayAchievements ) ) {
			Debug.Log( "GameCircle not yet inited, initing with DisplayAchievements callback!" );
			// Each use of the method group makes a new Action, but delegates to the same static
			// method compare equal, so a second call before the ready event finds this entry and
			// adds nothing.
			afterInitCallbacks.Add( DisplayAchievements );
		}
	}


	public static void UnlockAchievement( string achievementId ) {
		Debug.Log( "GameCircle.UnlockAchievement( " + achievementId + " )" );

		// always queue the achievement we want to unlock since we aren't sure if we're inited yet
		if( !queuedAchievementIds.Contains( achievementId ) ) {
			queuedAchievementIds.Add( achievementId );
		}
		// Runs even when not inited: two unlocks before the ready event leave both ids queued and
		// a single UnlockQueuedAchievements callback registered.
		UnlockQueuedAchievements();
	}


	static void UnlockQueuedAchievements() {
		if( inited ) {
			foreach( string achievementId in queuedAchievementIds ) {
			}
		} else if( !afterInitCallbacks.Contains( UnlockQueuedAchievements ) ) {
			Debug.Log( "GameCircle not yet inited, initing with UnlockQueuedAchievements callback!" );
			afterInitCallbacks.Add( UnlockQueuedAchievements );
		}
	}


	/// <summary>
	/// Returns false when not on Android or when the Java instance call yields null; otherwise the
	/// result depends on whether the key differs from the placeholder.
	/// </summary>
	static bool ValidGameCircleApiKey() {
		if (Application.platform == RuntimePlatform.Android)
		{
				// get our API Key
			AndroidJavaClass pluginClass = new AndroidJavaClass( "com.pririto.plugins.GameCircleHelper" );
			plugin = pluginClass.CallStatic<AndroidJavaObject>( "instance", new object[0] );

				if( plugin == null ) {
					return false;
				}

				string gameCircleApiKey = plugin.Call<string>( "getGameCircleApiKey" );
				bool valid = gameCircleApiKey != "TODO-SET-THIS";
				return valid;
		}
		return false;
	}

}
