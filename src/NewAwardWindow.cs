/*
 * Fills and handles the popup for one award coupon. Each time the window is enabled it rebuilds
 * its labels from the coupon's definition, and Redeem grants the award, posts a stats update and
 * closes the window. currentCoupon must be assigned before the object is activated, because
 * OnEnable reads it at once.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class NewAwardWindow : MonoBehaviour {

  public GameObject couponTitleLabel;
  public GameObject descriptionLabel;
  public GameObject expirationLabel;
  public GameObject windowTitleLabel;
  public GameObject totalAmountLabel;
  public GameObject redeemButton;

  public pririto.storage.utils.Coupon currentCoupon;

  public DateTime expirationDate;

  int frameSkipper = 0;
  bool expired = false;

  // Use this for initialization
  void Start () {
  
  }

  void OnEnable()
  {
    RefreshContent();
  }

  void RefreshContent()
  {
    pririto.storage.JsonDictionary couponDef 
      = App.DataHandler.getCouponDefinition(currentCoupon.CouponType);
    String couponName = Localization.Localize(couponDef.getString("name", string.Empty));
    couponTitleLabel.GetComponent<UILabel>().text = couponName;

    String descFormat = Localization.Localize(couponDef.getString("description", string.Empty));
    // The localized description is a format string that receives the game name as {0} and the
    // coupon amount as {1}.
    descriptionLabel.GetComponent<UILabel>().text = String.Format(descFormat, App.DataHandler.GameName(), currentCoupon.Amount );

    int total = App.DataHandler.getTotalAmountByCoupon(currentCoupon.CouponType, currentCoupon.Caller, currentCoupon.Target);
    // A total of exactly 1 falls back to the coupon's own amount, and any other total, including
    // 0, is shown as it is. For example, a total of 3 fills {0} with 3, while a total of 1 with a
    // 500 coupon fills it with 500.
    if(total != 1){
      totalAmountLabel.GetComponent<UILabel>().text = string.Format(Localization.Localize("({0} Credits!)"), total );
    }
    else {
      totalAmountLabel.GetComponent<UILabel>().text = string.Format(Localization.Localize("({0} Credits!)"), currentCoupon.Amount );
    }
  }

  void Redeem() {
    // The award is looked up again by Id through the data handler instead of passing currentCoupon
    // itself.
    App.Storage.Player.receiveAward(
        App.DataHandler.findCoupon(currentCoupon.Id)
        );

    Dictionary<string, object> notifParamDict = new Dictionary<string, object>();
    notifParamDict.Add("RedeemedCoinCoupon", currentCoupon.Amount);
    NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");

    NGUITools.SetActive(gameObject, false);
  }

  public void Show() {
    NGUITools.SetActive(gameObject, true);
  }

}
