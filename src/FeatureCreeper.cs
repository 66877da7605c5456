/*
 * Shows or hides its GameObject by whether the player has reached the unlock level that the
 * scene's FeatureLocker lists for featureName, and can open that feature on request. It subscribes
 * to the locker's check event in Awake. The first check with init true copies the level and launch
 * flag from the table, and launch-capable creepers also join the launch event and the locker's
 * registered list. Once unlocked it stops listening for checks.
 */
using UnityEngine;
public class FeatureCreeper : MonoBehaviour {

	[HideInInspector]
	public string featureName = string.Empty;
	public bool hidesInstead;

	private int unlockLevel;
	private bool launchOptions;
	private bool alreadyUnlocked;
	private bool isReady;
	private LoadSceneButton loadSceneButton;

	private void Awake(){

		RegisterCheck ();
	}

	private void Start(){

		LoadSceneButton[] load = transform.GetComponentsInChildren<LoadSceneButton>(true);
		if(load.Length > 0){
			loadSceneButton = load[0];
		}

		// unlockLevel is still 0 if no init check has reached this creeper yet, for example when
		// it was created after OnDataReady; a feature whose table level is 0 also takes this path.
		if(unlockLevel == 0){
			FeatureCheck(true);
		}

		if(FeatureLocker.featureToLaunch != string.Empty){
			LaunchFeature (FeatureLocker.featureToLaunch);
		}
	}

	private void OnDestroy(){

		UnregisterCheck ();
		UnregisterLaunch ();
	}

	private void RegisterCheck(){

		FeatureLocker.CheckFeatureCreepers += FeatureCheck;
	}

	private void RegisterLaunch(){

		FeatureLocker.LaunchFeatureCreepers += LaunchFeature;
		FeatureLocker.Instance.RegisteredLaunchCreeps.Add (this);
	}

	private void UnregisterCheck(){

		FeatureLocker.CheckFeatureCreepers -= FeatureCheck;
	}

	private void UnregisterLaunch(){

		FeatureLocker.LaunchFeatureCreepers -= LaunchFeature;
		if(FeatureLocker.Instance != null){
			FeatureLocker.Instance.RegisteredLaunchCreeps.Remove (this);
		}
	}

	/// <summary>
	/// A featureName missing from the table removes only this component; Unity then runs OnDestroy,
	/// which also drops the check subscription.
	/// </summary>
	private void SetUp(FeatureLocker.LockedFeature feature){

		if(feature == null){
			UnregisterLaunch ();
			Destroy (this);
			return;
		}

		unlockLevel = feature.unlockLevel;
		launchOptions = feature.launchOptions;

		if(launchOptions){
			RegisterLaunch ();
		}
	}

	private void FeatureCheck(bool init = false){

		// Without a FeatureLocker in the scene there is no unlock table, so the object stays as it is.
		if(FeatureLocker.Instance == null){
			return;
		}
		if(init){
			FeatureLocker.LockedFeature feature = FeatureLocker.Instance.GetFeatureFromName(featureName);
			SetUp(feature);
			// SetUp has removed this creeper; its object stays as it is.
			if(feature == null){
				return;
			}
		}
		CheckLock ();
	}

	public void LaunchFeature(string launchName){

		if(launchOptions){
			if(launchName == featureName){

				if(loadSceneButton != null){
					loadSceneButton.OnClick();
				}else{
					RecurisivelySendMessage (transform);
				}
				FeatureLocker.featureToLaunch = string.Empty;
				UnregisterLaunch ();
			}
		}
	}

	private void RecurisivelySendMessage(Transform t){

		// Sends OnClick to this transform and then depth-first to every descendant; objects with
		// no OnClick handler are skipped without error.
		t.SendMessage ("OnClick", SendMessageOptions.DontRequireReceiver);
		if(t.childCount > 0){
			foreach(Transform child in t){
				RecurisivelySendMessage(child);
			}
		}
	}

	private void CheckLock(){

		if(alreadyUnlocked){
			return;
		}

		if(FeatureLocker.Instance.PlayerLevel >= unlockLevel){

			alreadyUnlocked = true;
			UnregisterCheck ();
			// hidesInstead flips the result: normally the object is active once unlocked, but with
			// hidesInstead it is active only while still locked.
			NGUITools.SetActive(gameObject, hidesInstead ? false : true);
		}else{
			NGUITools.SetActive(gameObject, hidesInstead ? true : false);
		}
	}
}
