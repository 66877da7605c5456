/*
 * Runs a popup that rewards the player for each listed companion app found installed on the
 * device. On enable, and when the app returns from the background, it asks a plugin which packages
 * are installed and sizes a grid of UIGameTitle rows to match. It then animates a reward total
 * that grows by rewardPerInstall for each installed app. Collect pays the total once, turns off
 * future showing and counts the label down, and a second press closes the popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIBonusBonus : MonoBehaviour
{
    public UIGrid grid;
    public GameObject collectGroup;
    public Vector3[] collectPositions;
    public GameObject prefab;
    public GameObject collectButton;
    public UILabel collectButtonLabel;
    public UILabel RewardLabel;
    public UILabel DetailLabel;
    /// <summary>
    /// This is only the inspector default; CheckDisplayAmount overwrites it with the number of
    /// entries the plugin returns.
    /// </summary>
    public int displayAmount = 12;
    public float progressMaxDelta = 2.0f;
    public int rewardPerInstall = 50;

    private static UIBonusBonus _Instance = null;
    public static UIBonusBonus Instance
    {
        get
        {
            if(null == _Instance)
            {
                _Instance = ConnectionlessPopupManager.GetWindow<UIBonusBonus>();
            }
            return _Instance;
        }
    }

    bool canShow = false;
    /// <summary>
    /// The getter re-reads the stored PlayerPrefs flag on every call, so the backing field only
    /// echoes it, and the feature lock check must also pass. The setter persists the value as 1 or
    /// 0.
    /// </summary>
    public bool CanShow
    {
        get
        {
            canShow = (PlayerPrefs.GetInt("CanShowBonusBonus", 0) > 0 ? true : false);
            return canShow && FeatureLocker.IsFeatureUnlocked("BONUS BONUS", 3);
        }
        set
        {
            canShow = value;
            PlayerPrefs.SetInt("CanShowBonusBonus", (value ? 1 : 0)); 
        }
    }

    List<UIGameTitle> GameList = new List<UIGameTitle>();
    bool hasCollected = false;

    /// <summary>
    /// The package, store URL and display-name lookups are matched by index, so row i of the grid
    /// uses entry i of each Android array.
    /// </summary>
    string[] packagesToCheckAndroid = {"com.pririto.heaven.bingo", "com.pririto.heaven.slots", "com.ralrevio.android.blackjack.view", "com.fenvitia.solitaire"};
    string[] packagesToCheckKindle = {"com.pririto.heaven.bingo.kindle", "com.pririto.heaven.slots.kindle", "com.ralrevio.android.blackjack.view", "com.fenvitia.solitaire"};

    string[] marketURLAndroid = {"https://play.google.com/store/apps/details?id=com.pririto.heaven.bingo", "https://play.google.com/store/apps/details?id=com.pririto.heaven.slots", "https://play.google.com/store/apps/details?id=com.ralrevio.android.blackjack.view", "https://play.google.com/store/apps/details?id=com.fenvitia.solitaire"};
    string[] marketURLKindle = {"amzn://apps/android?p=com.pririto.heaven.bingo.kindle", "amzn://apps/android?p=com.pririto.heaven.slots.kindle", "amzn://apps/android?p=com.ralrevio.android.blackjack.view", "amzn://apps/android?p=com.fenvitia.solitaire"};

    Dictionary<string, bool> installedPackages = new Dictionary<string, bool>();

    /// <summary>
    /// Maps a package ID to its display name, and an ID with no matching case gives an empty
    /// string.
    /// </summary>
    private string GetUniqueNameFromPackage(string package)
    {
        string name = string.Empty;
        switch(package)
        {
            case "com.pririto.heaven.bingo":
            case "com.pririto.heaven.bingo.kindle":
                name = "Bingo";
                break;
            case "com.pririto.heaven.bingo.hd":
            case "com.pririto.heaven.bingo.kindle.hd":
                name = "Bingo HD";
                break;
            case "com.pririto.heaven.slots":
            case "com.pririto.heaven.slots.kindle":
                name = "Slots Heaven";
                break;
            case "com.pririto.heaven.slots.hd":
            case "com.pririto.heaven.slots.kindle.hd":
                name = "Slots Heaven HD";
                break;
            case "com.pririto.heaven.vpoker":
            case "com.pririto.heaven.vpoker.kindle":
                name = "Video Poker";
                break;
            case "com.pririto.heaven.vpoker.hd":
            case "com.pririto.heaven.vpoker.kindle.hd":
                name = "Video Poker HD";
                break;
            case "com.fenvitia.topbibleslots":
                name = "Bible Slots";
                break;
            case "com.fenvitia.topbibleslots.hd":
                name = "Bible Slots HD";
                break;
            case "com.pririto.heaven.baccarat":
                name = "Baccarat";
                break;
            case "com.pririto.heaven.baccarat.hd":
                name = "Baccarat HD";
                break;
            case "com.ralrevio.android.blackjack.view":
                name = "Black Jack 21";
                break;
            case "com.ralrevio.android.blackjack.view.premium":
                name = "Black Jack 21 HD";
                break;
            case "com.pririto.heaven.lotto":
            case "com.pririto.heaven.lotto.kindle":
                name = "Lotto Scratchers";
                break;
            case "com.pririto.heaven.lotto.hd":
                name = "Lotto Scratchers HD";
                break;
            case "com.fenvitia.solitaire":
                name = "Solitaire";
                break;
            case "com.fenvitia.solitaire.hd":
                name = "Solitaire HD";
                break;
            case "com.welteren.videopoker":
                name = "Video Poker Blue";
                break;
        }
        return name;
    }

    void Start()
    {
        DetailLabel.text = "Get " + rewardPerInstall;
    }

    /// <summary>
    /// Resetting hasCollected lets a reopened popup count up and pay again.
    /// </summary>
    void OnEnable()
    {
        hasCollected = false;
        CheckDisplayAmount();
        Refresh();
    }

    //When app enters or returns from background
    void OnApplicationPause(bool pauseState)
    {
        if(pauseState)
        {
            Debug.Log("Application in background");
        }
        else
        {
            Debug.Log("Application resumes refreshing BonusBonus");
            CheckDisplayAmount();
            Refresh();
        }
    }

    public void ShowBonusBonus()
    { 
        NGUITools.SetActive(this.gameObject, CanShow); 
    }

    void CheckDisplayAmount()
    {
        installedPackages = pririto.plugins.InstalledAppsPlugin.GetInstalledApps(packagesToCheckAndroid);
        displayAmount = installedPackages.Count;
    }

    void CreateGameTitles(int num)
    {
        for(int i = 0; i < num; i ++)
        {
            GameObject item = NGUITools.AddChild(grid.gameObject, prefab);
            item.transform.localScale = prefab.transform.localScale;

            UIGameTitle uititle = item.GetComponent<UIGameTitle>();
            GameList.Add(uititle);
            NGUITools.SetActive(uititle.gameObject, false);
        }
        Refresh();
    }

    /// <summary>
    /// Refresh converges in steps. With too few rows it creates the missing ones, with too many it
    /// removes rows from the front, and each of those calls Refresh again until the counts match.
    /// For example, 2 rows with displayAmount 4 adds 2 rows, and the nested call then fills all 4.
    /// </summary>
    public void Refresh()
    {
        if(GameList.Count > 0)
        {
            if(GameList.Count < displayAmount)
            {
                int extra = displayAmount - GameList.Count;
                CreateGameTitles(extra);
                return;
            }
            else if(GameList.Count > displayAmount)
            {
                int less = GameList.Count - displayAmount;
                CleanItems(less);
                return;
            }
            else 
            {
                // The reward is recomputed from scratch on every matched refresh; for example, 3
                // installed apps at 50 each give 150.
                rewardAmount = 0;

                for(int i = 0; i < GameList.Count; i ++)
                {
                    UIGameTitle item = GameList[i];
                    bool isInstalled = installedPackages[packagesToCheckAndroid[i]];
                    item.SetParams(i,
                        GetUniqueNameFromPackage(packagesToCheckAndroid[i]),
                        rewardPerInstall,
                        isInstalled,
                        marketURLAndroid[i]);
                    NGUITools.SetActive(item.gameObject, true);

                    if(isInstalled)
                        rewardAmount += rewardPerInstall;
                }

                // After collecting, the label keeps its countdown instead of counting back up.
                if(!hasCollected)
                {
                    CountUp(rewardAmount);
                }
            }
        }
        else
        {
            // With no rows yet, all rows are created. This path does not return, so the button
            // update below runs again after the nested Refresh has already done it.
            if(GameList.Count != displayAmount)
            {
                CreateGameTitles(displayAmount);
            }
        }

        grid.Reposition();

        // A zero total hides the collect button, and a positive total shows it labelled COLLECT.
        if(rewardAmount == 0)
            NGUITools.SetActive(collectButton, false);
        else
            NGUITools.SetActive(collectButton, true);

        collectButtonLabel.text = (rewardAmount <= 0 ? "CONTINUE" : "COLLECT");
    }

    public void CleanItems(int num)
    {
        for(int i = 0; i < num; i ++)
        {
            UIGameTitle item = GameList[0];
            GameList.Remove(item);
            NGUITools.Destroy(item.gameObject);
        }
        Refresh();
    }

    int rewardAmount;
    int previousAmount;

    /// <summary>
    /// iTween calls this on each update with the tweened value. Storing that value in
    /// previousAmount makes the next CountUp start from what is on screen.
    /// </summary>
    public void SetRewardLabel(int amount)
    {
        previousAmount = amount;
        RewardLabel.text = "+" + amount.ToString();
        collectButtonLabel.text = (amount <= 0 ? "CONTINUE" : "COLLECT");
    }

    /// <summary>
    /// Runs when the tween ends: before collecting it shows the final amount, and after collecting
    /// it blanks the label.
    /// </summary>
    public void FixRewardLabel(int amount)
    {
        if(!hasCollected)
        {
            RewardLabel.text = "+" + amount.ToString();
        }
        else
        {
            RewardLabel.text = string.Empty;
        }
    }

    /// <summary>
    /// Tweens the label from the last shown value to currentAmount over progressMaxDelta seconds.
    /// It ignores the time scale, so the tween still runs while game time is paused.
    /// </summary>
    public void CountUp(int currentAmount)
    {
        int tmp = 0;
        Hashtable data = new Hashtable();
        data.Add("name", "BonusBonusCountUp");
        data.Add("from", previousAmount);
        data.Add("to", currentAmount);
        data.Add("time", progressMaxDelta);
        data.Add("easetype", iTween.EaseType.linear);
        data.Add("ignoretimescale", true);
        data.Add("onupdate", "SetRewardLabel");
        data.Add("onupdateparams", tmp);
        data.Add("oncomplete", "FixRewardLabel");
        data.Add("oncompleteparams", currentAmount);

        iTween.ValueTo(this.gameObject, data);
    }

    /// <summary>
    /// The first press credits rewardAmount, clears CanShow and counts the label down to zero. Any
    /// later press while the popup is enabled closes it.
    /// </summary>
    public void Collect()
    {
        if(!hasCollected)
        {
            CanShow = false;
            hasCollected = true;

            CountUp(0);

            App.DataHandler.getPlayer().AddCredits(rewardAmount);
            NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
        }
        else
        {
            NGUITools.SetActive(this.gameObject, false);
        }
    }
}
