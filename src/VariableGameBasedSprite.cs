using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Attach this to a UISprite. 
/// It grabs the current game based on PaytablePager, and sets the sprite accordingly.
/// Useful for shopping windows, in-game sprites that differ by game, and other misc places.
/// </summary>
public class VariableGameBasedSprite : MonoBehaviour {

    public enum VariableSpriteType {
        credits,
        keys,
        eggs,
        powerups
    }

    [SerializeField]
    private int spriteSuffixNumber = 1;


    [SerializeField]
    private UISprite icon;

    [SerializeField]
    private VariableSpriteType iconType;

	private static Dictionary<string, int> cc;

	// Use this for initialization
	void OnEnable () {
        if (null == icon)
            icon = GetComponent<UISprite>();

        icon.spriteName = selectIcon();
	}

    /// <summary>
    /// Builds the atlas sprite name from the enum name and the suffix, e.g. keys with suffix 2
    /// gives "sprite_store_keys_2". Only credits also adds the currency suffix from
    /// GeneralPurchaseWindow.
    /// </summary>
    private string selectIcon() {
        string iconName = iconType.ToString();
        Debug.LogWarning("Icon Name: " + iconName);
        string finalIconName = string.Empty;

        switch (iconName) {
            case "credits":
                finalIconName = "sprite_store_credits_" + spriteSuffixNumber + GeneralPurchaseWindow.Instance.CurrencySpriteSuffix();
                break;
            case "keys":
                finalIconName =  "sprite_store_keys_" + spriteSuffixNumber;
                break;
            case "eggs":
                finalIconName =  "sprite_store_eggs_" + spriteSuffixNumber;
                break;
            case "powerups":
                finalIconName =  "sprite_store_powerups_" + spriteSuffixNumber;
                break;
            // Unreachable for the current enum values. A new value without a case gives an empty
            // sprite name.
            default:
                break;
        }

        return finalIconName;
    }
}
