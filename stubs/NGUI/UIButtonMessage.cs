// Stand-in for NGUI 2.x: UIButtonMessage, which sends a named message to a target object when its button is clicked.
using UnityEngine;

public class UIButtonMessage : MonoBehaviour
{
	/// <summary>
	/// The object that gets the message; this object when none is set.
	/// </summary>
	public GameObject target;
	public string functionName;

	void OnClick()
	{
		if (!enabled || string.IsNullOrEmpty(functionName)) return;
		GameObject receiver = (target != null) ? target : gameObject;
		receiver.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}
