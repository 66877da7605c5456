/*
 * Writes the stored local position, rotation (in Euler degrees) and scale for the current layout
 * onto this transform. saveNow captures the present local transform into a given record.
 */
using UnityEngine;

[AddComponentMenu("UISavedLayouts/UI Saved Layout Transform")]
[ExecuteInEditMode]
public class UISavedLayoutTransform : UISavedLayout {
  [System.Serializable]
  public class UISavedLayoutData
  {
    public bool saveNow;
    public Vector3 position;
    public Vector3 rotation;
    /// <summary>
    /// Unlike position and rotation, scale defaults to (1,1,1), so a record with untouched scale
    /// doesn't shrink the object to nothing.
    /// </summary>
    public Vector3 scale = new Vector3(1f, 1f, 1f);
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
    transform.localPosition = currentLayout.position;
    // Rotation is stored as Euler degrees and converted back to a quaternion here.
    transform.localRotation = Quaternion.Euler(currentLayout.rotation);
    transform.localScale = currentLayout.scale;
  }
  
  void saveNow(UISavedLayoutData layout)
  {
    layout.saveNow = false;
    layout.position = transform.localPosition;
    // Euler angles come back in the 0 to 360 range, so -90 is saved as 270, which Quaternion.Euler
    // maps to the same orientation.
    layout.rotation = transform.localRotation.eulerAngles;
    layout.scale = transform.localScale;
  }
}
