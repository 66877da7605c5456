// Stand-in for NGUI 2.x: UIButtonActivate, which turns a target object on (or off) when its button is clicked.
using UnityEngine;

public class UIButtonActivate : MonoBehaviour
{
	public GameObject target;
	public bool state = true;

	void OnClick()
	{
		if (target != null) NGUITools.SetActive(target, state);
	}
}
