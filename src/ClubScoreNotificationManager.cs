using UnityEngine;

// listens for club contibution
// and shows popup about it
public class ClubScoreNotificationManager : MonoBehaviour {
	[SerializeField]
	private GameObject clubPointsGainedPopup;
	[SerializeField]
	private UILabel clubGainContext;
	[SerializeField]
	private UILabel clubPointsAmount;
	
	//This Awake is called when the lobby is loaded.
	//We set up a listener on the DefaultNotificationCenter to listen for "ClubContribution" events
	void Awake()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "ClubContribution");
	}
	
	public void ClubContribution(Notification note)
	{
		if(UIClub.UserIsClubsNoob) {
			return; // don't show them all these popups!
		}

		int contribution = (int)note.data["Contribution"];
		// The sender boxed the enum, so it is unboxed to int and then cast. Any other kind of
		// boxing throws.
		ContributionCondition context = (ContributionCondition)(int)note.data["Context"];
		if(context == ContributionCondition.LEVEL_UP) {
			clubGainContext.text = Localization.Localize("LEVEL_UP");
		}

		if(context == ContributionCondition.PURCHASE_PACKAGE) {
			clubGainContext.text = Localization.Localize("made_purchase");
		}

		if(context == ContributionCondition.BONUS_COLLECT) {
			clubGainContext.text = Localization.Localize("bonus_collected");
		}

		if(context == ContributionCondition.FLUSH_OR_BETTER) {
			clubGainContext.text = Localization.Localize("big_win");
		}
		// A condition not matched above leaves the previous context text on the label.
		clubPointsAmount.text = string.Format( Localization.Localize("add_club_points"), contribution.ToString());
		AbstractWindowsManager.Instance.AddToQueue(clubPointsGainedPopup);
	}
}
