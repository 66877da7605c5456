/*
 * Window that holds two groups and shows one at a time: a purchase group found among its children
 * and an earn-more-videos group instantiated from a prefab. Setup happens once in Awake, which
 * also shows the videos group, and each later enable shows it again. When the purchase group
 * reports a collected item, the listed extra windows are deactivated and removed from the windows
 * manager's queue.
 */
using UnityEngine;


public class Upsell : MonoBehaviour
{
	[SerializeField] private GameObject EarnMoreVideosPrefab;
	[SerializeField] private GameObject[] optionalNonSmartWindowsToDisable = null;

    
	private GameObject OmniPurchaseGroup;
	private GameObject EarnMoreVideosGroup;

	/// <summary>
	/// Guards the one-time setup. Awake sets it before the first OnEnable runs.
	/// </summary>
	private bool hasInitialized = false;
	private bool isSubscribed = false;
	private int timesOpened = 0;
	
	private void Awake()
	{
		if (!hasInitialized)
		{
			// A ScalePurchaseOnShow must exist among the children. Otherwise
			// GetComponentInChildren returns null and taking its gameObject throws.
			OmniPurchaseGroup = GetComponentInChildren<ScalePurchaseOnShow>().gameObject;
			OmniPurchaseGroup.GetComponent<ScalePurchaseOnShow>().ItemCollected += HandleItemCollected;
			
			EarnMoreVideosGroup = NGUITools.AddChild(gameObject, EarnMoreVideosPrefab);
			// Copies the prefab's local position and scale onto the new child so it keeps the
			// placement authored in the prefab.
			EarnMoreVideosGroup.transform.localPosition = EarnMoreVideosPrefab.transform.localPosition;
			EarnMoreVideosGroup.transform.localScale = EarnMoreVideosPrefab.transform.localScale;
			hasInitialized = true;
			ShowUpsell();
		}
	}
	
	private void HandleItemCollected(object sender, System.EventArgs e)
	{
		CloseNonSmartWindows();
	}
	
	private void CloseNonSmartWindows()
	{
		// An empty array returns early. The field must be assigned in the inspector, because
		// reading Length on a null array throws.
		if (optionalNonSmartWindowsToDisable.Length < 1)
		{
			return;
		}
		
		foreach (GameObject obj in optionalNonSmartWindowsToDisable)
		{
			NGUITools.SetActive(obj, false);
			// Each window is both deactivated and removed from the windows manager's queue.
			AbstractWindowsManager.Instance.RemoveFromQueue(obj);
		}
	}
	
	private void OnEnable()
	{
		Debug.Log(hasInitialized);
		if (hasInitialized)
		{
			ShowUpsell();
		}
	}
	
	private void ShowUpsell()
	{		
		ShowEarnMoreVideos();
	}

	private void HandleSocialReceiptInviteSucceeded(object sender, System.EventArgs e)
	{
		ShowUpsell();
	}
		
	public void ShowOmniPurchase()
	{
		OmniPurchaseGroup.SetActive(true);
		EarnMoreVideosGroup.SetActive(false);
	}
	
	public void showInvite()
	{
		OmniPurchaseGroup.SetActive(false);
		EarnMoreVideosGroup.SetActive(false);
	}
	
	public void ShowEarnMoreVideos()
	{
		OmniPurchaseGroup.SetActive(false);
		EarnMoreVideosGroup.SetActive(true);
		// Writes 2 to the "player_open_bonus" preference each time the videos group is shown, then
		// saves the player state.
		PlayerPrefs.SetInt("player_open_bonus", 2);
		App.DataHandler.getPlayer().saveState();
	}
}
