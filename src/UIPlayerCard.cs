/*
 * Shows a player card whose progress bar fills toward the next spending tier, using the player's
 * rounded total purchase. Tier amounts and bonus percents live in parallel arrays and are shown in
 * label arrays. On the small card, OnEnable rewrites slots 0 and 1 from the knobs for the current
 * card level. Each enable starts an iTween value tween from 0 to a fraction, and UpdateTotalSpent
 * applies each step to both sliders and the labels. Disabling stops the tween and resets the bars.
 */
using UnityEngine;
using System.Collections;
using pririto.storage;

public class UIPlayerCard : MonoBehaviour
{
    public bool ignoreTimeScale = false;
    public float sliderTime = 3f;
    public UISlider progressBar;
    public UISlider progressBar2;
    public UILabel totalSpentLabel;
    public UILabel currentBonus;
    public UILabel xAwayLabel;
    public iTween.EaseType easeType = iTween.EaseType.easeInExpo;
    public UISprite barForegroundSprite;
    public UnityEngine.Transform background;
	public bool isSmall=false;

    //SCALE DATA
    public int[] bonusPercents = new int[]{0,10,20,30,40,75,100,125,150,175,200};
    public int[] totalAmounts = new int[]{0,100,200,300,400,500,600,700,800,900,1000};
    public Color[] tierColors;

    //OBJECTS
    public UILabel[] amountLabels;
    public UILabel[] percentLabels;

    private int dollarsSpent = 0;
    /// <summary>
    /// Set by Init only when both label arrays are non-empty; OnEnable does nothing otherwise.
    /// </summary>
    private bool isReady;
    
    private void Awake()
    {
        Init();
    }
    
    private void OnEnable()
    {
        if(isReady)
        {
            // Rounded to whole dollars, so 249.6 becomes 250.
            dollarsSpent =(int) System.Math.Round(App.DataHandler.getPlayer().TotalPurchase);
			int cardLevel = App.DataHandler.getCardLevel();
			int knobLevel = App.DataHandler.getKnobs().getPlayerCardConfiguration().Count;
			// Slot 0 gets the current level's threshold and bonus, capped at $900 and 175%, or 0
			// at level 0; slot 1 gets the next level's, or $1000 and 200% past the last knob
			// level.
			if (isSmall){//using knobs for new card level
				totalAmounts[0]=(cardLevel-1>= 0)?App.DataHandler.getKnobs().getPlayerCardAmountByIndex(cardLevel-1):0;
				if(totalAmounts[0]>900) totalAmounts[0]=900;
				totalAmounts[1]=(cardLevel<knobLevel)?App.DataHandler.getKnobs().getPlayerCardAmountByIndex(cardLevel):1000;
				bonusPercents[0]= (cardLevel-1>= 0)?App.DataHandler.getKnobs().getPlayerCardBonusByIndex(cardLevel-1):0;
				if(bonusPercents[0]>175) bonusPercents[0]=175;
				bonusPercents[1]=(cardLevel<knobLevel)?App.DataHandler.getKnobs().getPlayerCardBonusByIndex(cardLevel):200;
			}
            UpdateLabels(amountLabels, totalAmounts, false);
            UpdateLabels(percentLabels, bonusPercents, true);
			// The second argument is the current level's threshold, 0 at level 0, which the small
			// card uses as the bar's starting amount.
			this.TweenSlider(dollarsSpent,(cardLevel-1>= 0)?App.DataHandler.getKnobs().getPlayerCardAmountByIndex(cardLevel-1):0);
        }
    }
    private void OnDisable()
    {
        // The tween is stopped before the reset so no further update moves the bars after they
        // drop to 0.01.
        iTween.Stop(this.gameObject);
        ResetSlider();
    }
    
    //INITIALIZE
    private void Init()
    {
        // Awake seeds dollarsSpent with the truncated total; OnEnable later overwrites it with the
        // rounded value.
        SetTotalSpent = (int) App.DataHandler.getPlayer().TotalPurchase;
        if(amountLabels.Length <= 0 || percentLabels.Length <= 0)
        {
            isReady = false;
            return;
        }
        
        UpdateLabels(amountLabels, totalAmounts, false);
        UpdateLabels(percentLabels, bonusPercents, true);
        isReady = true;
    }
    
    //###################
    //### SETTERS ###
    //###################
    
    //TOTAL SPENT PURCHASED
    public int SetTotalSpent
    {
        get{return dollarsSpent;}
        set{dollarsSpent = value;}
    }
    
    //REPLACE ALL BONUS VALUES
    public void SetBonusValues(int[] values)
    {
        // The new array replaces the tiers wholesale; labels past its length are hidden by
        // UpdateLabels.
        bonusPercents = values;
        UpdateLabels(percentLabels, bonusPercents, true);
    }
    
    //REPLACE ALL SPEND VALUES
    public void SetSpendValues(int[] values)
    {
        totalAmounts = values;
        UpdateLabels(amountLabels, totalAmounts, false);
    }
    public void SetMessage(string msg)
    {
        if(xAwayLabel != null) xAwayLabel.text = msg;
    }
    
    //RESET SLIDER TO ZERO
    public void ResetSlider()
    {
        // Bars rest at 0.01 rather than 0, the same floor UpdateTotalSpent applies.
        if(progressBar2 != null) progressBar2.sliderValue = 0.01f;
        progressBar.sliderValue = 0.01f;
    }
    
    
    //###################
    //### PROCESSORS ###
    //###################
    
