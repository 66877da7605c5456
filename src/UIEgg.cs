/*
 * Drives one egg slot of UIEggTable. Setup gives it an id and a hatch time. Every 30 frames the
 * egg shows a full model before that UTC time and a cracked model after it, and the countdown
 * label is updated. Clicking a cracked egg that is not yet empty removes it from player data, adds
 * a random credit reward, saves, posts UpdatePlayerStats and plays the shell effect.
 */
using UnityEngine;
using System.Collections;
using System;

public class UIEgg : MonoBehaviour
{
    public bool getIsCracked
    {
        get { return isCracked; }
    }

    public GameObject fullEgg, crackEgg, emptyNest, creditIcon;
    public UILabel creditLabel;
    public ParticleSystem eggShells;
    public UILabel eggTimer;
	public GameObject toolTip;
    private bool isCracked, isOpen, isReady, isEmpty;
    private int id;
    private DateTime hatchDate;
    private UIEggTable mEggTable;
	private GameObject mEggTableObject;
	private int currentFrame = 1;
    private int frameSkipper = 30;
    
    void Start()
    {
        Reset();
    }

    void Update()
    {
        // A cracked egg stops ticking, so its state is checked again only when Setup runs.
        if ( !isReady || isCracked )
            return;

        currentFrame++;
        if ( currentFrame % frameSkipper == 0 )
        {
            CheckExpiration();
            updateTimerLabel();
            currentFrame = 0;
        }
    }
    
	void updateTimerLabel()
	{
		// A negative difference means the hatch time is still ahead. The countdown prints unpadded
		// hours, minutes and seconds, such as 3: 7: 5, with no days.
		TimeSpan difference = DateTime.UtcNow - hatchDate;
		double d = difference.TotalSeconds;
		if ( d < 0 )
		{
			TimeSpan nextHatch = hatchDate - DateTime.UtcNow;
			eggTimer.text = nextHatch.Hours.ToString() + ": " + nextHatch.Minutes.ToString() + ": " + nextHatch.Seconds.ToString();
		}
		else
		{
			eggTimer.text = "Ready to\nHatch!";
		}
			
	}
	
	
	
	void ProcessClick()
	{
		if ( isCracked && !isEmpty )
		{
			CrackOpen();
		}
		else
		{
			// Any click that cannot open the egg shows the shared tooltip held by
			// UIEggTable.Instance.
			if ( !UIEggTable.Instance.toolTip.activeSelf )
			{
				NGUITools.SetActive( UIEggTable.Instance.toolTip, true );
			}
		}
	}
    //allocates info into the element
    public void Setup(UIEggTable eggTable, int Id, DateTime expDate)
    {
        mEggTable = eggTable;
		mEggTableObject = eggTable.gameObject;
        id = Id;
        hatchDate = expDate;
        isReady = true;
        CheckExpiration();
    }
    //return an amount
    public int getRewardAmount()
    {
        // Random.value lies in [0, 1], so about one open in five pays 6000 and the rest pay 1200.
        float r = UnityEngine.Random.value;
		if (r <= 0.2f)
		{ //6000
			return 1200 * 5;
		}
		else
		{
			return 1200;
		}
    }
    //called on Egg click
    public void CrackOpen()
    {
        // The egg is marked empty first, so any later click only shows the tooltip.
        isEmpty = true;
        mEggTable.Player.removeEgg(id);
        int amount = getRewardAmount();
        mEggTable.Player.AddCredits(amount);

        mEggTable.Player.saveState();
        creditLabel.text = "+" + amount.ToString();
        NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
        App.Tracker.track( Events.EGG_CREDITS , "Amount", amount );

		if (crackEgg.activeSelf)
		{
			StartCoroutine( EggBreakEffect( 5.0f ) );
		}
    }
    //show logic to switch between States
    public void CheckExpiration()
    {
        
        // At exactly the hatch time the egg still counts as full; it counts as cracked once that
        // time has passed.
        fullEgg.SetActive(DateTime.Compare(DateTime.UtcNow, hatchDate) <= 0 ? true : false);
        crackEgg.SetActive(DateTime.Compare(DateTime.UtcNow, hatchDate) > 0 ? true : false);
        isCracked = crackEgg.activeSelf;
    }

    public void Reset()
    {
        creditLabel.gameObject.SetActive(false);
        fullEgg.SetActive(false);
        crackEgg.SetActive(false);
        emptyNest.SetActive(false);
        creditIcon.SetActive(false);
        isCracked = false;
        isEmpty = false;
    }
    
    private IEnumerator EggBreakEffect(float destroyDelay)
    {
        eggShells.Play();
        
        yield return new WaitForSeconds(0.1f);
        crackEgg.SetActive(false);
        
        emptyNest.SetActive(true);
        creditIcon.SetActive(true);
        
        creditLabel.gameObject.SetActive(true);
		
		mEggTable.RenderEggAmountLabel();
    }
}
