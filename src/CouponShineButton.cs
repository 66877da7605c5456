using UnityEngine;

public class CouponShineButton : MonoBehaviour
{	
	public GameObject buttonShine;
	public int frame;
	private int frameSkipper;
	
	//Had to rework so the off/on works properly
	private int valor;
	private int previousValue = -1;
	private bool firstCheck = true;
	
	void Start ()
    {
		ShowShine(true);
	}
	
    void Update ()
    {
		if(firstCheck && App.DataHandler.getPlayer().coupons != null)
		{
			firstCheck = false;
			valor = App.DataHandler.getPlayer().coupons.Count;
		}
		
		frameSkipper++;
		
		//Check if there's any new coupon
		if(frameSkipper % frame == 0 && buttonShine != null && App.DataHandler.getPlayer().coupons != null) 
		{
			valor = App.DataHandler.getPlayer().coupons.Count;
			
			// Shines when the count exceeds the one recorded at the last click. Because
			// previousValue starts at -1, the first check always shines. The frame value must be
			// nonzero.
			if(valor > previousValue)
			{
				ShowShine(true);
			}
		}
	}
	
	//Make sure that we don't check when the coupons window is open
	private void OnClick()
	{	
		// Clicking records the current count, so only coupons arriving after that trigger the
		// shine.
		previousValue = valor;
	}
	
	//Animations
	private void ShowShine(bool show)
    {
		if(show)	
		{
			buttonShine.animation.Play();
		}		
		else
		{
			buttonShine.animation.Stop();
		}
    }
}
