/*
 * Fills one prize row with the rank range and three amounts, each grouped by thousands under the
 * current culture, for example 150000 as 150,000.
 */
using UnityEngine;

public class UIPrizePlate : MonoBehaviour 
{
	public UILabel rankLabel = null;
	public UILabel hourlyLabel = null;
	public UILabel dailyLabel = null;
    public UILabel weeklyLabel = null;
	
	public void SetParams(string rankRange, int amountHourly, int amountDaily, int amountWeekly)
	{
		rankLabel.text = rankRange;
        hourlyLabel.text = amountHourly.ToString("#,##0");
        dailyLabel.text = amountDaily.ToString("#,##0");
        weeklyLabel.text = amountWeekly.ToString("#,##0");
	}
}
