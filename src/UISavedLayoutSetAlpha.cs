/*
 * Sets the alpha of a UIPanel on each layout change, or of a UIWidget when no panel is assigned,
 * using the portrait or landscape value.
 */
using UnityEngine;

[AddComponentMenu("UISavedLayouts/UI Saved Layout Set Alpha")]
[ExecuteInEditMode]
public class UISavedLayoutSetAlpha : UISavedLayout {
  [System.Serializable]
  public class UISavedLayoutData
  {
    /// <summary>
    /// Defaults to fully opaque.
    /// </summary>
    public float alpha = 1f;
  }
  
  public UIPanel panel;
  public UIWidget widget;
  UISavedLayoutData currentLayout;
  public UISavedLayoutData portraitLayout;
  public UISavedLayoutData landscapeLayout;
  
  protected override void Reposition(UISavedLayoutType layout) { 

    Debug.Log ("what???");
    base.Reposition(layout);
    
    if (layout == UISavedLayoutType.Portrait)
    {
      currentLayout = portraitLayout;
    }
    else
    {
      currentLayout = landscapeLayout;
    }
    
    Debug.Log ("here we go, yo .. currentLayout.alpha="+currentLayout.alpha);
    // The panel takes precedence. With both assigned only the panel changes, and with neither
    // assigned nothing changes.
    if (panel != null)
    {
      panel.alpha = currentLayout.alpha;
        Debug.Log ("panel .. currentLayout.alpha="+currentLayout.alpha);
    }
    else
    {
      if (widget != null)
      {
        widget.alpha = currentLayout.alpha;
      }
    }
  }
}
