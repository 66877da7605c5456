/// <summary>
/// Random picks with both bounds included.
/// </summary>
public static class RandomSet
{
	/// <summary>
	/// A whole number from min to max, both included: (1,8) gives 1 to 8.
	/// </summary>
	public static int singleInRange(int min, int max)
	{
		// The engine's int Range leaves out its upper bound.
		return UnityEngine.Random.Range(min, max + 1);
	}
}
