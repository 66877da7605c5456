/*
 * Shows the player's coupon count on a button label and toggles a "numberBG" child badge.
 * UpdateCounter does all the work and is public; CouponTable sends it the "UpdateCounter" message
 * when its table is disabled. The badge is changed only when the count differs from the last one
 * seen.
 */
using UnityEngine;

public class CouponsButton : MonoBehaviour
{
    public GameObject amountLabel;
    public UILabel titleLabel;
    private int frameSkipper;
    /// <summary>
    /// Starts at -1, which a list count can never be, so the first UpdateCounter always sets the
    /// badge, even for zero coupons.
    /// </summary>
    private int previousValue = -1;
    
    void Start ()
    {
        amountLabel.GetComponent<UILabel>().text = string.Empty;
    }
    
    ///We cannot use "Update", otherwise we aren't able to update it later OnDisable
    public void UpdateCounter()
    {
        // With no DataHandler, or no coupon list, the label keeps its old text.
        if (App.DataHandler == null)
        {
            return;
        }
        
        if (App.DataHandler.getPlayer().coupons != null) 
        {
            int valor = App.DataHandler.getPlayer().coupons.Count;
            
            if (valor != 0) 
            {
                amountLabel.GetComponent<UILabel>().text = valor.ToString();
                
                if(valor != previousValue) 
                {
                    repositionButton(true);
                }

                previousValue = valor;
            }
            else
            {
                amountLabel.GetComponent<UILabel>().text = string.Empty;
                
                if(valor != previousValue)
                {
                    repositionButton(false);
                }

                previousValue = valor;
            }
		}
	}
    
    /// <summary>
    /// True shows the "numberBG" badge child and false hides it.
    /// </summary>
    private void repositionButton(bool show)
    {
        if(show)    
        {
            NGUITools.SetActive(transform.FindChild("numberBG").gameObject, true);
        }       
        else
        {
            NGUITools.SetActive(transform.FindChild("numberBG").gameObject, false);
        }
    }
}
