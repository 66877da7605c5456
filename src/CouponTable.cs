using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using pririto.storage.utils;

public class CouponTable : MonoBehaviour
{
	/// <summary>
	/// Rows kept in the same order as the sorted player coupon list.
	/// </summary>
	private List<CouponInfo> couponList = new List<CouponInfo>(0);

	public GameObject couponContainer;
	public GameObject couponPrefab;
	public GameObject scoreContainer;
	public GameObject couponsButton;
	public string scoreUpdateFunction;	
	public UICenterOnChild centerOnChild;
	public UIGrid couponGrid;
	public CouponTable couponTable;
	public int serverAmount = 4;
	bool isReady = false;
	public GameObject deactivatePanelOnRedeem;
	
	/// <summary>
	/// Finds the table and grid components on this object when they are not assigned.
	/// </summary>
	void Awake()
	{
		if(couponTable == null)
		{
			couponTable = transform.GetComponent<CouponTable>();
		}
		
		if(couponGrid == null)
		{
			couponGrid = transform.GetComponent<UIGrid>();
			couponGrid.sorted = true;
		}
	}
	
	void OnEnable()
	{
		Refresh();
	}
	
	/// <summary>
	/// Updates the coupons button counter when the table is turned off.
	/// </summary>
	void OnDisable()
	{
		if(couponsButton != null)
		{
			// Asks the button to recount once the list is closed.
			couponsButton.SendMessage("UpdateCounter");
		}
	}
		
	/// <summary>
	/// Creates the a set of coupons into the scene, not tied to any particular server coupon.
	/// </summary>
	/// <param name="num"></param>
	void CreateCoupons(int num)
	{
		for (int i = 0; i < num; i++) 
		{
			GameObject go = NGUITools.AddChild(transform.gameObject, couponPrefab);
			CouponInfo CCI = go.GetComponent<CouponInfo>();
			couponList.Add(CCI);
			
			go.SetActive(false);
		}
		
		Refresh();
	}
	
	/// <summary>
	/// Refreshes the coupon by reading from the Player Storage items.
	/// </summary>
	public void Refresh()
	{
		List<pririto.storage.utils.Coupon> serverCoupons = App.Storage.Player.Coupons;
        
		// Sorts the stored list in place: unexpired coupons first, soonest expiry first, and
		// expired coupons last.
		serverCoupons.Sort((x, y) => {
			if (x.Expired && y.Expired) return 0;
			else if (x.Expired) return 1;
			else if (y.Expired) return -1;
			else return x.ExpirationDate.CompareTo(y.ExpirationDate);
		});
		serverAmount = serverCoupons.Count;
		
		if(couponTable == null)
		{
			Debug.Log("couponTable is null");
		}
		
		if(couponList.Count > 0)
		{
			// Rows are created or removed to match the count. CreateCoupons and CleanItems then
			// call Refresh again, which reaches the equal branch and fills the rows with data.
			if(couponList.Count < serverAmount)//If there's less
			{
				int dif = serverAmount - couponList.Count;
				CreateCoupons(dif);
			}
			else if(couponList.Count > serverAmount)//More
			{
				int dif = couponList.Count - serverAmount;
				CleanItems(dif);
			}
			else
			{
				for(int i = 0; i < serverCoupons.Count; i++)
				{
					couponList[i].HideButtons();
					// Names such as "00coupon" and "01coupon" give a name order that matches the
					// list order. The 100 is passed as totalAmount.
					couponList[i].Setup(couponTable, i.ToString("00") +"coupon", serverCoupons[i], 100, deactivatePanelOnRedeem);
					couponList[i].gameObject.SetActive(true);
				}
				
				couponGrid.Reposition();
				centerOnChild.Recenter();
			}
		}
		else
		{
			// An empty list creates every row. With zero coupons nothing is created and no rows
			// show.
			if(couponList.Count != serverAmount)
			{
				
				CreateCoupons(serverAmount);
			}
		}
	}
	
	public void CleanItems(int num)
	{
		for(int i = 0; i < num; i++)
		{
			// Rows are removed from the front. The ones left are refilled by the next Refresh.
			CouponInfo CCI = this.couponList[0];
			couponList.Remove(CCI);
			NGUITools.Destroy(CCI.gameObject);
		}
		Refresh();
	}
	
	public void DestroyImmediate(GameObject coupon)
	{
		CouponInfo CCI = coupon.GetComponent<CouponInfo>();
		couponList.Remove(CCI);
		// Deactivated first so the row vanishes this frame, because the destroy happens later.
		coupon.SetActive(false);
		NGUITools.Destroy(coupon);
		StartCoroutine(YieldReposition());
	}
	
	public void RedeemedCoupon(GameObject coupon)
	{
		CouponInfo CCI = coupon.GetComponent<CouponInfo>();
		couponList.Remove(CCI);
		coupon.SetActive(false);
		NGUITools.Destroy(coupon);
		// A purchase redemption closes the whole container instead of refreshing it.
		NGUITools.SetActive(couponContainer, false);
		
		if(scoreContainer != null)
		{
			scoreContainer.SendMessage(scoreUpdateFunction);
		}
	}
	
	public void ReceivedReward(GameObject coupon)
	{
		CouponInfo CCI = coupon.GetComponent<CouponInfo>();
		couponList.Remove(CCI);
		coupon.SetActive(false);
		NGUITools.Destroy(coupon);
		Refresh();
		
		if(scoreContainer != null)
		{
			scoreContainer.SendMessage(scoreUpdateFunction);
		}
	}
	
	public IEnumerator DestroyCoupon(GameObject coupon)
	{
		Debug.Log("Removing coupon...");
		CouponInfo CI = coupon.GetComponent<CouponInfo>();
		couponList.Remove(CI);
		
		// The coupon leaves the list at once but stays visible for 3 seconds.
		yield return new WaitForSeconds(3);
		coupon.SetActive(false);
		NGUITools.Destroy(coupon);
		yield return StartCoroutine(YieldReposition());
	}
	
	/// <summary>
	/// We have to yield or else we are deleting and REPOSITIONING in the same frame, and there's
	/// visible nasty flicker.
	/// </summary>
	/// <returns>The reposition.</returns>
	private IEnumerator YieldReposition()
	{
		// The 0.25 s wait gives destroyed rows time to leave before the grid lays out again.
		yield return new WaitForSeconds(0.25f);
		
		couponGrid.Reposition();
		centerOnChild.Recenter();
	}
}
