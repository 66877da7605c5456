// Stand-in for NGUI 2.x: UIFont, a font asset for labels (only its name and kind are looked at).
using UnityEngine;

public class UIFont : MonoBehaviour
{
	/// <summary>
	/// Set as the inspector would: true for a font drawn from a dynamic (OS/TrueType) font, false for a bitmap font.
	/// </summary>
	[SerializeField] bool mDynamic;

	public bool isDynamic
	{
		get { return mDynamic; }
	}
}
