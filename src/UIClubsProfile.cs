/*
 * Shows the local player's profile name and all-time credits and switches one button between edit
 * and save modes. changeEditButton recolours the button, relabels it and retargets its
 * UIButtonMessage, so a click on the same button calls OnEditButton and OnSaveButton in turn.
 * Saving stores the input label's text as profile_name.
 */
using UnityEngine;

public class UIClubsProfile : MonoBehaviour
{
    public UISprite playerAvatar;
    public UILabel nameLabel;
    public UILabel totalEarnedLabel;
    public UIInput editButton;
	
	int playerID;
	
	void OnEnable()
    {
        // Each enable puts the button back in edit mode before the profile loads.
        changeEditButton(Color.red, "EDIT\nNAME", "OnEditButton");
        OpenProfile();
    }
	
	public void OpenProfile(int ID = -1)
	{
		// The ID is only stored and logged; the labels always come from the local player and the
		// all_time leaderboard.
		playerID = ID;
		
		Debug.Log("Loading Player ID " + playerID + ": stats");
		
        gameObject.SetActive(true);

        nameLabel.text = App.DataHandler.getPlayer().profile_name;
        totalEarnedLabel.text = LeaderboardLogic.GetLeaderboard("all_time").userCredits.ToString();
	}
    public void OnEditButton()
    {
        changeEditButton(Color.green, "SAVE", "OnSaveButton");
    }
    public void OnSaveButton()
    {
        changeEditButton(Color.red, "EDIT\nNAME", "OnEditButton");
        editButton.selected = false;
        App.DataHandler.getPlayer().profile_name = editButton.label.text;
        OnSubmit(editButton.label.text);
    }
	
	void changeEditButton(Color color, string text, string functionName)
	{
        editButton.gameObject.GetComponentInChildren<UISlicedSprite>().color = color;
        editButton.gameObject.GetComponentInChildren<UILabel>().text = text;
        editButton.gameObject.GetComponent<UIButtonMessage>().functionName = functionName;		
	}
	#region UICallbacks
	//------------UI
    public void OnSubmit(string newName)
	{
        App.DataHandler.getPlayer().profile_name = newName;
		nameLabel.text = newName;

	}
	
	public void SetAvatarSprite( string mName, bool makePixelPerfect )
	{
		SetSprite( playerAvatar, mName, makePixelPerfect );
	}
	#endregion
	
	//-------- Functions
	void SetSprite( UISprite mSprite, string mName, bool makePixelPerfect )
	{
		// A sprite is applied only if it exists in the current atlas, and then both the object
		// name and spriteName become mName. Otherwise a warning is logged and pixel-perfect sizing
		// is skipped.
		if ( mSprite.atlas.GetSprite( mName ) != null )
		{
			mSprite.name = mName;
			mSprite.spriteName = mName;
		}
		else
		{
			Debug.LogWarning( "Sprite " + mName + " does not exist in atlas " + mSprite.atlas.name + " Check to see if the correct atlas is being used" );
			return;
		}
		
		if ( makePixelPerfect )
			mSprite.MakePixelPerfect();
		
	}
	
	void SetAtlas( UISprite mSprite, UIAtlas mAtlas )
	{
		mSprite.atlas = mAtlas;		
	}
}
