// Stand-in for NGUI 2.x: UIRoot, the top of a UI hierarchy; it keeps the height the UI is laid out for.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	/// <summary>
	/// The virtual screen height in pixels that the whole UI is scaled to.
	/// </summary>
	public int manualHeight = 720;
}
