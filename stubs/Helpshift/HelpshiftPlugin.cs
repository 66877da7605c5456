// Stand-in for the Helpshift support SDK behind HelpshiftPlugin: ShowSupport records that the support screen was shown.
using UnityEngine;

public class HelpshiftPlugin
{
	private static HelpshiftPlugin instance;

	public static HelpshiftPlugin Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new HelpshiftPlugin();
			}
			return instance;
		}
	}

	/// <summary>How many times the support screen was opened.</summary>
	public int ShownCount;

	public void ShowSupport()
	{
		ShownCount++;
		Debug.Log("[Helpshift] support screen shown");
	}
}
