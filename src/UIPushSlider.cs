/*
 * Binds one slider to a notification category and switches the matching LocalNotificationsPlugin
 * setting when the slider changes, with a light that shows whether it is on. Each slider's first
 * change event is taken as a setup signal: it loads every row's stored state from the plugin
 * instead of changing any setting. The ALL row also enables or disables all notifications and
 * writes its value to every slider in the list. The parent PushNotificationSliders is found lazily
 * and shared by both bulk operations.
 */
using UnityEngine;
using pririto.plugins;

public class UIPushSlider : MonoBehaviour {
	public UILabel name;
	public UISlider slider;
	public GameObject light;
	public PushNotificationSliders.UI_PUSH_TYPE type;
	/// <summary>
	/// Looked up on the direct parent the first time a bulk operation needs it.
	/// </summary>
	private PushNotificationSliders PNS;
	
	private bool isReady = false;
	
	public void OnPress(bool isPressed)
	{
		// NGUI sends OnPress(true) on touch and OnPress(false) on release; only the touch toggles.
		if (!isPressed) return;
		// A tap flips the slider between the two ends: any value below 1 becomes 1, and 1 becomes
		// 0.
		slider.sliderValue = slider.sliderValue < 1 ? 1 : 0;
	}
	
	public void SetParams(string labelName, PushNotificationSliders.UI_PUSH_TYPE eType)
	{
		type = eType;
		name.text = labelName;
	}
	
	public void OnSliderChange()
	{
		// Each slider keeps its own flag, so its first change event loads stored states for all
		// rows and returns without touching plugin settings.
		if(!isReady)
		{
			isReady = true;
			InitializeAllSliders();
			return;
		}
		
		
		// Only a value of exactly 1 counts as on; for example, 0.99 turns the category off.
		bool lightVal = slider.sliderValue < 1 ? false : true;
		
		switch(type)
		{
		case PushNotificationSliders.UI_PUSH_TYPE.ALL:
			if(lightVal)
				LocalNotificationsPlugin.EnableNotifications();
			else
				LocalNotificationsPlugin.DisableNotifications();
		
			// Called after the global switch so every row shows the ALL slider's value.
			SetAllSliderValues(slider.sliderValue);
			
			break;
		case PushNotificationSliders.UI_PUSH_TYPE.BONUS_CREDITS:
			if(lightVal)
				LocalNotificationsPlugin.EnableNotification(NotificationType.BONUS_CREDITS);
			else
				LocalNotificationsPlugin.DisableNotification(NotificationType.BONUS_CREDITS);
			
			break;
		case PushNotificationSliders.UI_PUSH_TYPE.BRIBE_CYCLE:
			if(lightVal)
				LocalNotificationsPlugin.EnableNotification(NotificationType.BRIBE_CYCLE);
			else
				LocalNotificationsPlugin.DisableNotification(NotificationType.BRIBE_CYCLE);
			break;
		case PushNotificationSliders.UI_PUSH_TYPE.COUPON_EXPIRATION:
			if(lightVal)
				LocalNotificationsPlugin.EnableNotification(NotificationType.COUPON_EXPIRATION);
			else
				LocalNotificationsPlugin.DisableNotification(NotificationType.COUPON_EXPIRATION);
			
			break;
		case PushNotificationSliders.UI_PUSH_TYPE.EGG_HATCH:
			if(lightVal)
				LocalNotificationsPlugin.EnableNotification(NotificationType.EGG_HATCH);
			else
				LocalNotificationsPlugin.DisableNotification(NotificationType.EGG_HATCH);
			
			break;
		case PushNotificationSliders.UI_PUSH_TYPE.NEW_SCRAPBOOK:
			if(lightVal)
				LocalNotificationsPlugin.EnableNotification(NotificationType.NEW_SCRAPBOOK);
			else
				LocalNotificationsPlugin.DisableNotification(NotificationType.NEW_SCRAPBOOK);
			break;	
		case PushNotificationSliders.UI_PUSH_TYPE.HAPPY_HOUR:
			if(lightVal)
				LocalNotificationsPlugin.EnableNotification(NotificationType.HAPPY_HOUR);
			else
				LocalNotificationsPlugin.DisableNotification(NotificationType.HAPPY_HOUR);
			break;	
		}
		// The light follows the new state for every type, including ALL.
		light.SetActive(lightVal);
	}
	
	private void SetAllSliderValues(float val)
	{
		if(PNS == null)
		{
			PNS = transform.parent.GetComponent<PushNotificationSliders>();
		}
		
		// Returns early when no rows have been created yet.
		if(PNS.SliderList.Count <= 0)
			return;
		
		for(int i = 0; i < PNS.pushList.Count; i++)
		{
			PNS.SliderList[i].slider.sliderValue = val;
		}
	}
	
	private void InitializeAllSliders()
	{
		if(PNS == null)
		{
			PNS = transform.parent.GetComponent<PushNotificationSliders>();
		}
		
		if(PNS.SliderList.Count <= 0)
			return;
		
		for(int i = 0; i < PNS.pushList.Count; i++)
		{
			// Each row goes to 1 or 0 according to the plugin's stored state for its mapped
			// NotificationType.
			PNS.SliderList[i].slider.sliderValue = LocalNotificationsPlugin.IsNotificationEnabled(GetTypeOfSlider(PNS.SliderList[i])) ? 1 : 0;
		}
	}
	
	private NotificationType GetTypeOfSlider(UIPushSlider theSlider)
	{
		// Every UI_PUSH_TYPE is mapped to the NotificationType of the same name; BONUS_CREDITS is
		// returned only for a value with no case.
		NotificationType ret = NotificationType.BONUS_CREDITS;
		switch(theSlider.type)
		{
		case PushNotificationSliders.UI_PUSH_TYPE.ALL:
			ret = NotificationType.ALL;
			
			break;
		case PushNotificationSliders.UI_PUSH_TYPE.BONUS_CREDITS:
			ret = NotificationType.BONUS_CREDITS;
			
			break;
		case PushNotificationSliders.UI_PUSH_TYPE.BRIBE_CYCLE:
			ret = NotificationType.BRIBE_CYCLE;
			
			break;
		case PushNotificationSliders.UI_PUSH_TYPE.COUPON_EXPIRATION:
			ret = NotificationType.COUPON_EXPIRATION;
			
			break;
		case PushNotificationSliders.UI_PUSH_TYPE.EGG_HATCH:
			ret = NotificationType.EGG_HATCH;
			
			break;
		case PushNotificationSliders.UI_PUSH_TYPE.NEW_SCRAPBOOK:
			ret = NotificationType.NEW_SCRAPBOOK;
			
			break;
		case PushNotificationSliders.UI_PUSH_TYPE.HAPPY_HOUR:
			ret = NotificationType.HAPPY_HOUR;
			
			break;
		}
		
		return ret;
	}
	
}