    //UPDATE ALL LABELS
    private void UpdateLabels(UILabel[] labels, int[] values, bool isPercent)
    {
        for(int i = 0; i < labels.Length; i++)
        {
            // Stops at the first missing label, leaving later labels untouched.
            if(null == labels[i]) {return;}
            //Label is one of the active tier labels, replace value
            if(i < values.Length)
            {
                labels[i].gameObject.SetActive(true);
                // Amounts render as $100 and bonuses as 10%.
                labels[i].text = isPercent ? values[i].ToString() + "%" : "$" + values[i].ToString();
            }
            // The label is an unused tier label, deactivate it
            else
            {
                labels[i].gameObject.SetActive(false);
            }
        }
    }
    
    //TWEEN TOTAL SPENT VALUE
    private void TweenSlider(float totalSpent, int previousOne)
    {
		float percent;
		// Under $1000 the small card fills by the amount past the threshold over a fixed $100
		// span, so 250 with threshold 200 gives 0.5; the full card gives 250/1000 = 0.25. At $1000
		// or more, both divide by the last tier amount.
		if(totalSpent<1000){
			percent = isSmall ? ((totalSpent-previousOne) / 100f) : totalSpent / totalAmounts[totalAmounts.Length - 1];
		}else{
		percent=((float)dollarsSpent) /((float)totalAmounts[totalAmounts.Length -1]);       
		}
        float part=0.0f;
        Hashtable arguments = 
            new Hashtable{
            {"from", 0.0f}
            ,{"to", percent}
            ,{"time", sliderTime}
            ,{"easetype", easeType}
            ,{"ignoretimescale", ignoreTimeScale}
            ,{"onupdate", "UpdateTotalSpent"}//callback when value ween
            ,{"onupdateparams", part}
            ,{"oncomplete", "OnComplete"}//when value ween ending
            };
        iTween.ValueTo(this.gameObject, arguments);//update value
    }
    
    //STOP TWEEN AFTER END
    private void OnComplete()
    {
        iTween.Stop(this.gameObject);
    }
    
    //WORKOUT INDEX FROM VALUE
    private int GetIndexFromSliderValue(float val)
    {
        //The value of the slider when the player gets the next raise
        return Mathf.Min(Mathf.FloorToInt(val * 10), bonusPercents.Length - 1);
    }
    
    private void UpdateTotalSpent(float val)
    {
        // progressBar follows the value smoothly while progressBar2 snaps down to the last whole
        // tenth, so 0.37 shows as 0.3; both are floored at 0.01.
        progressBar.sliderValue = Mathf.Max(val, 0.01f);
        float subVal = val * 10f;
        float barVal = Mathf.Floor(subVal) / 10f;
        
        if(progressBar2 != null) progressBar2.sliderValue = Mathf.Max(barVal, 0.01f);
        
        float dollars;
		if(isSmall){
			// Under $1000 the amount is the threshold plus $100 times the value, so 200 + 100 *
			// 0.5 = $250; at $1000 or more it is slot 1 times the value.
			if(dollarsSpent<1000) dollars = totalAmounts[0] + 100 * val;
			else dollars = totalAmounts[1] *  val;
		}else{
			// The full card scales the last tier by the value, so 1000 * 0.25 = $250.
			dollars=totalAmounts[totalAmounts.Length -1] * val;
		}
		int dollarsShown = Mathf.FloorToInt(dollars);
        
        if(null != totalSpentLabel)
        {
            totalSpentLabel.text = "$" + dollarsShown.ToString();
        }
        
        //HANFLE MATCHING BACKGROUND
        // The small card's slot 0 holds the bonus of the level the player is in.
        if(currentBonus != null) currentBonus.text = bonusPercents[isSmall ? 0 : GetIndexFromSliderValue(val)].ToString() + "%";
        MatchForegroud();
    }
    
    //JUST MATCHES PANEL SIZE INSETEAD OF H/W INDEPENDTH SCALE
    private void MatchForegroud()
    {
        if(null != background)
        {
            // Copies the foreground's scale onto the background so both stay the same size.
            background.localScale = progressBar.foreground.localScale;
        }
    }
    
    //UPDATE BAR COLOR
    private void UpdateBarColor(Color c)//Warning "this method seems to not being used"
    {
        barForegroundSprite.color = c;  
    }
    
    //UPDATE COLOR BAR
    private int ReflectColorFromValue(float val)//Warning "this method seems to not being used"
    {
        int colorIndex = 0;
        
        // Steps of 0.2 from 0.1: below 0.1 gives 0, 0.5 gives 3, and 0.9 or more gives 5; negative
        // values also give 0.
        if(val >= 0.9f) {colorIndex = 5; return colorIndex;}
        if(val >= 0.7f) {colorIndex = 4; return colorIndex;}
        if(val >= 0.5f) {colorIndex = 3; return colorIndex;}
        if(val >= 0.3f) {colorIndex = 2; return colorIndex;}
        if(val >= 0.1f) {colorIndex = 1; return colorIndex;}
        if(val >= 0f) {colorIndex = 0;	 return colorIndex;}
        
        return colorIndex;
    }
}
