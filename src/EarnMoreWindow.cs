/*
 * Shows a reward-video button in an enabled or a disabled form, depending on whether the ads
 * wrapper reports video rewards available, and shows an offer-wall button when showOfferWall is
 * set. Clicking the video turns the button colliders off. The "OnVideoFinished" notification or
 * re-enabling the window turns them back on.
 */
using UnityEngine;


public class EarnMoreWindow : MonoBehaviour
{
	[SerializeField] private GameObject offerWallButton = null; // reference to the real button
	[SerializeField] private GameObject videoButton_enabled = null;
	[SerializeField] private GameObject videoButton_disabled = null;
	[SerializeField] private bool showOfferWall = false;
	[SerializeField] private bool gameHasVideos = true;
	
	
	private bool VideosAvailable
	{
		get
		{
			return AdsWrapper.videoRewardsAvailable();
		}
	}
	
	
	#region NGUI
	
	private void Start()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "OnVideoFinished");
		Redraw();
	}

	/// <summary>
	/// Only the offer-wall button and the enabled video button have their colliders toggled. The
	/// disabled video button keeps whatever collider state it has.
	/// </summary>
	private void SetCollidersEnabled( bool isEnabled )
	{
		offerWallButton.collider.enabled = isEnabled;
		videoButton_enabled.collider.enabled = isEnabled;
	}
	
	private void OnVideoFinished()
	{
		Debug.Log("~~~~~~~~~~~~~~~~~~~~> OnVideoFinished. Vungle AdColony Re-enabling buttons.");
		SetCollidersEnabled( true );
	}
	
	private void OnEnable()
	{
		SetCollidersEnabled( true );
		Redraw();
	}

	private void Redraw()
	{
		// Exactly one of the two video buttons is active. Availability is read again on Start,
		// OnEnable and on resuming from pause.
		NGUITools.SetActive(videoButton_enabled, VideosAvailable);
		NGUITools.SetActive(videoButton_disabled, !VideosAvailable);
		NGUITools.SetActive(offerWallButton, showOfferWall);
	}
	
	private void OnApplicationPause( bool pauseStatus )
	{
		if(!pauseStatus)
		{
			Redraw();
		}
	}
	
	#endregion
	
	#region callbacks
	
	private void videoClicked()
	{
		Debug.Log("%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%% VIDEO CLICKED");
		// Colliders go off before the video starts and stay off until OnVideoFinished or OnEnable
		// restores them.
		SetCollidersEnabled( false );
		AdsWrapper.showVideoRewards();
	}
	
	private void offerwallClicked()
	{
		Debug.Log("%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%% OFFER WALL CLICKED");
	}
	#endregion
}
