/*
 * Builds seven day rows once under a UITable, and on each enable labels them with the happy-hour
 * list rotated so that its first entry falls on today, then marks today. Slot 0 is Monday and slot
 * 6 is Sunday, both for the rows and for GetTodayIndex. OnEnable relies on the rows that Awake
 * creates.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using pririto;

public class UICalendar : MonoBehaviour
{
    public GameObject dayPrefab = null;
    public UITable table = null;

    List<UICalendarDay> calendarDays = new List<UICalendarDay>();

    void Awake()
    {
        CreateDays();
    }

    void OnEnable()
    {
        List<string> happyHours = SpecialsManager.GetAllHappyHours();
        int todayIndex = GetTodayIndex();
        for (int i = 0; i < 7; i++)
        {
            // this little jig is to rotate the happy hours around to the current day
            if (i < happyHours.Count)
            {
                // For example, on Wednesday (index 2), entry 0 goes to slot 2 and entry 5 goes to
                // (2+5)%7 = 0, Monday.
                SetDetailForDay((todayIndex + i) % 7, happyHours[i]);
            }
            else
            {
                // Days beyond the list's length get the placeholder key instead.
                SetDetailForDay((todayIndex + i) % 7, "-----");
            }
        }
        MarkToday(todayIndex);
    }

    public void MarkToday(int dayIndex)
    {
        // Exactly the row at dayIndex shows its marker; an index outside 0 to 6 hides them all.
        for (int i = 0; i < calendarDays.Count; i++)
        {
            // this turns on the correct marker and turns off the rest
            NGUITools.SetActive(calendarDays[i].marker, (i == dayIndex) ? true : false);
        }
    }

    public void SetDetailForDay(int dayIndex, string localizeKey)
    {
        // Both the detail and the day name are passed through Localization as keys.
        calendarDays[dayIndex].detailLabel.text = Localization.Localize(localizeKey);
        calendarDays[dayIndex].dayLabel.text = Localization.Localize(GetStringFromIndex(dayIndex));
    }

    void CreateDays()
    {
        for (int i = 0; i < 7; i++)
        {
            // dayPrefab must carry a UICalendarDay, or the list gets a null entry.
            GameObject go = NGUITools.AddChild(table.gameObject, dayPrefab);
            UICalendarDay day = go.GetComponent<UICalendarDay>();
            go.name = "calendarDay_" + i;
            calendarDays.Add(day);
        }
        table.Reposition();
    }

    int GetTodayIndex()
    {
        // This uses local time, not UTC, so the highlighted day follows the device clock.
        string day = DateTime.Now.DayOfWeek.ToString();
        switch (day)
        {
            case "Monday":
                return 0;
            case "Tuesday":
                return 1;
            case "Wednesday":
                return 2;
            case "Thursday":
                return 3;
            case "Friday":
                return 4;
            case "Saturday":
                return 5;
            case "Sunday":
                return 6;
            default:
                return 0;
        }
    }

    string GetStringFromIndex(int dayIndex)
    {
        switch (dayIndex)
        {
            case 0:
                return "monday";
            case 1:
                return "tuesday";
            case 2:
                return "wednesday";
            case 3:
                return "thursday";
            case 4:
                return "friday";
            case 5:
                return "saturday";
            case 6:
                return "sunday";
            default:
                return string.Empty;
        }
    }
}
