/*
 * At Start, instantiates one slider prefab under the grid for each entry in pushList and sets each
 * slider's label and type. The created UIPushSlider components are kept in creation order, so
 * SliderList[i] corresponds to pushList[i]. UIPushSlider reads that list and pushList through its
 * parent, both to load stored settings and to apply the ALL slider's value to every row.
 */
using UnityEngine;
using System.Collections.Generic;

public class PushNotificationSliders : MonoBehaviour {
	public enum UI_PUSH_TYPE
	{
		ALL = 0,
		BONUS_CREDITS,
		BRIBE_CYCLE,
		COUPON_EXPIRATION,
		EGG_HATCH,
		NEW_SCRAPBOOK,
		HAPPY_HOUR
	}
	public UIGrid grid;
	public GameObject prefab;
	public List<UI_PUSH_TYPE> pushList = new List<UI_PUSH_TYPE>();
	
	private List<UIPushSlider> sliderList = new List<UIPushSlider>();
	
	public List<UIPushSlider> SliderList
	{
		get
		{
			return sliderList;
		}
	}
	
	private void Start()
	{
		CreateSliders();
	}
	
	// Generates the UI for the sliders.
	private void CreateSliders()
	{
		// With an empty list nothing is created and the grid is not repositioned.
		if(pushList.Count <= 0)
			return;
		
		for(int i = 0; i < pushList.Count; i++)
		{
			// AddChild instantiates the prefab under the grid; the prefab must carry a
			// UIPushSlider, because the next line reads it without a null check.
			GameObject sliderObject = NGUITools.AddChild(grid.gameObject , prefab);
			UIPushSlider pushSlider = sliderObject.GetComponent<UIPushSlider>();
			pushSlider.SetParams(GetNameFromType(pushList[i]), pushList[i]);
			sliderList.Add(pushSlider);
		}
		
		// Repositioned once, after all rows exist, so the grid lays out every child in one pass.
		grid.Reposition();
	}
	
	public string GetNameFromType(UI_PUSH_TYPE type)
	{
		// Any type without a case falls through to an empty label.
		string ret = "";
		switch(type)
		{
		case UI_PUSH_TYPE.ALL: 					ret = "All"; 				break;
		case UI_PUSH_TYPE.BONUS_CREDITS: 		ret = "Bonus Credits"; 		break;
		case UI_PUSH_TYPE.BRIBE_CYCLE: 			ret = "Bribe Cycle"; 		break;
		case UI_PUSH_TYPE.COUPON_EXPIRATION:	ret = "Coupon Expiration"; 	break;
		case UI_PUSH_TYPE.EGG_HATCH: 			ret = "Eggs"; 				break;
		case UI_PUSH_TYPE.NEW_SCRAPBOOK: 		ret = "Scrapbook"; 			break;
		case UI_PUSH_TYPE.HAPPY_HOUR: 			ret = "Happy Hour"; 		break;
		}
		return ret;
	}
}
