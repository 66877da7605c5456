/*
 * Renders one ClubStat as a ranking row and highlights the background when the row is the player's
 * own club.
 */
using UnityEngine;

public class UIClubRankPlate : MonoBehaviour
{
	[SerializeField] UILabel rankLabel;
	[SerializeField] UILabel nameLabel;
	[SerializeField] UILabel pointsLabel;
	[SerializeField] UILabel prizePointsLabel;
	[SerializeField] UISprite bgSprite;
	[SerializeField] Color NormalColor;
	[SerializeField] Color HighlightedColor;

	public void Init( ClubStat club )
	{
		rankLabel.text = club.rank.ToString() + ".";
		nameLabel.text = club.name;
		pointsLabel.text = club.points.ToString();
		// Zero or negative prize points are shown as a dash, so 0 becomes "-".
		prizePointsLabel.text = (club.prizePoints > 0) ? club.prizePoints.ToString() : "-";
		bgSprite.color = ( club.myClub ) ? HighlightedColor : NormalColor;
	}
}
