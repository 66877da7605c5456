using System;
using UnityEngine;

/// <summary>
/// One row in the coupon list. Credits, keys and coins coupons are claimed directly. All other
/// types start a purchase and count down to their expiry.
/// </summary>
public class CouponInfo : MonoBehaviour 
{
	public UILabel nameLabel;
	public UILabel detailsLabel;
	public UILabel expirationLabel;
	public UILabel totalAmounLabel;
	public GameObject trashButton;
	public GameObject redeemButton;
	private bool isExpired;
	private bool isReady;
	
	private DateTime expirationDate;

	private string type = string.Empty;
	//Coupon id and caller are used for receiving a free coupon reward or redeeming a Credit coupon.
	private string id = string.Empty;
	private string target = string.Empty;
	
	//It's faster to check an int then to constantly check returns of functions like secondsFromNow.
	//This speeds up numerous collector objects on screen and reduces the odds of jagged performance.
	private int currentFrame = 1;
	/// <summary>
	/// Expiry is checked every 30th frame, which is about twice a second at 60 fps.
	/// </summary>
	private int frameSkipper = 30;
	private CouponTable mCouponTable;
	private GameObject mCouponTableObject;
	public GameObject deactivatePanelOnRedeem;

	/// <summary>
	/// Variance in random rotation that occurs on this object when first inserted into a container. Value is +/- in degrees.
	/// </summary>
	private float randomizeRotation = 3.0f;

	/// <summary>
	/// Hide the trash button.
	/// </summary>
	void Start()
	{
		trashButton.SetActive(false);
	}
	
	void Update()
	{
	    // No checks run until Setup has copied the coupon data.
	    if (!isReady) return;
        
		currentFrame++;
		
		if(currentFrame % frameSkipper == 0)
		{
			CheckExpiration();
			// Resetting the counter keeps it small.
			currentFrame = 0;
		}
	}
	
	/// <summary>
	/// Sets up coupon information for given object. Called after the table component adds it to the scene
	/// and initializes it.
	/// </summary>
	/// <param name="gameObjectName"></param>
	/// <param name="couponDescriptor"></param>
	/// <param name="totalAmount">This value is hardcoded where called.</param>
	public void Setup( CouponTable couponTable, string gameObjectName, pririto.storage.utils.Coupon couponDescriptor, int totalAmount, GameObject deactivatePanelOnRedeem = null )
	{
		
		// Expired coupons get an "EXP_" prefix on the object name.
		name = (couponDescriptor.Expired ? "EXP_" : string.Empty) + gameObjectName;
		mCouponTable = couponTable;
		mCouponTableObject = couponTable.gameObject;
		
		type = couponDescriptor.CouponType;
		id = couponDescriptor.Id;
		target = couponDescriptor.Caller;
		expirationDate = couponDescriptor.ExpirationDate;
				
        int couponAmount = App.DataHandler.getTotalAmountByCoupon(couponDescriptor.CouponType, couponDescriptor.Caller, couponDescriptor.Target);
		string txt = "{0} Chips!";
		if(couponDescriptor.CouponType == "keys")
		{
			txt = "{0} Keys!";
		}
		else if(couponDescriptor.CouponType == "credits")
		{
			txt = "{0} Credits!";
		}
		
		// When the lookup returns exactly 1, the coupon's own Amount is shown instead. A lookup of
		// 250 shows "(250 Chips!)".
		if(couponAmount != 1)
		{
			totalAmounLabel.text = "(" + string.Format(Localization.Localize(txt), couponAmount) + ")";
		}
		else
		{
			totalAmounLabel.text = "(" + string.Format(Localization.Localize(txt), couponDescriptor.Amount) + ")";
		}
		
		// Rotate is relative, so each Setup call on a reused row adds another tilt of up to ±3
		// degrees.
		if(randomizeRotation > 0)
		{
			transform.transform.Rotate(0,0,UnityEngine.Random.Range(-randomizeRotation, randomizeRotation));
		}
	    
        
		switch(couponDescriptor.CouponType)
		{
		case "credits":
		case "keys":
        case "coins": // "acorn" coupons
			pririto.storage.JsonDictionary ht = App.DataHandler.getCouponDefinition(couponDescriptor.CouponType);
			string nameText = Localization.Localize(ht.getString("name",string.Empty));
			
            nameLabel.text = nameText;
			
			string detailText = Localization.Localize(ht.getString("description", string.Empty));
            
			detailsLabel.text = string.Format(detailText, VPokerApp.GameName, couponDescriptor.Amount); ;
			
			// Reward coupons show "accept!" on a green button. The prefab must have children named
			// "redeem" and "background".
			redeemButton.transform.FindChild("redeem").GetComponent<UILabel>().text = Localization.Localize("accept!");
			redeemButton.transform.FindChild("background").GetComponent<UISprite>().color = Color.green;
			
			NGUITools.SetActive(expirationLabel.gameObject, false);
			NGUITools.SetActive(trashButton, false);
			redeemButton.SetActive(true);
			
			NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
			
			break;
			
		default:
			nameLabel.text = Localization.Localize(couponDescriptor.Name);
			string detail = App.DataHandler.getCouponDescription(couponDescriptor);
			detailsLabel.text = detail;
			break;
		}
		
		// "Expired" is the default text. For purchase coupons, CheckExpiration replaces it with a
		// countdown.
		expirationLabel.text = Localization.Localize("Expired");
		
		// Set after all fields are filled, so Update never checks a half-built coupon.
		isReady = true;
		if( deactivatePanelOnRedeem != null )
			this.deactivatePanelOnRedeem = deactivatePanelOnRedeem;
	}
	
