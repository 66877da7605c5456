/*
 * Drives a periodic credit bonus button that switches between a timer state, which shows the time
 * left, and a collect state. updateDisplay compares the time since the last collection with
 * Economy's interval and sets the state, labels and pips; Update calls it every frameSkipper
 * frames. collectBonus pays out through collectCredits, then iTween counts the reward label down
 * to zero through UpdateAmountLabel. Every fifth collection pays triple as the mega bonus.
 */
using UnityEngine;
using System;
using System.Collections;
using pririto.storage;

public class MegaBonusCollect : MonoBehaviour {    
	private static MegaBonusCollect _Instance = null;	
    public delegate void BonusCollectEffectDelegate();
    public static event BonusCollectEffectDelegate bonusCollectEffectComplete;

    public Collider buttonCollider;
    public ParticleSystem particleSystem;
    public UILabel amountLabel;
    public int rewardAmount = 0;
    public bool ignoreTimeScale = false;
    public GameObject[] pips;
    public UILabel megaBonusUntil;
    
    /// <summary>
    /// Found with FindObjectOfType on first access and then cached; stays null if the scene has no
    /// such object.
    /// </summary>
    public static MegaBonusCollect Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = FindObjectOfType(typeof(MegaBonusCollect)) as MegaBonusCollect;
            }
            return _Instance;
        }
    }

    /// <summary>
    /// The last value shown during the countdown; a particle is emitted each time the tweened value
    /// differs from it.
    /// </summary>
    private int previousAmount = 0; 
	private bool initialized = false;
	private bool clicked = false;
	
	private DateTime lastCollected;
	
	// how fast to count down the amount, < 1 = faster, > 1 = slower
	public float duration = 2;
	public iTween.EaseType easeType = iTween.EaseType.easeOutExpo;
	private int frameSkipper = 30;
	private int currentFrame = 1;
	private string currentState = string.Empty;
	private bool stopUpdate = false;
	
	private const string TIMER_STATE = "timer";
	private const string COLLECT_STATE = "collect";
	
	public UILabel topCollectButtonLabel, collectButtonLabel;
	public string bonusText = "NEXT BONUS IN\n";	
	
	public void initialize()
	{
		if(initialized) return;
		initialized = true;
		lastCollected = App.DataHandler.getPlayer().last_daily_credits;
		// Starts in timer state, and updateDisplay switches to collect state at once if the
		// interval has already passed, so the label below is set only while a wait remains.
		currentState = TIMER_STATE;
		updateDisplay();
		if(currentState == TIMER_STATE)
		{		
			amountLabel.text = "Collected";		
		}
		NotificationCenter.DefaultCenter.AddObserver(this, "BONUS_COLLECT_WINDOW_UPDATE");
	}
	
	public void collectBonus()
	{
		// Pressing the button before the bonus is ready opens the purchase window instead of
		// collecting.
		if(currentState == TIMER_STATE)
		{
            GeneralPurchaseWindow.Instance.ShowBuyWindow(null);
			return;
		}
		// Setting timer state before paying means a further call cannot pay again until
		// updateDisplay finds a full interval has passed.
		currentState = TIMER_STATE;		
		collectCredits();
		stopUpdate = false;
		CountDown();
		updateDisplay();		
	}
	
	// Use this for initialization
	void Start () 
	{
		updateDisplay();
	}
	
	void collectCredits()
	{
		PlayerData player = App.DataHandler.getPlayer();
		player.bonuses_collected++;
		
		// The counter is incremented first, so the 5th, 10th and later multiples pay triple; for
		// example, with a base of 100 the fifth collection pays 300.
		int amount = Economy.getPeriodicCreditsBonus() * (player.bonuses_collected % 5 == 0 ? 3 : 1);
        
        if (SpecialsManager.IsActive(SpecialsManager.double_bonus_collect))
        {
            player.AddCredits(amount * 2);
        }
        else
        {
            player.AddCredits(amount);
        }
        if(player.bonuses_collected % 5 == 0)
        {
            App.Tracker.track(Events.MEGABONUS_CREDITS, "Amount", amount);
        }
        else
        {
			App.Tracker.track(Events.PERIODIC_CREDITS, "Amount", amount);
		}
		lastCollected = player.last_daily_credits = DateTime.UtcNow;
		player.saveState();
		Hashtable data = new Hashtable();		
		data.Add("CreditsCollected", amount);		
		string feedback = player.bonuses_collected % 5 == 0 ? Localization.Localize("Mega_Bonus") : Localization.Localize("bonus_collect");
		data.Add("FeedbackMessage", feedback);				
		NotificationCenter.DefaultCenter.PostNotification(this, "OnCollectBonus", data);
		pririto.plugins.LocalNotificationsPlugin.PostNotification(pririto.plugins.NotificationType.BONUS_CREDITS, DateTime.UtcNow.AddSeconds(Economy.getPeriodicIntervalSeconds() + 5));
		
		AchievementsManager.UnlockAchievement(AchievementsManager.VPOKER_COLLECT_DAILY_BONUS);
        ClubManager.contribute(ClubManager.ClubPointsEarned_CollectBonus, ContributionCondition.BONUS_COLLECT);
	}
	
	void updateDisplay()
	{
		PlayerData player = App.DataHandler.getPlayer();
		TimeSpan sinceLastCollect = DateTime.UtcNow - lastCollected;
		double countdown = sinceLastCollect.TotalSeconds - Economy.getPeriodicIntervalSeconds();
		if(countdown > 0)
		{			
			currentState = COLLECT_STATE;				
			topCollectButtonLabel.text = collectButtonLabel.text = Localization.Localize(COLLECT_STATE);
			int amountIndex = player.bonuses_collected % 5;
			// This is a preview of the next payout: bonuses_collected only grows on collect, so
			// amountIndex+1 is the upcoming count, and index 4 means the next payout is the mega
			// bonus.
			rewardAmount = Economy.getPeriodicCreditsBonus() * ((amountIndex+1) % 5 == 0 ? 3 : 1);
            if (SpecialsManager.IsActive(SpecialsManager.double_bonus_collect))
            {
                rewardAmount = rewardAmount * 2;
            }
            amountLabel.text = rewardAmount.ToString();
			// At index 4, five pips are lit to show the mega bonus is ready; otherwise the lit
			// count equals the collections since the last mega bonus.
			SetPips(amountIndex == 4 ? 5 : amountIndex);
			ButtonColliderActive(true);		
		}
		else
		{
			DateTime collectTime = lastCollected.AddSeconds(Economy.getPeriodicIntervalSeconds());			
			TimeSpan timeLeft = collectTime - DateTime.UtcNow;
			// Shows hours without padding and minutes and seconds padded to two digits, for
			// example 1:05:09; TimeSpan.Hours leaves out whole days.
			topCollectButtonLabel.text = collectButtonLabel.text = timeLeft.Hours + ":" + timeLeft.Minutes.ToString("00") + ":" + timeLeft.Seconds.ToString("00");
			int amountIndex = player.bonuses_collected % 5;			
			SetPips(amountIndex);
		}
	}


    void Update()
    {
        if (!initialized){ initialize(); }
        currentFrame++;
        // Because currentFrame starts at 1, the first refresh comes on the 29th call and every
        // 30th call after the reset to 0.
        if (currentFrame % frameSkipper == 0)
        {
            updateDisplay();
            currentFrame = 0;
        }
    }

    void BONUS_COLLECT_WINDOW_UPDATE()
    {
        Update();
    }
	
	void OnEnable()
	{		
		// Re-enabling the object clears the stop flag and makes the button clickable again after
		// CountDown disabled it.
		stopUpdate = false;
		ButtonColliderActive(true);
	}

	
	void OnClick()
	{		
		updateDisplay();
	}

    /******************** coins fly out count down  ****************************/
	public void SetAndUpdateLabel(int amount)
	{
		rewardAmount = amount;
		amountLabel.text = amount.ToString();
	}
	
    public void CountDown()
	{
		// Disables the button so the animation cannot be started again, then tweens rewardAmount
		// to 0 over duration seconds; iTween passes each value to UpdateAmountLabel.
		UIBonusBonus.Instance.CanShow = true;
		ButtonColliderActive(false);
		int to = 0;
        int from = rewardAmount;
        UnityEngine.Debug.Log(rewardAmount+"current");
        previousAmount = rewardAmount;

        Hashtable hashTable;
        hashTable = new Hashtable();
        hashTable.Add("from", from);
        hashTable.Add("to", to);
        hashTable.Add("time", duration);
        hashTable.Add("easetype", easeType);
        hashTable.Add("ignoretimescale", ignoreTimeScale);
        hashTable.Add("onupdate", "UpdateAmountLabel");
        hashTable.Add("onupdateparams", from);

        iTween.ValueTo(gameObject, hashTable);
	}

	/******************** pips count down  ****************************/		
	public void SetPips(int amount)
	{
		for(int i = 0; i < pips.Length; i ++)
		{
			if(i < amount)
			{
				pips[i].SetActive(true);
			}
			else
			{
				pips[i].SetActive(false);				
			}
		}
		
		// Counts the collections left until the mega bonus: amount 2 gives 3, and amount 5 shows
		// the ready text instead.
		megaBonusUntil.text = ((5 - amount) == 0) ? Localization.Localize("ready_Mega_Bonus") : String.Format(Localization.Localize("until_Mega_Bonus"), (5 - amount).ToString());
	}

	/******************** update label  ****************************/		

    void UpdateAmountLabel(int amount)
    {
		if(stopUpdate)
		{
			amountLabel.text = "Collected";			
			return;
		}
		UnityEngine.Debug.Log("updateAmount");
		
        amountLabel.text = amount.ToString();
        // Emits one particle per change in the shown value, so a fast-changing tween emits more.
        if (previousAmount != amount)
        {
            ShootParticle(1);
            previousAmount = amount;
        }		
		
		if(amountLabel.text == "0")
		{
			amountLabel.text = "Collected";
		}
    }
	
	public void finishUpdate()
	{
		stopUpdate = true;
	}
	
	void ShootParticle(int count)
	{				
		particleSystem.Emit(count);
	}
	
	void ButtonColliderActive(bool isActive)
	{
		buttonCollider.enabled = isActive;
	}
} // class
