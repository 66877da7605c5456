/// <summary>
/// Where an interstitial is requested from, with explicit values zero to two.
/// </summary>
public enum InterstitialContext
{
	MAIN_LOOP = 0,
	EXTERNAL_FEATURE = 1,
	OOCFLOW = 2
}
