/*
 * Gates UI features by player level. One scene instance holds the LockedFeature table. When the
 * notification center posts OnDataReady or OnLevelUp, it reads the player's level and raises
 * static events that FeatureCreepers subscribe to, so each creeper shows or hides its object. On
 * level-up it also queues unlock pop-ups and milestone chests with the windows manager and
 * refreshes the timeline. A pop-up's launch request is kept in the static featureToLaunch, so a
 * creeper that appears later can still act on it.
 */
using UnityEngine;
using System.Collections.Generic;
public class FeatureLocker : MonoBehaviour {

	private static FeatureLocker mInstance;
	/// <summary>
	/// Static, so a launch request outlives scene loads until a matching creeper consumes it and
	/// resets it to empty.
	/// </summary>
	public static string featureToLaunch = string.Empty;
	/// <summary>
	/// Static events let creepers subscribe before any instance exists; they are raised only by
	/// OnDataReady and OnLevelUp.
	/// </summary>
	public static event CheckFeatures CheckFeatureCreepers;
	public static event LaunchFeatures LaunchFeatureCreepers;
	public bool continuousTimeLine;
	public GameObject milestonePrefab;
	public FeatureTimeLine featureTimeLine;
	public GameObject featurePopUpPrefab;
	public string milestoneSpriteName = "gift2";
	/// <summary>
	/// Used as a modulus in LevelThresholdFromLevel, so it must not be zero.
	/// </summary>
	public int milestoneLevelGap = 10;
	public List<LockedFeature> featureList = new List<LockedFeature>();

	private int milestoneReward = 2000;
	private Transform rootNode;
	/// <summary>
	/// Stays 0 until the first OnDataReady or OnLevelUp arrives.
	/// </summary>
	private int playerLevel;
	private List<FeatureCreeper> registeredLaunchCreeps = new List<FeatureCreeper>();
	private bool justLaunchedFeature;

	public static FeatureLocker Instance{
		get{
			// Looked up lazily and cached; returns null when no FeatureLocker is in the scene,
			// logging a warning only in the editor.
			if(mInstance == null){
				mInstance = (FeatureLocker)FindObjectOfType(typeof(FeatureLocker));
				if(mInstance == null){
					if(Application.isEditor){
						Debug.LogWarning("[FEATURE LOCKER] FeatureLocker object is not in the scene and something is trying to access it. " +
							"If this message shows up before playing the game then it is most likely caused by a FeatureCreeper in the scene looking for the FeatureLocker");
					}
				}
			}
			return mInstance;
		}
	}

	public static bool IsFeatureUnlocked(string featureName, int defaultUnlockLevel){

		// The table's level overrides defaultUnlockLevel when the locker lists the feature. The
		// comparison uses the locker's PlayerLevel, which is still 0 before data is ready, and
		// falls back to the player's own level only when there is no locker.
		int unlockLevel = defaultUnlockLevel;
		if (null != Instance) {

			LockedFeature feature = Instance.GetFeatureFromName(featureName);
			if(feature != null){
				unlockLevel = feature.unlockLevel;
			}
		}

		if(null != Instance){
			return Instance.PlayerLevel >= unlockLevel;
		}

		return App.DataHandler.getPlayer().level >= unlockLevel;
	}

	public bool JustLaunchedFeature{
		get{return justLaunchedFeature;}
	}
	public int PlayerLevel{
		get{return playerLevel;}
	}

	public List<FeatureCreeper> RegisteredLaunchCreeps{
		get{return registeredLaunchCreeps;}set{registeredLaunchCreeps = value;}
	}
	private void Awake(){

		NotificationCenter.DefaultCenter.AddObserver (this, "OnDataReady");
		NotificationCenter.DefaultCenter.AddObserver (this, "OnLevelUp");
	}

	private void Start(){

		rootNode = AbstractWindowsManager.Instance.gameObject.transform;
	}

	private void OnDataReady(){
		
		playerLevel = App.DataHandler.getPlayer ().level;
		// The check runs before the launch: the init pass copies each creeper's launchOptions and
		// registers launch-capable ones, so their LaunchFeature sees the flag already set.
		if(CheckFeatureCreepers != null){
			CheckFeatureCreepers(true);
		}

		if(LaunchFeatureCreepers != null){
			LaunchFeatureCreepers(featureToLaunch);
		}
	}

