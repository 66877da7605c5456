/*
 * Fills the profile panel with the player's level and the leaderboard's name and earnings text,
 * and turns one input's button between edit and save modes. Each mode change swaps the
 * UIButtonMessage function name, so the same button calls OnEditButton or OnSaveButton. Saving
 * writes the input text to the player's profile name and to the leaderboard. Every enable resets
 * the button to edit mode and reloads with ID -1.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class UIProfile : MonoBehaviour
{
	public UILeaderboard leaderboard;

    public UISprite playerAvatar;
    public UILabel levelLabel;
    public UILabel nameLabel;
    public UILabel totalEarnedLabel;
    public UIInput editButton;


    /// <summary>
    /// The stored ID is only logged in this component.
    /// </summary>
    private int playerID = 0;

	void Update()
	{

	}

    void OnEnable()
    {
        changeEditButton(Color.red, "EDIT\nNAME", "OnEditButton");
        OpenProfile(-1);

    }

    void OnDisable()
    {
    }

    public void OpenProfile(int ID = -1)
    {
        playerID = ID;
        Debug.Log("Loading Player ID " + playerID + ": stats");
        gameObject.SetActive(true);
        // Without a DataHandler the level text is cleared.
        if (levelLabel != null && App.DataHandler != null)
        {
            levelLabel.text = App.DataHandler.getPlayer().level.ToString();
        }
        else
        {
            levelLabel.text = string.Empty;
        }
        nameLabel.text = leaderboard.PlayerName;
        totalEarnedLabel.text = leaderboard.TotalEarnedMetric;
    }

    public void OnEditButton()
    {
        changeEditButton(Color.green, "SAVE", "OnSaveButton");
    }

    public void OnSaveButton()
    {
        changeEditButton(Color.red, "EDIT\nNAME", "OnEditButton");
        // The input is deselected before its text is read and saved as the new name.
        editButton.selected = false;
        App.DataHandler.getPlayer().profile_name = editButton.label.text;
        OnSubmit(editButton.label.text);
    }

    /// <summary>
    /// The input needs a UISlicedSprite and a UILabel in its hierarchy and a UIButtonMessage on its
    /// own object. UIButtonMessage calls the method named by functionName, so this decides which
    /// handler the next click reaches.
    /// </summary>
    private void changeEditButton(Color color, string text, string functionName)
    {
        editButton.gameObject.GetComponentInChildren<UISlicedSprite>().color = color;
        editButton.gameObject.GetComponentInChildren<UILabel>().text = text;
        editButton.gameObject.GetComponent<UIButtonMessage>().functionName = functionName;
    }

    public void OnSubmit(string newName)
    {
        App.DataHandler.getPlayer().profile_name = newName;
        leaderboard.PlayerName = newName;
    }

    public void SetAvatarSprite(string mName, bool makePixelPerfect)
    {
        SetSprite(playerAvatar, mName, makePixelPerfect);
    }

    private void SetSprite(UISprite mSprite, string mName, bool makePixelPerfect)
    {
        // A name missing from the current atlas only logs a warning: the sprite is left as it was,
        // and pixel-perfect sizing is skipped. A found name also renames the sprite's GameObject.
        if (mSprite.atlas.GetSprite(mName) != null)
        {
            mSprite.name = mName;
            mSprite.spriteName = mName;
        }
        else
        {
            Debug.LogWarning("Sprite " + mName + " does not exist in atlas " + mSprite.atlas.name + " Check to see if the correct atlas is being used");
            return;
        }

        if (makePixelPerfect)
        {
            mSprite.MakePixelPerfect();
        }
    }

    private void SetAtlas(UISprite mSprite, UIAtlas mAtlas)
    {
        mSprite.atlas = mAtlas;
    }
}
