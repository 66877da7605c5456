// Stand-in for NGUI 2.x: UIInput, a text field whose typed text lives in its label; it keeps its selected state.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	/// <summary>
	/// The label that shows (and holds) the typed text.
	/// </summary>
	public UILabel label;

	bool mSelected;

	/// <summary>
	/// Whether the field has the keyboard focus.
	/// </summary>
	public bool selected
	{
		get { return mSelected; }
		set { mSelected = value; }
	}
}
