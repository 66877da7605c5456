using UnityEngine;

public class GenericMessageScript : MonoBehaviour {
	
	[SerializeField] private GameObject eventReceiver;
	[SerializeField] private string methodName = string.Empty;
	[SerializeField] private string argumentValue;
	
	[SerializeField] private bool argumentIsInt;
	[SerializeField] private bool argumentIsFloat;
	
	[SerializeField] private SendMessageOptions messageOptions = SendMessageOptions.DontRequireReceiver;
	
	private int iparse = -1;
	private float fparse;
	
	public void Fire() {
		
		// Both flags may be set, in which case the method receives two messages, float first. On a
		// failed parse the value is 0. With neither flag the value goes as it is, as text.
		if ( !argumentIsFloat && !argumentIsInt ) {
			eventReceiver.SendMessage(methodName,argumentValue,messageOptions);
		}
		
		if ( argumentIsFloat ) {
			float.TryParse(argumentValue,out fparse);
			Debug.Log(fparse);
			eventReceiver.SendMessage(methodName,fparse,messageOptions);
		}
		
		if ( argumentIsInt ) {
			int.TryParse(argumentValue,out iparse);
			Debug.Log(iparse);
			eventReceiver.SendMessage(methodName,iparse,messageOptions);
		}
	}
}