	private void OnLevelUp(){

		playerLevel = App.DataHandler.getPlayer ().level;
		// init false makes creepers re-test their level only, without reloading their table entry.
		if(CheckFeatureCreepers != null){
			CheckFeatureCreepers(false);
		}
		CheckForPopUps ();

        if (featureTimeLine != null)
        {
            featureTimeLine.SetUpTimeLine();
        }
	}

	/**
	 * Looks for feature in feature list by name and 
	 * returns the feature if found, returns null otherwise
	 **/
	public LockedFeature GetFeatureFromName(string featureName){

		// With duplicate names, the first entry in featureList wins.
		LockedFeature newFeature = null;
		for(int i = 0; i < featureList.Count; i++){
			if(featureList[i].featureName == featureName){
                newFeature = featureList[i];
				break;
			}
		}

		return newFeature;
	}

	/**
	 * Called to check if there is any PopUp notifying the player, at the current player level, 
	 * about new features that have been unlocked
	 * */
	private void CheckForPopUps(){

		int highestLevel = 0; //used to see if there is a timeline requirement
		for(int i = 0; i < featureList.Count; i++){
			LockedFeature feature = featureList[i];
			if(feature.unlockLevel == playerLevel && feature.displaysPopUp){

				GameObject popUp = NGUITools.AddChild (rootNode.gameObject, featurePopUpPrefab);
				NGUITools.SetActive(popUp, false);
				popUp.transform.localPosition = new Vector3(0, 0, -600);
				FeaturePopUp popUpComp = popUp.GetComponent<FeaturePopUp>();
				popUpComp.SetUp(feature.featureName, feature.spriteName, feature.spriteAtlas, feature.launchOptions, feature.GetLocalizedInfoFromKey, feature.showWarning);
				if(feature.launchOptions){
					// Launch-capable pop-ups are queued at a higher priority index (+4) than
					// info-only pop-ups and milestone chests (+2).
					AbstractWindowsManager.Instance.AddToQueue (popUp, WindowsManager.WindowAttributes.DefaultPriorityIndex + 4);
				}else{
					AbstractWindowsManager.Instance.AddToQueue (popUp, WindowsManager.WindowAttributes.DefaultPriorityIndex + 2);
				}

			}

			// highestLevel ends as the highest unlockLevel among pop-up features, whatever the
			// current level.
			if(feature.displaysPopUp && feature.unlockLevel > highestLevel){
				highestLevel = feature.unlockLevel;
			}
		}

		if(featureTimeLine != null && continuousTimeLine && playerLevel > highestLevel){

			// LevelThresholdFromLevel gives the next multiple of the gap above the level, so this
			// holds only when playerLevel is itself a multiple. At gap 10, level 20 gives 30 - 10
			// = 20 and queues the chest; level 23 also gives 20 and does not.
			if(playerLevel == LevelThresholdFromLevel(playerLevel) - milestoneLevelGap){
				
				GameObject milestone = NGUITools.AddChild (rootNode.gameObject, milestonePrefab);
				NGUITools.SetActive(milestone, false);
				milestone.transform.localPosition = new Vector3(0, 0, -600);
				ChestMilestone milestoneObj = milestone.GetComponent<ChestMilestone>();
				milestoneObj.SetUp(milestoneReward);
				AbstractWindowsManager.Instance.AddToQueue (milestone, WindowsManager.WindowAttributes.DefaultPriorityIndex + 2);
			}
		}
	}

	public void LaunchingFeature(string launchName){

		// The name stays in featureToLaunch until a matching creeper consumes it, so a creeper
		// that appears later, in its Start or on OnDataReady, can still launch.
		featureToLaunch = launchName;
		justLaunchedFeature = true;
		if(registeredLaunchCreeps.Count > 0){

			FeatureCreeper featureCreep = FindLaunchFeature(launchName);
			if(featureCreep != null)
			{
				featureCreep.LaunchFeature(launchName);
			}
		}
	}

	private FeatureCreeper FindLaunchFeature(string launchName){

		FeatureCreeper featureCreep = null;
		if(registeredLaunchCreeps.Count > 0){

			for(int i = 0; i < registeredLaunchCreeps.Count; i++){

				if(registeredLaunchCreeps[i].featureName == launchName){

					featureCreep = registeredLaunchCreeps[i];
					break;
				}
			}
		}

		return featureCreep;
	}

