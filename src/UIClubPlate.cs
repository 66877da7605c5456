/*
 * Fills one club leaderboard row from values passed by UIClubsBoard (rank, name, contribution and
 * avatar) and shows an MVP marker for ranks 1 to 10.
 */
using UnityEngine;

public class UIClubPlate : MonoBehaviour
{
    public UILabel clubRank;
    public UILabel clubName;
    public UILabel clubLevel;
    public UILabel clubContribution;
    public int clubID;
    public UISprite avatarSprite;
    public GameObject mvpThing;

    public void SetParams( int ID, int rankNum, int level, int contribution, string Name, UIClubsBoard cb )
    {
        clubID = ID;
		clubRank.text = rankNum.ToString() + ".";
		gameObject.name = rankNum.ToString( "000" ) + "_ClubPlate";
		clubLevel.text = level.ToString();
        clubName.text = Name;
		// A level of zero or less hides the level label; UIClubsBoard always passes -1, so the
		// label is hidden for every row it fills.
		if ( level <= 0 )
		{
			NGUITools.SetActive(clubLevel.gameObject, false);
		}
        clubLevel.text = level.ToString();
	    clubContribution.text = contribution.ToString( "#,##0" );
        avatarSprite.spriteName = AvatarManager.Instance.GetSpriteFromIndex(ID);
        NGUITools.SetActive(mvpThing, rankNum <= 10 && rankNum > 0);
    }

    public void OpenProfile()
    {
        OpenProfileFromLeaderboard(clubID);
    }

	void OpenProfileFromLeaderboard( int ID )
	{

	}
}
