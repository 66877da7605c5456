/*
 * Feature-unlock pop-up. SetUp fills the title, icon, info text and "Go to" button label, and
 * starts on the main message with options hidden. ShowOptions reveals the option group only for
 * launch-capable features, and launching hands the name to FeatureLocker.LaunchingFeature and
 * destroys the pop-up.
 */
using UnityEngine;

public class FeaturePopUp : MonoBehaviour {

	private bool showGroup;
	private bool showWarning;
	private string m_featureName = string.Empty;
	private string fiveStarWarnring = "[ffc800]Warning:[-] This action will interrupt any hand you've been dealt. You may lose your bet!";

	public UILabel titleLabel;
	public UILabel buttonLabel;
	public UILabel infoLabel;
	public UISprite featureIcon;
	public GameObject optionGroup;
	public TweenAlpha alphaTween;
	public GameObject mainMessage;
	public GameObject warningMessage;

	public void SetUp(string featureName, string spriteName, UIAtlas atlas, bool launchOptions, string infoText, bool showWarning){


		NGUITools.SetActive(optionGroup, false);
		NGUITools.SetActive (warningMessage, false);
		NGUITools.SetActive (mainMessage, true);
		showGroup = launchOptions;
		m_featureName = featureName;
		titleLabel.text = featureName;
		if(atlas != null){
			featureIcon.atlas = atlas;
		}
		featureIcon.spriteName = spriteName;
		featureIcon.MakePixelPerfect ();
		// The alpha tween runs only for pop-ups without launch options.
		alphaTween.enabled = !launchOptions;
		buttonLabel.text = "Go to " + featureName;
		infoLabel.text = infoText;
		this.showWarning = showWarning;

	}

	public void DestroyPopUp(){

		NGUITools.SetActive(gameObject, false);
		NGUITools.Destroy (gameObject);
	}

	public void ShowOptions(){
		NGUITools.SetActive (optionGroup, showGroup);
	}

	public void ContinueLaunchFeature(){

		Debug.Log ("[LAUNCHING FEATURE, " + m_featureName + "]");
		FeatureLocker.Instance.LaunchingFeature(m_featureName);
		DestroyPopUp ();
	}

	public void LaunchFeature(){

		// With showWarning set, the first press swaps the main message for the warning;
		// ContinueLaunchFeature then performs the launch.
		if(!showWarning){
			FeatureLocker.Instance.LaunchingFeature(m_featureName);
			DestroyPopUp ();

		}else{
			NGUITools.SetActive (mainMessage, false);
			NGUITools.SetActive (warningMessage, true);
		}
	}
}	
