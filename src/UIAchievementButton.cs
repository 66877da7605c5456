/*
 * Makes the button group active at start, and opens the achievements display through
 * AchievementsManager when ButtonClicked is called.
 */
using UnityEngine;

public class UIAchievementButton : MonoBehaviour {
	
	public GameObject buttonGroup;
	
	// Use this for initialization
	void Start () {
		CheckVisibility();
	}
	
	private void CheckVisibility()
	{
		NGUITools.SetActive(buttonGroup, true);
	}
	
	public void ButtonClicked()
	{
		AchievementsManager.DisplayAchievements();	
	}
}
