/*
 * Single calendar entry: setters fill the details, time and day labels, pick today or tomorrow
 * backgrounds, and turn flicker tweens on for expired events.
 */
using UnityEngine;

public class UICalendarEvent : MonoBehaviour {


	public UILabel details;
	public UILabel time;
	public UILabel day;
	
	[SerializeField] private SpriteChange BGSpriteChange;
	[SerializeField] private SpriteChange DividerSpriteChange;

	[SerializeField] private string[] TodaySpriteNames;
	[SerializeField] private string[] TomorrowSpriteNames;

	[SerializeField] private TweenAlpha[] AlphaFlickers;

	public void SetDay(string strDay){
		if (null != day) {
			day.text = Localization.Localize(strDay);
		}

		// Compares the raw key before localization. Index 0 of each sprite array is the background
		// and index 1 the divider; any other day leaves the sprites unchanged.
		if (strDay == "TODAY") {
			BGSpriteChange.SetSprite (TodaySpriteNames [0]);
			DividerSpriteChange.SetSprite (TodaySpriteNames [1]);
		}

		if (strDay == "TOMORROW") {
			BGSpriteChange.SetSprite(TomorrowSpriteNames[0]);
			DividerSpriteChange.SetSprite(TomorrowSpriteNames[1]);
		}
	}

	public void SetTime(string strTime){

		time.text = strTime;
	}

	public void SetDetails(string strDetails){
		

		details.text = strDetails;
	}

	public void SetExpired(bool expired){
		
		if (AlphaFlickers.Length < 1) {
			return;
		}

		foreach (TweenAlpha tween in AlphaFlickers) {
			if(tween.enabled != expired)
			{
			tween.enabled = expired;
			}
		}
	}
}
