/*
 * One day's block in a calendar. It spawns UICalendarEvent children from a prefab into a grid and
 * keeps them in CalendarEvents so ClearCalendarBlock can destroy them. The grid is laid out again
 * whenever the block is enabled or Reposition is called.
 */
using UnityEngine;
using System.Collections.Generic;

public class UICalendarBlock : MonoBehaviour {

	public UILabel day;
	public UIGrid grid;
	public GameObject prefab;
	public UILabel current;
	public UIDraggablePanel dragPanel;
	public int amount = 4;
	
	private List<UICalendarEvent> calendarEvents = new List<UICalendarEvent>();

	private void OnEnable(){

		Reposition ();
	}
	
	public List<UICalendarEvent> CalendarEvents
	{
		get { return calendarEvents; }
		set{ calendarEvents = value; }
	}

	/// <summary>
	/// The name starts with order, zero-padded, so the grid, when it sorts by name, can list events
	/// in that order.
	/// </summary>
	public void CreateCalendarEvent (int order, string details, string time, string day, bool expired)
	{
		GameObject child = NGUITools.AddChild(grid.transform.gameObject, prefab);
		// Example: order 42 gives "0000000042_CalendarEvent"; padding to ten digits keeps 9 before
		// 10.
		child.name = order.ToString("D10") + "_CalendarEvent";
		UICalendarEvent uiCalevent = child.GetComponent<UICalendarEvent>();
		uiCalevent.SetDetails (details);
		uiCalevent.SetTime (time);
		uiCalevent.SetDay(day);
		uiCalevent.SetExpired(expired);
		CalendarEvents.Add(uiCalevent);
	}



	public void Reposition()
	{
		grid.Reposition ();
	}


	public void ClearCalendarBlock()
	{		
		if (CalendarEvents.Count > 0) {
			for (int i =0; i < CalendarEvents.Count; i++) {	
				GameObject go = CalendarEvents[i].gameObject;
				NGUITools.Destroy(go);
			}	
		}
		// Clearing after the loop leaves an empty list for the next set of events; the objects
		// themselves are destroyed through NGUITools.
		this.CalendarEvents.Clear();
	}

	
	public void SetCalendarDay(string strText)
	{

		if (null != day) {
			day.text = strText;
		
		}
	}
}
