/*
 * On each layout change, copies the portrait or landscape from/to scales into the TweenScale on
 * this object. saveNow reads the tween's current values back into a given record.
 */
using UnityEngine;

[AddComponentMenu("UISavedLayouts/UI Saved Layout Tween Scale")]
[ExecuteInEditMode]
public class UISavedLayoutTweenScale : UISavedLayout {
  [System.Serializable]
  public class UISavedLayoutData
  {
    public bool saveNow;
    public Vector3 from;
    public Vector3 to;
  }
  
  UISavedLayoutData currentLayout;
  public UISavedLayoutData portraitLayout;
  public UISavedLayoutData landscapeLayout;
  
  
  protected void Update()
  {
  }
  
  protected override void Reposition(UISavedLayoutType layout) { 
    base.Reposition(layout);
    
    if (layout == UISavedLayoutType.Portrait)
    {
      currentLayout = portraitLayout;
    }
    else
    {
      currentLayout = landscapeLayout;
    }
    // There is no RequireComponent here, so a TweenScale must already be on the object. It is
    // looked up on each change.
    TweenScale tween = gameObject.GetComponent<TweenScale>();
    tween.to = currentLayout.to;
    tween.from = currentLayout.from;
  }
  
  void saveNow(UISavedLayoutData layout)
  {
    layout.saveNow = false;
    layout.to = gameObject.GetComponent<TweenScale>().to;
    layout.from = gameObject.GetComponent<TweenScale>().from;
  }
}
