/*
 * Displays one club reward and passes its collection to the owning UIClub after a short delay.
 */
using UnityEngine;

public class ClubBonusPlate : MonoBehaviour
{
    public UILabel nameLabel;
    public UILabel amountLabel;
    private UIClub club;

    private string name = string.Empty;
    private int amount = 0;
    private bool isClicked = false;

    ClubRewardType rewardType;

    /// <summary>
    /// Formats the amount with thousands separators, for example 12500 becomes +12,500, and re-arms
    /// the plate for another collect.
    /// </summary>
    public void SetInfo(string Name, int Amount, UIClub Club, ClubRewardType rewardType)
    {
        name = Name;
        amount = Amount;
        club = Club;

        nameLabel.text = name;
        amountLabel.text = "+" + amount.ToString("#,##0");
        this.rewardType = rewardType;
        isClicked = false;
    }

    public void CollectBonus()
    {
        // The flag stops repeated clicks from scheduling more than one collect, and only SetInfo
        // clears it.
        if(!isClicked)
        {
            isClicked = true;
            Invoke("DoClubBonusCollect", 0.8f);
        }
    }

    void DoClubBonusCollect()
    {
        Debug.LogWarning("~~~ COLLECT DAT PONUS!");
        club.HandleClubBonusCollect(rewardType);
    }
}
