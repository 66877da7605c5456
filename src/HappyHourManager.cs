using UnityEngine;

public class HappyHourManager : MonoBehaviour {
	
	public UILabel miniDisplay;
	private int currentFrame = 0;
	private int frameSkipper = 30;
	
	private void UpdateDisplay(){

		// While happy hour is locked there is no current one, so the label is left as it is.
		if(miniDisplay != null && SpecialsManager.GetCurrentHappyHour() != null){
			miniDisplay.text = Localization.Localize(SpecialsManager.GetCurrentHappyHour()["id"].ToString());
		}
		
	}
	
	/// <summary>
	/// Refreshes the label once every 30 frames, including the very first frame.
	/// </summary>
	private void Update(){

		if(currentFrame % frameSkipper == 0)
		{
			UpdateDisplay();
		}

		currentFrame++;
	}
}
