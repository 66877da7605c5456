/*
 * Moves this object under portraitParent or landscapeParent to match the layout. When
 * SendRepositionMessage is set, it asks a UITable on the new parent to lay out its children again.
 */
using UnityEngine;

[AddComponentMenu("UISavedLayouts/UI Saved Layout Parent")]
[ExecuteInEditMode]
public class UISavedLayoutParent : UISavedLayout {

  public Transform portraitParent;
  public Transform landscapeParent;
  public bool SendRepositionMessage = false;

  
  void Update()
  {
  }
  
  protected override void Reposition(UISavedLayoutType layout) { 
    base.Reposition(layout);

  if (layout == UISavedLayoutType.Portrait) {
    this.transform.parent = portraitParent;
  } else {
    this.transform.parent = landscapeParent;
  }
// An unassigned parent field puts the object at the scene root, so no table lookup is attempted.
if (SendRepositionMessage && this.transform.parent != null) {
   UITable table = this.transform.parent.GetComponent<UITable>();
   if (table != null) {
     table.Reposition();
   } 
}
  }
  
  
}
