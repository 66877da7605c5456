/*
 * Waits until the avatar manager is ready, then creates one slot per avatar name under this object
 * and lets the grid lay them out.
 */
using UnityEngine;
using System.Collections.Generic;

public class AvatarPopulator : MonoBehaviour
{
	public UIGrid grid;
	public int displayAmount = 10;
	public GameObject prefab;
	public List<AvatarSlot> avatarSlots;
	private bool isInit = false;
	
	void Update () {

		// isInit makes this run once, and the inspector value of displayAmount is replaced by the
		// avatar count.
		if(AvatarManager.Instance != null && AvatarManager.Instance.IsReady && !isInit)
		{
			isInit = true;
			displayAmount = AvatarManager.Instance.AvatarList.Count;
			LoadAvatars();
		}
	}
	
	public void LoadAvatars()
	{
        Debug.Log("LOADING AVATARS");
        for (int i = 0; i < displayAmount; i++) {
            GameObject newAvatarSlot = NGUITools.AddChild(this.gameObject, prefab);
            NGUITools.SetActive(newAvatarSlot, true);
            // Copies the prefab's scale; slot i shows the name at index i of the avatar list.
            newAvatarSlot.transform.localScale = prefab.transform.localScale;
            AvatarSlot slot = newAvatarSlot.GetComponent<AvatarSlot>();
            slot.SetAvatarSprite(AvatarManager.Instance.GetSpriteFromIndex(i), false);
            avatarSlots.Add(slot);
        }
        grid.Reposition();
    }
}
