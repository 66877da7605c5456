using UnityEngine;

/**
 * Used in isolation, this component binds the data value exposed by the data handler for the given key to a label on screen
 * 
 * Usage note: 
 * 
 * index is the index passed to the data handler, if any
 * constantRefresh refreshes the label every frameSkipper frames
 **/
public class DefaultDataBind : MonoBehaviour
{
    public string key, index, innerIndex;
	public bool constantRefresh = false;
	private UILabel label;
	public DefaultDataBind(){
		
	}
	//on enable to capture valeus only when visible
	private void OnEnable()
	{
		// Requires a UILabel on the same GameObject. Values are read each time the object is
		// enabled, so hidden labels are not updated.
		label = gameObject.GetComponent<UILabel>();
		if(App.DataHandler != null)
			label.text = App.DataHandler.getDataForKey(key,index,innerIndex);
	} 

	private int currentFrame = 0;
	private int frameSkipper = 30;

	void Update(){
		if(constantRefresh){
			currentFrame++;
			// Refreshes once every frameSkipper frames, which is 30. The counter is reset after
			// each refresh.
			if(currentFrame%frameSkipper == 0 && App.DataHandler != null){
				label.text = App.DataHandler.getDataForKey(key,index,innerIndex);
				currentFrame = 0;
			}
		}
	}


    
      
}
