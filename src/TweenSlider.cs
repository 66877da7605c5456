/*
 * Animates the sibling UISlider from start to final over time with iTween.ValueTo, using the
 * inspector's easing and time-scale settings.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(UISlider))]
public class TweenSlider : MonoBehaviour {
	
	public bool ignoreTimeScale = false;
	public iTween.EaseType easeType = iTween.EaseType.easeInExpo;
	
	private UISlider _Slider;
	private UISlider Slider
	{
		get{
			if (null == _Slider)
			{
				_Slider = this.gameObject.GetComponent<UISlider>();
			}
			return _Slider;
		}
	}
	
	public void DoTweenSlider(float start, float final, float time)
	{
		float a = 0;		
		
		Hashtable ht = new Hashtable();	
		
		ht.Add("from", start);
		ht.Add("to", final);
		ht.Add("time", time);
		ht.Add("easetype", easeType);
		ht.Add("ignoretimescale",ignoreTimeScale);
		// iTween calls UpdateTotalSpent on this object with each interpolated value.
		ht.Add("onupdate","UpdateTotalSpent");
		ht.Add("onupdateparams",a);
		ht.Add("oncomplete","OnComplete");				
		iTween.ValueTo(this.gameObject, ht);	
	}
	
	void OnComplete()
	{
		iTween.Stop(this.gameObject);
	}
	
	void UpdateTotalSpent(float val)
	{
		// Values below 0.01 are raised to 0.01, so a tween to 0 leaves the slider at 0.01.
		this.Slider.sliderValue = Mathf.Max(val, 0.01f);
	}
}
