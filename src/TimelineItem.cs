/*
 * Timeline entry view: SetUp writes the feature name and unlock level, and swaps the icon's atlas
 * only when one is given, so milestone entries keep the prefab's atlas.
 */
using UnityEngine;

public class TimelineItem : MonoBehaviour 
{
    public UILabel featureLabel;
    public UILabel levelLabel;
    public UISprite iconSprite;

    public void SetUp(string featureName, int unlockLevel, string spriteName, UIAtlas atlas = null)
    {
        featureLabel.text = featureName;
        levelLabel.text = unlockLevel.ToString();

        if (atlas != null)
        {
            iconSprite.atlas = atlas;
        }

        iconSprite.spriteName = spriteName;
        iconSprite.MakePixelPerfect();
    }
}
