/*
 * Builds the list of selectable avatar sprite names from an atlas at Awake. It keeps the player's
 * chosen avatar in sync between the saved player data and two profile icons. The choice is stored
 * in player data as an index into that list, so the atlas order decides which sprite a saved index
 * maps to. Other components wait for IsReady before reading the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class AvatarManager : MonoBehaviour
{
	public UIAtlas avatarAtlas;
	public UISprite playerIcon;
	public UISprite playerIcon2;
	public GameObject avatarSelection;
	
	private bool isReady = false;
	List<string> avatarList = new List<string>();
	private string playerAvatar = string.Empty;

    /// <summary>
    /// Found with FindObjectOfType on first access; stays null while no AvatarManager exists in the
    /// scene.
    /// </summary>
    private static AvatarManager mIntance = null;
    public static AvatarManager Instance {
        get {
            if (mIntance == null)
                mIntance = GameObject.FindObjectOfType(typeof(AvatarManager)) as AvatarManager;
            return mIntance;
        }
    }

	void Awake()
	{
		GetAvatarList();
	}
	
	public bool IsReady {
		get {return isReady;}
	}
	
	public string PlayerAvatar {
		get {
			// An index outside the list yields an empty name, so the lookup repeats on every read
			// until a valid index is found.
			if(string.IsNullOrEmpty(playerAvatar) && App.DataHandler != null)
			{
				playerAvatar = GetSpriteFromIndex(App.DataHandler.getPlayer().profile_avatar_id);
			}
			return playerAvatar;
		}
		set {
			if(App.DataHandler != null)
			{
				// A name that is not in the list is saved as index 0.
				App.DataHandler.getPlayer().profile_avatar_id = GetIndexFromSprite(value);
				App.DataHandler.savePlayer();
			}

			playerAvatar = value;
			SetProfileIcon(value);
		}
	}
	
	public List<string> AvatarList {
		get{return avatarList;}	
	}
	

	
	public string GetSpriteFromIndex(int index)
	{
		string sprite = string.Empty;
		if(index >= (avatarList.Count) || index < 0)
		{
			return sprite;
		}
		
		sprite = avatarList[index];
		
		return sprite;
	}
	
	public int GetIndexFromSprite(string spriteName)
	{
		// Stays 0 when no entry matches, so an unknown name maps to the first avatar; with
		// duplicate names the first match wins.
		int index = 0;
		for(int i=0; i < avatarList.Count; i++)
		{
			if(avatarList[i] == spriteName)
			{
				index = i;
				break;
			}
		}
		
		return index;
	}
	
	private void SetProfileIcon(string SpriteName)
	{
		this.playerAvatar = SpriteName;

		if(null != playerIcon) {
			playerIcon.spriteName = SpriteName;
		} else {
			Debug.LogWarning("playerIcon is null. Make sure this is correct!");
		}

		if(null != playerIcon2) {
			playerIcon2.spriteName = SpriteName;
		} else {
			Debug.LogWarning("playerIcon2 is null. Make sure this is correct!");
		}

	}
	
	public void SelectionWindowSetActive(bool isActive)
	{
		avatarSelection.SetActive(isActive);
	}
	
	private void GetAvatarList()
	{
		for(int i=0;i<avatarAtlas.spriteList.Count;i++)
		{
			avatarList.Add(avatarAtlas.spriteList[i].name);
		}
		
		// List.Remove drops only the first entry with this name.
		avatarList.Remove("bigstar"); //remove the bigstar, it's not appropriate.
		
		// With an empty atlas IsReady stays false, so avatar slots are never built.
		if(avatarList.Count > 0)
		{
			SetProfileIcon(this.PlayerAvatar);
			isReady = true;
		}
	}
}
