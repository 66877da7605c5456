/*
 * Animates a UILabel counting from startValue to targetValue with iTween each time the object is
 * enabled, after waiting startDelay seconds. iTween sends each interpolated value to
 * UpdateCoinLabel, which writes it with the prefix, number format and suffix.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CountUpLabel : MonoBehaviour
{
	public UILabel  uiLabel;

	public float countDuration = 2.0f;
	public float startDelay;
	public float startValue;
	public float targetValue;
	public string prefixString = string.Empty;
	public string formatString = "#,##0.00";
	public string suffixString = string.Empty;
	public iTween.EaseType easeType = iTween.EaseType.easeInOutExpo;
	public bool disableAfterFinished;


	void Start()
	{
		// Replaces any label assigned in the inspector with the one on this object, adding a
		// UILabel if it has none.
		uiLabel = this.gameObject.GetComponent<UILabel>();
		if (uiLabel == null)
			uiLabel = this.gameObject.AddComponent<UILabel>();
	}

	void Update()
	{

	}
 
	public IEnumerator SetText (float val)
	{	
		yield return new WaitForSeconds(startDelay);
		LabelScoreCounter (val);
	}

	void UpdateCoinLabel(float value)
	{
		// With the default format, 1234.5 is written as 1,234.50 between the prefix and suffix.
		uiLabel.text =  prefixString + value.ToString( formatString ) + suffixString;
	}
 
	void LabelScoreCounter (float targetValue)
	{ 
		// Create a Hashtable and fill it with your given values to pass them to iTween. 
		//http://www.pixelplacement.com/itween/documentation.php
		Hashtable args = new Hashtable(); 
		// The tween runs from startValue to the passed target; onupdatetarget and onupdate make
		// iTween call UpdateCoinLabel on this object with every step.
		args.Add("from", startValue); 
		args.Add("to", targetValue); 
		args.Add("onupdatetarget", gameObject);
		args.Add("onupdateparams", startValue);
		args.Add("onupdate", "UpdateCoinLabel");
		args.Add("time", countDuration); 
		args.Add("EaseType", easeType);       

		iTween.ValueTo(gameObject, args);
	}

	public void OnEnable()
	{
		StartCoroutine (SetText (targetValue));
	}
}
