/*
 * Empty MonoBehaviour with only a parameterless constructor; it holds no state.
 */
using UnityEngine;

public class PinterestPopup : MonoBehaviour {

	public PinterestPopup()
	{
     
	}
}
