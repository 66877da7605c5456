/*
 * Keeps a clip rectangle (center and size) and a softness value for portrait and for landscape. On
 * a layout change it writes the matching set into the UIPanel on the same object. saveNow copies
 * the panel's current clip settings back into a given record.
 */
using UnityEngine;

public class UISavedLayoutPanel : UISavedLayout {
  [System.Serializable]
  public class UISavedLayoutData
  {
    public bool saveNow;
    public Vector2 center = new Vector2(0,0);
    public Vector2 size = new Vector2(0,0);
    public Vector2 softness = new Vector2(0,0);
  }
  
  UISavedLayoutData currentLayout;
  public UISavedLayoutData portraitLayout;
  public UISavedLayoutData landscapeLayout;

  UIPanel panel;

  void Start()
  {
    panel = GetComponent<UIPanel>();
  }
    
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
    
    // OnEnable runs before Start, so the first Reposition can come before Start has fetched the
    // panel.
    if (panel == null)
    {
      panel = GetComponent<UIPanel>();
    }
    
    // clipRange packs the center into x,y and the size into z,w. For example, center (0,10) and
    // size (320,480) become (0,10,320,480).
    Vector4 newClipRect = new Vector4(currentLayout.center.x, currentLayout.center.y, currentLayout.size.x, currentLayout.size.y);
    panel.clipRange = newClipRect;
    panel.clipSoftness = currentLayout.softness;
  }
  
  void saveNow(UISavedLayoutData layout)
  {
    layout.saveNow = false;
    // Splits the packed clipRange back into center and size, mirroring how Reposition builds it.
    layout.center = new Vector2(panel.clipRange.x, panel.clipRange.y);
    layout.size = new Vector2(panel.clipRange.z, panel.clipRange.w);
    layout.softness = new Vector2(panel.clipSoftness.x, panel.clipSoftness.y);
  }
}
