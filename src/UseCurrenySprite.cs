/*
 * On Start, sets the attached sprite to the purchase window's currency sprite name and resizes it
 * to pixel-perfect size.
 */
using UnityEngine;

[RequireComponent(typeof(UISprite))]
public class UseCurrenySprite : MonoBehaviour {

    private UISprite uiSprite;

	// Use this for initialization
	void Start () {
        uiSprite = GetComponent<UISprite>();
        uiSprite.spriteName = GeneralPurchaseWindow.Instance.CurrencySpriteName();
        uiSprite.MakePixelPerfect();
	}
}
