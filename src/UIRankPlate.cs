/*
 * One row of a leaderboard. SetParams fills the rank, level, name and winnings labels and keeps
 * the leaderboard so OpenProfile can pass the row's player ID to it. The row object is renamed
 * with a zero-padded rank, and ConvertToMetric shortens large winnings with K, M, B or T suffixes.
 */
using UnityEngine;

public class UIRankPlate : MonoBehaviour
{

	#region Data
	public UISprite playerAvatar;
	public UILabel playerRank, playerName, playerWinnings, playerLevel;
	public int playerID = 0;
    private UILeaderboard leaderboard;
	#endregion

	#region Functions

	public void SetParams(int ID, int rankNum, int level, string Name, int Winnings, UILeaderboard lb)
	{
		playerID = ID;
        leaderboard = lb;
		playerRank.text = rankNum + ".";
		// Ranks below 10 get a leading zero, so rank 7 becomes "07_RankPlate" and rank 12 becomes
		// "12_RankPlate".
		gameObject.name = rankNum >= 10 ? rankNum +"_RankPlate" : "0" + rankNum +"_RankPlate" ;
		if (playerLevel != null) {
			playerLevel.text = level.ToString();
		}
		playerName.text = Name;
        playerWinnings.text = ConvertToMetric(Winnings);
	}

	public void OpenProfile()
	{
        OpenProfileFromLeaderboard(playerID);
	}

	void OpenProfileFromLeaderboard(int ID)
    {
        leaderboard.OpenProfileWindow(ID);
	}

	public void SetAvatarSprite(string mName, bool makePixelPerfect)
	{
		SetSprite(playerAvatar, mName, makePixelPerfect);
	}

	private void SetSprite(UISprite mSprite, string mName, bool makePixelPerfect)
	{
		if (mSprite.atlas.GetSprite(mName) != null) {
			mSprite.name = mName;
			mSprite.spriteName = mName;
		} else {
			Debug.LogWarning("Sprite " + mName + " does not exist in atlas " + mSprite.atlas.name + " Check to see if the correct atlas is being used");
			return;
		}

		if (makePixelPerfect) {
			mSprite.MakePixelPerfect();
		}

	}

	private void SetAtlas(UISprite mSprite, UIAtlas mAtlas)
	{
		mSprite.atlas = mAtlas;
	}
	

	/// <summary>
	/// The loop raises the cutoff by ten until it exceeds the number, so i ends as the count of
	/// integer digits. Up to three digits are printed as is; otherwise the number is divided by the
	/// largest power of a thousand below it, so 45600 has five digits and becomes "45.6K". At 10^15
	/// and above the loop runs out and "error" is returned.
	/// </summary>
	public static string ConvertToMetric(float number)
	{
		string mString = "error";
		float mCutoffValue = 10f;
		for (int i = 1; i < 16; i++) {
			if (number >= mCutoffValue) {
				mCutoffValue *= 10;
			} else {
				if (i <= 3) {
					mString = number.ToString();
					break;
				} else {
					if (i > 12) {
						mString = (number / Mathf.Pow(10, 12)).ToString("###.#T");
						break;
					} else if (i>9) {
						mString = (number / Mathf.Pow(10, 9)).ToString("###.#B");
						break;
					} else if (i>6) 
					{
						mString = (number / Mathf.Pow(10, 6)).ToString("###.#M");
						break;
					} else if (i>3) 
					{
						mString = (number / Mathf.Pow(10, 3)).ToString("###.#K");
						break;
					}
				}
			}
		}

		return mString;
	}

	#endregion

}
