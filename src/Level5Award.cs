/*
 * Shows the fixed award amount as a formatted label. When OnFinished is called, it removes that
 * amount from the player stats deduction, posts a stats refresh and hides itself.
 */
using UnityEngine;
using pririto.storage;

public class Level5Award : MonoBehaviour {
    public static int awardLevel=5;
    public static int awardAmount = 2000;
    [SerializeField]
    private GameController gc;
    [SerializeField]
    private UILabel awardLabel;
	// Use this for initialization
    private void Start()
    {
        awardLabel.text = "+" + awardAmount.ToString("n0");
        
    }
	
    private void OnFinished()
    {
        PlayerStatsUIDeductibles.RemoveCreditsDeduction(awardAmount);
        NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
        NGUITools.SetActive(this.gameObject, false);
    }
}
