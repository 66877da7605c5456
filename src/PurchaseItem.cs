/*
 * One purchase entry: Setup stores the price, amount, id and callback and repaints both labels,
 * and a click passes the stored id to the callback if one is set.
 */
using UnityEngine;

public class PurchaseItem : MonoBehaviour {
	public UILabel amountLabel;
	public UILabel priceLabel;

	private int amount;
	private float price;
	private string id;
	
	
	private System.Action<string> clickCallback;
	
	void Start () {
	}


	public void Setup(float price, int amount, string id, System.Action<string> clickCallback)
	{
		this.price = price;
		this.amount = amount;
		this.id = id;
		this.clickCallback = clickCallback;
		Repaint();
	}
	
	void OnClick()
	{
		Debug.Log("Clicked");
		if (this.clickCallback!=null) {
			this.clickCallback(id);
		}
	}
	
	void Repaint()
	{
		// Amounts get group separators, for example 12500 becomes "12,500".
		amountLabel.text = amount.ToString("##,##0");
		priceLabel.text = "$"+price;
	}
}
