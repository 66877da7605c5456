/*
 * Empty MonoBehaviour with only a parameterless constructor; it holds no state.
 */
using UnityEngine;

public class FacebookLoginPopup : MonoBehaviour {

	public FacebookLoginPopup()
	{

	}
}
