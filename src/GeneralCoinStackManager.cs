using UnityEngine;

/// <summary>
/// The coin stacks of the credits view (beside ItemViewCoins). A preset is the number of stacks
/// shown: package 1 shows one stack, package 6 all six.
/// </summary>
public class GeneralCoinStackManager : MonoBehaviour
{
	// The stacks, smallest package first; they are shown and hidden, never created.
	[SerializeField]
	private GameObject[] stacks = new GameObject[0];

	private int currentPreset = 0;

	/// <summary>
	/// Shows the first preset stacks and hides the rest. A preset above the number of stacks
	/// shows them all.
	/// </summary>
	public void BuildStacksPreset(int preset)
	{
		currentPreset = Mathf.Clamp(preset, 0, stacks.Length);
		for (int i = 0; i < stacks.Length; i++)
		{
			if (stacks[i] != null)
			{
				NGUITools.SetActive(stacks[i], i < currentPreset);
			}
		}
	}

	/// <summary>
	/// The player took the coins: every stack goes away until the next preset is built.
	/// </summary>
	public void CashOutStacks()
	{
		BuildStacksPreset(0);
	}
}
