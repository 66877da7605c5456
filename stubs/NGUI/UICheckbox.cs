// Stand-in for NGUI 2.x: UICheckbox, an on/off toggle (a radio button when it has a radio root) that reports changes.
using UnityEngine;

public class UICheckbox : MonoBehaviour
{
	/// <summary>
	/// The state the checkbox starts in.
	/// </summary>
	public bool startsChecked = false;

	/// <summary>
	/// Checkboxes below the same root form a radio group: checking one unchecks the others, and a click cannot uncheck.
	/// </summary>
	public Transform radioButtonRoot;

	/// <summary>
	/// Gets functionName with the new state (a bool) on every change.
	/// </summary>
	public GameObject eventReceiver;
	public string functionName = "OnActivate";

	bool mChecked;

	public bool isChecked
	{
		get { return mChecked; }
		set { Set(value); }
	}

	void Awake()
	{
		mChecked = startsChecked;
	}

	void OnClick()
	{
		if (!enabled) return;
		isChecked = (radioButtonRoot != null) ? true : !mChecked;
	}

	void Set(bool state)
	{
		if (mChecked == state) return;

		if (state && radioButtonRoot != null)
		{
			UICheckbox[] group = radioButtonRoot.GetComponentsInChildren<UICheckbox>(true);
			for (int i = 0; i < group.Length; ++i)
			{
				UICheckbox cb = group[i];
				if (cb != this && cb.radioButtonRoot == radioButtonRoot) cb.Set(false);
			}
		}

		mChecked = state;
		if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
			eventReceiver.SendMessage(functionName, state, SendMessageOptions.DontRequireReceiver);
	}
}
