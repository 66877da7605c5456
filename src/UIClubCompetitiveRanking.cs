/*
 * Requests club leaderboards on Awake and, when the callback reports success, fills three tables
 * with ranking plates: the top three, the full leaderboard and the top ten. childTween is
 * activated only after that, so its tweens start once the data is in place. On failure the parent
 * object is hidden instead.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIClubCompetitiveRanking : MonoBehaviour
{
	[SerializeField] GameObject ClubRankPlatePrefab;
	[SerializeField] UITable TopThreeGrid;
	[SerializeField] UITable YourRankGrid;
	[SerializeField] UITable TopTenGrid;
	[SerializeField] GameObject childTween;

	void Awake()
	{
		ClubManager.GetLeaderboards( LeaderboardSyncCallback );
	}

	void LeaderboardSyncCallback( bool success )
	{
		if ( success )
		{
			SetupPlates();
			NGUITools.SetActive( childTween, true ); // activate the panel & its tweens only after we get the data and it gets parsed
		}
		else
		{
			Debug.LogError( "Failure to sync after LeaderboardSyncCallback." );
			NGUITools.SetActive( this.transform.parent.gameObject, false );
		}
	}

	void SetupPlates()
	{
		ClearPlates( TopThreeGrid );
		ClearPlates( YourRankGrid );
		CreatePlates( ClubManager.getLeaderboardTop( 3 ), TopThreeGrid );
		CreatePlates( ClubManager.leaderboard, YourRankGrid );
		CreatePlates( ClubManager.getLeaderboardTop( 10 ), TopTenGrid );
	}

	public void CreatePlates( List<ClubStat> clubsList, UITable grid )
	{
		int num = clubsList.Count;

		Debug.Log( "Creating " + num + " plates" );

		for ( int i = 0; i < num; i++ )
		{
			GameObject newPlate = NGUITools.AddChild( grid.gameObject , ClubRankPlatePrefab );
			UIClubRankPlate rankPlateComp = newPlate.GetComponent<UIClubRankPlate>();
			// Zero-padded index names such as 007_ClubRankPlate keep list order in a table that
			// sorts its children by name.
			rankPlateComp.gameObject.name = i.ToString( "000" ) + "_ClubRankPlate";
			rankPlateComp.Init( clubsList[i] );
			// Repositioning after each plate means the player's own club is already laid out when
			// the table centres on it.
			grid.Reposition();

			if ( clubsList[i].myClub )
			{
				UICenterOnTarget coTarget = grid.GetComponent<UICenterOnTarget>();
				if ( null != coTarget )
				{
					coTarget.RecenterOnGameObject( newPlate );
				}
			}
		}
	}

	public void ClearPlates( UITable grid )
	{
		// The loop stops at the first null child, leaving any later children in place.
		if ( grid.children.Count <= 0 )
			return;
		
		for ( int i = 0; i < grid.children.Count; i++ )
		{
			if ( null == grid.children[i] )
				return;
			NGUITools.Destroy( grid.children[i].gameObject );
		}
	}
}
