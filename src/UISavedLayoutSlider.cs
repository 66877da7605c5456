/*
 * Switches the UISlider's fullSize between the portrait size and the landscape size whenever the
 * layout changes.
 */
using UnityEngine;

[RequireComponent(typeof(UISlider))]
[ExecuteInEditMode]
[AddComponentMenu("UISavedLayouts/UI Saved Layout Slider")]

public class UISavedLayoutSlider : UISavedLayout {
  
  public Vector2 portraitFullSize = new Vector2(0,0);
  public Vector2 landscapeFullSize = new Vector2(0,0);
  public bool SendRepositionMessage = false;
  UISlider slider;
  
  void Update()
  {
  }
  
  protected override void Reposition(UISavedLayoutType layout) { 
    // The slider is looked up lazily because no Awake or Start fetches it. RequireComponent keeps
    // one on the object.
    if (slider == null)
    {
      slider = gameObject.GetComponent<UISlider>();
    }
print ("I'm working slider");

    base.Reposition(layout);
    
    if (layout == UISavedLayoutType.Portrait)
    {
      slider.fullSize = portraitFullSize;
    }
    else
    {
      slider.fullSize = landscapeFullSize;
    }
  }
}
