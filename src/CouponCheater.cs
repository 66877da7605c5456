using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Meant to test the DataHandler coupon implementation without a working back-end.
/// </summary>
public class CouponCheater : MonoBehaviour
{
	public CouponCheater ()
	{
	}
	
	void Start()
	{
		
	}
	
	void Update()
	{
		
	}
	
	private void JustGiveMeACoupon()
	{
		List<Dictionary<string, object>> testAwards = new List<Dictionary<string, object>>();
		testAwards.Add(new Dictionary<string, object>()
		{
			{ "amount", AppRaterPlugin.creditsToAward.ToString() },
			{ "kind", "credits" }
		});
		// Sends one credits award, with its amount taken from AppRaterPlugin, through the normal
		// award path.
		App.DataHandler.getPlayer().processAwards(testAwards);
	}
}
