/*
 * Deactivates every listed object when a Disable message reaches this component.
 */
using System.Collections.Generic;
using UnityEngine;

public class DisableItems : MonoBehaviour {

	public List<GameObject> List;

	private void Disable() {
		foreach (GameObject item in List) {
			item.gameObject.SetActive(false);
		}
	}
}
