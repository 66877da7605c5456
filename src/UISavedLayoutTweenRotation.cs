/*
 * On each layout change, copies the portrait or landscape from/to Euler angles into the
 * TweenRotation on this object. saveNow reads the tween's current from/to values back into a given
 * record.
 */
using UnityEngine;

[AddComponentMenu("UISavedLayouts/UI Saved Layout Tween Rotation")]
[ExecuteInEditMode]
public class UISavedLayoutTweenRotation : UISavedLayout {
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
    // There is no RequireComponent here, so the TweenRotation must be added by hand. It is looked
    // up on every change.
    TweenRotation tween = gameObject.GetComponent<TweenRotation>();
    tween.to = currentLayout.to;
    tween.from = currentLayout.from;
  }
  
  void saveNow(UISavedLayoutData layout)
  {
    // Clears the flag so that each capture is a single copy of the tween's current values.
    layout.saveNow = false;
    layout.to = gameObject.GetComponent<TweenRotation>().to;
    layout.from = gameObject.GetComponent<TweenRotation>().from;
  }
}