	public List<LockedFeature> TimelineFeatures{
		get{
			List<LockedFeature> timelineFeats = new List<LockedFeature>();
			for(int i = 0; i < featureList.Count; i++){
				if(featureList[i].unlockLevel > playerLevel && featureList[i].onTimeLine){
					timelineFeats.Add(featureList[i]);
				}
			}

			// In continuous mode the list is padded to four entries with milestones spaced
			// milestoneLevelGap apart. They start at the threshold after the last collected
			// feature's level (in featureList order), or after the player's level. Example: gap
			// 10, level 13 and no pending features give milestones at 20, 30, 40 and 50.
			if(timelineFeats.Count < 4 && continuousTimeLine){

				int missingAmt = 4 - timelineFeats.Count;
				int startingLevel = timelineFeats.Count > 0 ? LevelThresholdFromLevel(timelineFeats[timelineFeats.Count - 1].unlockLevel) : LevelThresholdFromLevel(playerLevel);
				for(int i = 0; i < missingAmt; i++){
					timelineFeats.Add(CreateMileStone(startingLevel));
					startingLevel += milestoneLevelGap;
				}
			}

			if(timelineFeats != null){
				// Sorted by unlock level so the nearest unlocks come first.
				timelineFeats.Sort((LockedFeature x, LockedFeature y) =>{
					return x.unlockLevel.CompareTo(y.unlockLevel);
				});
			}
			return timelineFeats;
		}
	}

	/// <summary>
	/// Milestone entries carry only a level and the milestone sprite, with an empty featureName and
	/// no atlas.
	/// </summary>
	private LockedFeature CreateMileStone(int hitLevel){

		return new LockedFeature(){

			unlockLevel = hitLevel,
			spriteName = milestoneSpriteName,
			featureName = string.Empty,
		};
	}

	private int LevelThresholdFromLevel(int lvl){

		// Next multiple of the gap strictly above lvl: with gap 10, 13 gives 13 + 7 = 20 and 20
		// gives 20 + 10 = 30.
		return lvl + (milestoneLevelGap - lvl % milestoneLevelGap);
	}

	[System.Serializable]
	public class LockedFeature{

		public string featureName = string.Empty;
		public string spriteName = string.Empty;
		public UIAtlas spriteAtlas;
		public int unlockLevel;
		public bool displaysPopUp;
		public bool launchOptions;
		public bool showWarning;
		public InfoKey localizeInfoKey;
		public bool onTimeLine;

		private string couponsInfo = "[00f6ff]Coupons:[-] Save money on Credits by using Coupons.";
		private string dailyGoalsInfo = "[00f6ff]Daily Goals:[-] Complete the Daily Goals for a big Credit prize. New Daily Goals every day!";
		private string happyHourInfo = "[00f6ff]Happy Hour:[-] Play during Happy Hour to get special benefits.";
		private string leaderboardInfo = "[00f6ff]Leaderboards:[-] Earn the most winnings and compete against players all over the world.";
		private string scapbookInfo = "[00f6ff]Scrapbooks:[-] Complete Scrapbooks to earn Credit rewards. Use Keys to unlock scapbooks pieces.";
		private string tournamentInfo = "[00f6ff]Tournaments:[-] Compete for huge prize pools by playing in Tournaments.";
		private string clubInfo = "[00f6ff]Clubs:[-] Work together with your Club to earn free credits.";

		public string GetLocalizedInfoFromKey{
			get{
				string strDisplay = string.Empty;
				// NONE, or any value without a case, returns an empty string.
				switch(localizeInfoKey)
				{
					case InfoKey.COUPONS:
						strDisplay = couponsInfo;
						break;
					case InfoKey.DAILYGOALS:
						strDisplay = dailyGoalsInfo;
						break;
					case InfoKey.HAPPYHOUR:
						strDisplay = happyHourInfo;
						break;
					case InfoKey.LEADERBOARDS:
						strDisplay = leaderboardInfo;
						break;
					case InfoKey.SCRAPBOOKS:
						strDisplay = scapbookInfo;
						break;
					case InfoKey.TOURNAMENTS:
						strDisplay = tournamentInfo;
						break;
					case InfoKey.CLUBS:
						strDisplay = clubInfo;
						break;
				}
                return strDisplay;
			}
		}

		public enum InfoKey{
			NONE,
			COUPONS,
			DAILYGOALS,
			HAPPYHOUR,
			LEADERBOARDS,
			SCRAPBOOKS,
			TOURNAMENTS,
			CLUBS
		}
	}

	/// <summary>
	/// Signature of CheckFeatureCreepers; init true asks creepers to reload their table entry
	/// before testing the lock.
	/// </summary>
	public delegate void CheckFeatures(bool init);
	public delegate void LaunchFeatures(string name);
}
