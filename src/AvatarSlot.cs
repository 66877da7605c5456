/*
 * One clickable avatar cell. Clicking makes its sprite the player's avatar, which saves it,
 * updates the profile icons and closes the selection window.
 */
using UnityEngine;

public class AvatarSlot : MonoBehaviour
{
	#region Variables
	
	public UISprite icon;
	public int selectionIndex;
	#endregion
	
	#region Methods
	
	void OnClick()
	{
		SendSelection();
	}
	
	public void SendSelection()
	{
		AvatarManager.Instance.PlayerAvatar = icon.spriteName;
		AvatarManager.Instance.SelectionWindowSetActive(false);
	}
	
	public void SetAvatarSprite(string mName, bool makePixelPerfect)
	{
		SetSprite(icon, mName, makePixelPerfect);
	}
	
	private void SetSprite(UISprite mSprite, string mName, bool makePixelPerfect)
	{
		// A name missing from the atlas leaves the sprite unchanged and skips the pixel-perfect
		// step.
		if(mSprite.atlas.GetSprite(mName) != null)
		{
			// Also renames the sprite's GameObject to the avatar name.
			mSprite.name = mName;
			mSprite.spriteName = mName;
		}
		else 
		{
			Debug.LogWarning("Sprite " + mName + " does not exist in atlas " + mSprite.atlas.name + " Check to see if the correct atlas is being used");
			return;
		} 
		
		if(makePixelPerfect)mSprite.MakePixelPerfect();
	}
	
	private void SetAtlas(UISprite mSprite, UIAtlas mAtlas)
	{

		mSprite.atlas = mAtlas;
	}
	#endregion
}
