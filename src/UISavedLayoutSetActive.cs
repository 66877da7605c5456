/*
 * Activates or deactivates the target object using the portrait or landscape flag whenever a
 * layout is applied.
 */
using UnityEngine;
[AddComponentMenu("UISavedLayouts/UI Saved Layout SetActive")]
[ExecuteInEditMode]
public class UISavedLayoutSetActive : UISavedLayout {
  [System.Serializable]
  public class UISavedLayoutData
  {
    public bool activeState;
  }
  
  UISavedLayoutData currentLayout;
  public GameObject target;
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
    // Needs target and both records assigned. The flag is applied on every change, even when the
    // state already matches.
    target.SetActive(currentLayout.activeState);
  }
}
