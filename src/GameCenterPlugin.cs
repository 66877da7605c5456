using UnityEngine;
using Prime31;

#if UNITY_IPHONE

/// <summary>
/// Class that contains helper methods for interacting with the iOS GameCenter framework.
/// </summary>
public class GameCenterPlugin
{
	#region Initialization methods

	/// <summary>
	/// Initializes a new instance of the <see cref="GameCenterPlugin"/> class.
	/// </summary>
	private GameCenterPlugin()
	{
	}

	public void Init()
	{
	}

	#endregion

	/// <summary>
	/// Gets the instance.
	/// </summary>
	/// <value>The instance.</value>
	public static GameCenterPlugin Instance
	{
		get
		{
			if (instance == null)
				instance = new GameCenterPlugin();
			return instance;
		}
	}

	private static GameCenterPlugin instance;

	bool hasFriends;


	#region Event listener callbacks

	void playerAuthenticated()
	{
	}
	
	
	void playerFailedToAuthenticate( string error )
	{
		Debug.Log( "GameCenter playerFailedToAuthenticate: " + error );
	}
	
	
	void playerLoggedOut()
	{
		Debug.Log( "GameCenter playerLoggedOut" );
	}
	

	void loadPlayerDataFailed( string error )
	{
		Debug.Log( "GameCenter loadPlayerDataFailed: " + error );
	}
	
	
	void profilePhotoLoaded( string path )
	{
		Debug.Log( "GameCenter profilePhotoLoaded: " + path );
	}


	void profilePhotoFailed( string error )
	{
		Debug.Log( "GameCenter profilePhotoFailed: " + error );
	}


	void loadCategoryTitlesFailed( string error )
	{
		Debug.Log( "GameCenter loadCategoryTitlesFailed: " + error );
	}
	
	
	void retrieveScoresFailed( string error )
	{
		Debug.Log( "GameCenter retrieveScoresFailed: " + error );		
	}


	void retrieveScoresForPlayerIdFailed( string error )
	{
		Debug.Log( "GameCenter retrieveScoresForPlayerIdFailed: " + error );		
	}


	void reportScoreFinished( string category )
	{
		Debug.Log( "GameCenter reportScoreFinished for category: " + category );
	}


	void reportScoreFailed( string error )
	{
		Debug.Log( "GameCenter reportScoreFailed: " + error );
	}
	
	
	void retrieveAchievementMetadataFailed( string error )
	{
		Debug.Log( "GameCenter retrieveAchievementMetadataFailed: " + error );
	}
	
	
	void resetAchievementsFinished()
	{
		Debug.Log( "GameCenter resetAchievmenetsFinished" );		
	}


	void resetAchievementsFailed( string error )
	{
		Debug.Log( "GameCenter resetAchievementsFailed: " + error );		
	}
	

	void loadAchievementsFailed( string error )
	{
		Debug.Log( "GameCenter loadAchievementsFailed: " + error );		
	}


	void reportAchievementFinished( string identifier )
	{
		Debug.Log( "GameCenter reportAchievementFinished: " + identifier );		
	}


	void reportAchievementFailed( string error )
	{
		Debug.Log( "GameCenter reportAchievementFailed: " + error );		
	}


	void challengesFailedToLoadEvent( string error )
	{
		Debug.Log( "GameCenter challengesFailedToLoadEvent: " + error );
	}

	#endregion


	#region Game Center related methods

	public static void DisplayAchievements()
	{
	}


	public static void UnlockAchievement( string achievementId )
	{
	}
	#endregion
}
#endif
