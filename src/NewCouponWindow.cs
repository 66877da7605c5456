using UnityEngine;
using pririto.storage.utils;
using System;

public class NewCouponWindow : MonoBehaviour 
{
	public GameObject couponTitleLabel; 					
	public GameObject descriptionLabel;  	
	public GameObject expirationLabel; 
	public GameObject windowTitleLabel; 
	public GameObject totalAmountLabel;
	public GameObject saveButton;
	public GameObject redeemButton;
	//data
	public Coupon currentCoupon;
	public DateTime expirationDate;
	
	private int frameSkipper;
	private bool expired;
	
	void Start () 
    {		
	}
	
	void OnEnable()
	{
		RefreshContent();
	}
	
	void RefreshContent()
	{
		// Nothing is shown unless currentCoupon is set before the window is enabled.
		if(currentCoupon == null) 
        {
            return;
        }
		
		frameSkipper = 0;
		// A window reused after an expired coupon starts again as not expired, with its redeem shown.
		expired = false;
		NGUITools.SetActive(redeemButton, true);
		
		//Usually this would be a switch, but there's only one kind of new coupon sent
		couponTitleLabel.GetComponent<UILabel>().text = Localization.Localize(currentCoupon.Name);
		descriptionLabel.GetComponent<UILabel>().text = App.DataHandler.getCouponDescription(currentCoupon);
		
        int totalAmount = App.DataHandler.getTotalAmountByCoupon(currentCoupon.CouponType, currentCoupon.Caller, currentCoupon.Target);

		//Hardcoded to Chips!
		if(totalAmount != 1) 
        {
			totalAmountLabel.GetComponent<UILabel>().text = string.Format(Localization.Localize("({0} Chips!)"), totalAmount);
		}
        else
        {
            totalAmountLabel.GetComponent<UILabel>().text = string.Format(Localization.Localize("({0} Chips!)"), currentCoupon.Amount);
        }
        
        expirationDate = currentCoupon.ExpirationDate;
		
        TimeSpan ts = expirationDate - DateTime.UtcNow;
        // Unlike the list row, this countdown includes days.
        expirationLabel.GetComponent<UILabel>().text = string.Format("Expires in: {0} days, {1} hours, {2} minutes, {3} seconds.", ts.Days, ts.Hours, ts.Minutes, ts.Seconds);
		
		NGUITools.SetActive(saveButton, true);
		NGUITools.SetActiveChildren(saveButton, true);
		
	}
	
	void Update () 
    {
		frameSkipper++;
		// The countdown refreshes every 30 frames.
		if(frameSkipper % 30 == 0)
		{
			updateCountdown();
			frameSkipper = 0;
		}
	}
	
	/// <summary>
	/// Redeems the coupon by starting the purchase of the matching credits package.
	/// </summary>
	private void Redeem()
	{	
		App.DataHandler.setCurrentCoupon(currentCoupon.Id);

		//Now with the native aspects, we have to find the proper id based on the amount, NOT the giveAmount
		string productId = PackagesManager.GetIdByIndex("credits",int.Parse(this.currentCoupon.Caller)-1);
		App.Purchases.Purchase(productId);
		
		NGUITools.SetActive(gameObject, false);
	}	

    public void Show()
    {
        // Queued 3 above the default window priority.
        AbstractWindowsManager.Instance.AddToQueue(this.gameObject, WindowsManager.WindowAttributes.DefaultPriorityIndex + 3);
    }
	
	/// <summary>
	/// Closes the window, deleting the coupon if it has expired.
	/// </summary>
	private void Save()
	{
		// Delete Coupon
		if(expired)
		{
            Debug.Log("Deleting coupon " + currentCoupon.Id);
			// Only updateCountdown sets expired, so the coupon is deleted only after the countdown
			// has seen it run out.
			App.DataHandler.getPlayer().deleteCoupon(currentCoupon.Id);
		}
		
		NGUITools.SetActive(gameObject, false);
	}

	/// <summary>
	/// Updates the countdown.
	/// </summary>
	private void updateCountdown()
	{
		if(currentCoupon == null)
		{
			return;
		}
		
		TimeSpan ts = expirationDate - DateTime.UtcNow;

	    // A negative remaining time means the coupon has expired.
	    if (ts.TotalSeconds < 0) 
        {
            //Data is Updated after more of the time is up, or the window is closed.
            expired = true;
            
			//Expire, Prevents Redemption
			NGUITools.SetActive(redeemButton, false);
			
			expirationLabel.GetComponent<UILabel>().text = "Your ticket has expired!";
			// The save button must have children named "background" and "x".
			saveButton.transform.FindChild("background").GetComponent<UISprite>().color = Color.red;
			saveButton.transform.FindChild("x").GetComponent<UILabel>().text = "Trash";
		}
        else
        {
            expirationLabel.GetComponent<UILabel>().text = string.Format("Expires in: {0} days, {1} hours, {2} minutes, {3} seconds.", ts.Days, ts.Hours, ts.Minutes, ts.Seconds);
        }
	}
}
