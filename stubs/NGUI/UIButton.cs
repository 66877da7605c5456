// Stand-in for NGUI 2.x: UIButton, a clickable button that can be enabled and disabled.
using UnityEngine;

public class UIButton : MonoBehaviour
{
	/// <summary>
	/// A button takes clicks while its collider is on; without a collider it is always enabled.
	/// </summary>
	public bool isEnabled
	{
		get
		{
			Collider col = collider;
			return col == null || col.enabled;
		}
	}

	/// <summary>
	/// Pressed and released. NGUI tints the button here; there is no renderer, so there is nothing to tint.
	/// </summary>
	public virtual void OnPress(bool isPressed)
	{
	}
}
