/*
 * Sets bar to resetValue at start and on every click.
 */
using UnityEngine;

public class ResetScrollBar : MonoBehaviour {

	public UIScrollBar bar;
	public float resetValue;
	
	void Start() {
		bar.scrollValue = resetValue;
	}

	void OnClick() {
		bar.scrollValue = resetValue;
	}
}
