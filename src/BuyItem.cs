using UnityEngine;
using System;

/// <summary>
/// One row of ScalePurchaseOnShow: a credit pack or a bundle. It shows its price and contents and
/// reports clicks through ItemClicked; the window decides what a click buys.
/// </summary>
public class BuyItem : MonoBehaviour {
	public UILabel priceLabel;
	public UILabel creditsLabel;
	public UILabel keysLabel;
	public UILabel eggsLabel;

	/// <summary>
	/// The product id (a credit pack's tag or a bundle's id) handed to the store.
	/// </summary>
	public string id = string.Empty;

	/// <summary>
	/// True for a row with no price, granted locally instead of bought.
	/// </summary>
	public bool isFree = false;

	public event EventHandler ItemClicked;

	private float price;
	private int creditsAmount;
	private int keysAmount;
	private int eggsAmount;
	private float multiplier = 1f;
	private bool locked = false;

	public int CreditsAmount
	{
		get { return creditsAmount; }
		set
		{
			creditsAmount = value;
			Repaint();
		}
	}

	public int KeysAmount
	{
		get { return keysAmount; }
	}

	public int EggsAmount
	{
		get { return eggsAmount; }
	}

	/// <summary>
	/// Scales the credits shown (a sale); the amount granted stays CreditsAmount.
	/// </summary>
	public float Multiplier
	{
		set
		{
			multiplier = value;
			Repaint();
		}
	}

	/// <summary>
	/// A credit pack.
	/// </summary>
	public void Setup(float price, int credits, string tag)
	{
		Setup(price, credits, 0, 0, 0, tag);
	}

	/// <summary>
	/// A bundle. No bundle holds power-ups (and the data handler grants none), so they are not
	/// shown.
	/// </summary>
	public void Setup(float price, int credits, int keys, int eggs, int powerups, string id)
	{
		this.price = price;
		this.creditsAmount = credits;
		this.keysAmount = keys;
		this.eggsAmount = eggs;
		this.id = id;
		this.isFree = (price <= 0f);
		Repaint();
	}

	public void SetLocked(bool locked)
	{
		this.locked = locked;
	}

	void OnClick()
	{
		// A locked row ignores clicks, e.g. while a purchase it started is still running.
		if (this.locked)
		{
			return;
		}

		EventHandler clicked = this.ItemClicked;
		if (clicked != null)
		{
			clicked(this, EventArgs.Empty);
		}
	}

	void Repaint()
	{
		if (null != priceLabel)
		{
			priceLabel.text = isFree ? "FREE" : "$" + price;
		}
		if (null != creditsLabel)
		{
			creditsLabel.text = ((int)(creditsAmount * multiplier)).ToString("##,##0");
		}
		// Keys and eggs are shown only when the row holds some.
		if (null != keysLabel)
		{
			keysLabel.text = keysAmount.ToString();
			NGUITools.SetActive(keysLabel.gameObject, keysAmount > 0);
		}
		if (null != eggsLabel)
		{
			eggsLabel.text = eggsAmount.ToString();
			NGUITools.SetActive(eggsLabel.gameObject, eggsAmount > 0);
		}
	}
}
