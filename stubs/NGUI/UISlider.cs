// Stand-in for NGUI 2.x: UISlider, a horizontal bar whose value (0 to 1) sizes its foreground and is reported to a receiver.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	/// <summary>
	/// The bar that grows with the value: its local scale x is fullSize.x times the value.
	/// </summary>
	public Transform foreground;

	/// <summary>
	/// The foreground's size at value 1. Left at zero, it is taken from the foreground's scale when first needed.
	/// </summary>
	public Vector2 fullSize = Vector2.zero;

	/// <summary>
	/// Gets functionName with the new value whenever the value changes, and once on Start.
	/// </summary>
	public GameObject eventReceiver;
	public string functionName = "OnSliderChange";

	[SerializeField] float rawValue = 1f;

	public float sliderValue
	{
		get { return rawValue; }
		set { Set(value, false); }
	}

	void Start()
	{
		Set(rawValue, true);
	}

	void Set(float value, bool force)
	{
		value = Mathf.Clamp01(value);
		bool changed = value != rawValue;
		rawValue = value;
		if (!changed && !force) return;

		if (foreground != null)
		{
			Vector3 scale = foreground.localScale;
			if (fullSize == Vector2.zero) fullSize = new Vector2(scale.x, scale.y);
			foreground.localScale = new Vector3(fullSize.x * value, fullSize.y, scale.z);
		}
		if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
			eventReceiver.SendMessage(functionName, value, SendMessageOptions.DontRequireReceiver);
	}
}
