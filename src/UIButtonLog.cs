/*
 * A button that registers itself for analytics on Awake and reports each press-down before normal
 * handling.
 */
using UnityEngine;

public class UIButtonLog : UIButton
{
	void Awake()
	{
		UIButtonLogManager.Register(this);
	}

	public override void OnPress (bool isPressed)
	{
        if (isPressed)
		{
			UIButtonLogManager.TrackPress(this);
		}
		base.OnPress(isPressed);
	}
}
