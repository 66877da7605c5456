/*
 * Switches a UISprite to a named sprite found in its current atlas, warning otherwise.
 */
using UnityEngine;

public class SpriteChange : MonoBehaviour {

    public UISprite sprite;
    public bool makePixelPerfect;

    public void SetSprite(string mName)
    {
        if (sprite.atlas.GetSprite(mName) != null)
        {
            sprite.name = mName;
            sprite.spriteName = mName;
        }
        else
        {
            Debug.LogWarning("Sprite " + mName + " does not exist in atlas " + sprite.atlas.name + " Check to see if the correct atlas is being used");
        }

        // Runs even when the name was not found, resizing the unchanged sprite.
        if (makePixelPerfect)
        {
            sprite.MakePixelPerfect();
        }                
    }

    public void SetAtlas(UIAtlas mAtlas)
    {
        // Call before SetSprite so names resolve in the new atlas.
        sprite.atlas = mAtlas;
    }
}
