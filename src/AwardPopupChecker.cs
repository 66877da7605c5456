/*
 * Shows the new-award popup for the first player coupon whose type is credits, coins or keys.
 * Awake subscribes to the OnDataReady notification. Each notification checks again until one popup
 * has been queued, and after that the flag stops further checks.
 */
using UnityEngine;
using System;
using System.Linq;


public class AwardPopupChecker : MonoBehaviour {

  [SerializeField]
  private GameObject Window;
  private NewAwardWindow _newAwardWindow;
  /// <summary>
  /// Fetches the NewAwardWindow component from the serialized Window object on first read and
  /// caches it.
  /// </summary>
  private NewAwardWindow NewAwardWindow
  {
    get
    {
      if (null == _newAwardWindow)
      {
        _newAwardWindow = Window.GetComponent<NewAwardWindow>();
      }
      return _newAwardWindow;
    }
  }

  private bool hasDoneThisBefore;


  void Awake()
  {
    NotificationCenter.DefaultCenter.AddObserver(this, "OnDataReady");
  }

  void OnDataReady()
  {
    if (hasDoneThisBefore) {
      return;
    }
    
    var coup = App.DataHandler.getPlayer().Coupons.FirstOrDefault(b => couponIsAward(b.CouponType));
    if (coup == null) {
      return;
    }

    if (Window.activeSelf) {
      return;
    }

    // The flag is set only after queueing, so a notification that finds no award coupon, or finds
    // the window already open, leaves later notifications free to try again.
    ShowNewAwardWindow(coup);
    hasDoneThisBefore = true;
  }

  private bool couponIsAward(string couponType) {
    return (string.Equals(couponType, "credits")
        || string.Equals(couponType, "coins")
        || string.Equals(couponType, "keys"));
  }

  private void ShowNewAwardWindow(pririto.storage.utils.Coupon coup) {
    NewAwardWindow.currentCoupon = coup;
    AbstractWindowsManager.Instance.AddToQueue(Window);
  }



}
