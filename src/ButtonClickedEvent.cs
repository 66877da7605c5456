/*
 * Exposes a ButtonClicked event and raises it, with empty arguments, whenever RaiseClicked is
 * called.
 */
using UnityEngine;

public class ButtonClickedEvent : MonoBehaviour {
	
	public event System.EventHandler ButtonClicked;
	
	public void RaiseClicked() {
		System.EventHandler handler = ButtonClicked;
		if( null != handler) {
			handler (this, System.EventArgs.Empty);
		}
	}	
}