	public void Redeem()
	{
		switch(type)
		{
		case "credits":
		case "keys":
        case "coins": // "acorn" coupons
			// Just receive the coupon then...
			App.Storage.Player.receiveAward(App.DataHandler.findCoupon(id));
			mCouponTable.ReceivedReward(gameObject);
			
			break;
		
		default:			
			//Now with the native aspects, we have to find the proper id based on the amount, NOT the giveAmount
			
			App.DataHandler.setCurrentCoupon(id);
			// Caller holds a 1-based package number: "3" selects index 2. It must parse as an
			// integer.
			string productId = PackagesManager.GetIdByIndex("credits",int.Parse(target)-1);
			App.Purchases.Purchase(productId);
			// The table removes the row as soon as the purchase starts.
			mCouponTable.RedeemedCoupon(gameObject);
			
			break;
		}//end switch
		
		if( deactivatePanelOnRedeem != null )
		{
			NGUITools.SetActive(deactivatePanelOnRedeem, false);
		}
    }
	
	public void Save()
	{
	}
	
	public void HideButtons()
	{
		trashButton.SetActive(false);
		redeemButton.SetActive(false);
	}
	
	/// <summary>
	/// Updates the countdown time until expiration. If time is passed, expires immediately.
	/// </summary>
	public void CheckExpiration()
	{
		switch(type)
		{
		case "credits":
		case "keys":
        case "coins": // "acorn" coupons
			// Non Expired Coupons	
			return;
		default:
			// Once the expiry time has passed, redeem is hidden and trash is shown.
			redeemButton.SetActive(DateTime.Compare(DateTime.UtcNow, expirationDate) > 0 ? false : true);
			trashButton.SetActive(DateTime.Compare(DateTime.UtcNow, expirationDate) > 0 ? true : false);
			TimeSpan ts = expirationDate - DateTime.UtcNow;
			if(ts.TotalSeconds > 0)
			{
				// Hours, minutes and seconds are shown, whole days counted in the hours: 1 day 2 h 5
				// min shows as 26:05:00.
				expirationLabel.text = Localization.Localize("expires_in") + "\n" + ((int)ts.TotalHours).ToString("00") + ":" + ts.Minutes.ToString("00") + ":" + ts.Seconds.ToString("00") + string.Empty;
			}
			else
			{
				expirationLabel.text = Localization.Localize("Expired"); 
			}
			break;
		}
		
		// Reward coupons returned above, so only purchase coupons past their date are deleted.
		if(DateTime.Compare(DateTime.UtcNow, expirationDate) > 0)
		{
			Delete();
		}
	}
	
	/// <summary>
	/// Removes data.
	/// </summary>
	public void Delete()
	{
		if(mCouponTable == null)
		{
			mCouponTable = mCouponTableObject.GetComponent<CouponTable>();
		}
		
		App.DataHandler.getPlayer().deleteCoupon(id);
		// The table removes the row from its list, destroys it and schedules a reposition.
		mCouponTable.DestroyImmediate(gameObject);
		App.DataHandler.getPlayer().saveState();
	}
}
