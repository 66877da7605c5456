/*
 * Some time after startup, looks once through the player's coupons for the one that expires
 * soonest, leaving out credits, coins and keys coupons, and queues a popup when it has under 24
 * hours left. Start schedules that single check, and Update keeps the timer label counting down to
 * the chosen coupon while the label is active. The chosen coupon sits in a field shared by both.
 * The popup is queued at most once while this component exists.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using pririto.storage.utils;
using System;


public class CouponChecker : MonoBehaviour {
	
	[SerializeField]
	private float checkAfterStartupSeconds = 60f;
	
	[SerializeField]
	private GameObject popupPanel;
	
    [SerializeField]
    private UILabel timer;
	
	[SerializeField]
	private bool _Debug = false;
	
	private int frameSkipper = 30;
    private int currentFrame = 0;
	
	private bool hasDonePopupThisSession = false;

	private pririto.storage.utils.Coupon expiringCoupon;
	
	// Use this for initialization
	void Start () {
		// Invoke runs the check once, checkAfterStartupSeconds after Start, and it is not
		// repeated.
		Invoke("CheckCouponExpiration", checkAfterStartupSeconds);
	}
	
	// Update is called once per frame
	void Update () {
		// Time.time counts seconds from game start, so with the default of 60 the timer label is
		// left untouched for the first minute.
		if (Time.time < checkAfterStartupSeconds) { return; }
		
		if (timer.gameObject.activeSelf && expiringCoupon != null) {
			TimeSpan timeLeft = expiringCoupon.ExpirationDate - DateTime.UtcNow;
			
			if (timeLeft.TotalSeconds > 0) {
				// Days are unpadded and the other parts take two digits, so 1 day, 2 h, 3 min and
				// 4 s left shows as 1:02:03:04 under the localized expires_in text.
				timer.text = Localization.Localize("expires_in") + "\n" + timeLeft.Days + ":" + timeLeft.Hours.ToString("00") + ":" + timeLeft.Minutes.ToString("00") +  ":" + timeLeft.Seconds.ToString ("00") + string.Empty;
			} else {
            	timer.text = "EXPIRED";
			}
		}
	}

	private void CheckCouponExpiration() {
		if (App.DataHandler.getPlayer().Coupons.Count <= 0) { return; }
		
		//Sort coupons by how close to the expiration date they are
		List<Coupon> cCopy = new List<Coupon>(App.DataHandler.getPlayer().Coupons);
		// Orders by time left, soonest first, so coupons already past their date have negative
		// spans and come before all others.
		cCopy = cCopy.OrderBy(x => x.ExpirationDate - DateTime.UtcNow).ToList();
		
		if (cCopy.Count < 1) { return; }

		//Log if debug
		if (_Debug) {
			for (int i = 0; i < cCopy.Count; i++) {
				Debug.Log(cCopy[i].ToString());
				if (cCopy[i].CouponType == "credits" || cCopy[i].CouponType == "coins" || cCopy[i].CouponType == "keys") {
					Debug.Log("~~~~> removing " + cCopy[i].ToString());
				}
			}
		}

		//Find the soonest expiring coupon that isn't credits/coins/keys
		for (int i = (cCopy.Count - 1); i > -1; i--) {
			if (cCopy[i].CouponType == "credits" || cCopy[i].CouponType == "coins" || cCopy[i].CouponType == "keys") {
				continue;
			}
			
			this.expiringCoupon = cCopy[i];
		}
		
		//Return if no expiring coupons
		if(expiringCoupon == null)
			return;
		
		if (_Debug) {
			Debug.LogWarning("COUPON CHECKING: " + this.expiringCoupon);
		}
		
		//Check coupon expiring within 24 hours
		TimeSpan timeLeft = this.expiringCoupon.ExpirationDate - DateTime.UtcNow;
		
		// Debug mode queues the popup whatever the time left, and a coupon already past its date
		// also counts as under 24 hours.
		if (timeLeft < TimeSpan.FromHours(24) || _Debug) {
			if (!hasDonePopupThisSession) {
				ShowPopup();
			}
		}
	}

	private void ShowPopup() {
		hasDonePopupThisSession = true;
		AbstractWindowsManager.Instance.AddToQueue(popupPanel);
	}
}
