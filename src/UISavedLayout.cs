/*
 * Base component for settings that differ between layouts. In Awake it subscribes to the manager's
 * OnLayoutChanged event. On its first enable, or when the manager's layout differs from the one
 * last applied, it calls Reposition with the manager's current layout. Subclasses override
 * Reposition and call the base so that currentLayoutType records what was applied.
 */
using UnityEngine;

// Main class for UISavedLayouts
[AddComponentMenu("UISavedLayouts/Internal/UI Saved Layout (Base Class)")]
[ExecuteInEditMode]
public class UISavedLayout : MonoBehaviour {

  bool firstEnable = true;
  UISavedLayoutsManager manager;
    protected UISavedLayoutType currentLayoutType;
  

  protected virtual void Awake() {
    if (UISavedLayoutsManager.Instance == null ) { 
      if(!Application.isEditor) {
        Destroy(this);
     }
      return;
    }
    manager = UISavedLayoutsManager.Instance;
    manager.OnLayoutChanged += OnLayoutChanged;
  }

  protected virtual void OnDestroy() {
    // Unsubscribes so the manager's event doesn't keep calling a destroyed component.
    if (manager != null) manager.OnLayoutChanged -= OnLayoutChanged;
  }
  
  protected virtual void OnEnable() {
    if (firstEnable) {
      if (UISavedLayoutsManager.Instance == null && !Application.isEditor) {
        DestroyImmediate(this);
        return;
      }
      OnLayoutChanged();
      firstEnable = false;
    } else if (currentLayoutType != UISavedLayoutsManager.Instance.currentLayoutType){
      OnLayoutChanged();
    }
  }

  public virtual void OnLayoutChanged() {
    Reposition(UISavedLayoutsManager.Instance.currentLayoutType);
  }
  
  protected virtual void Reposition(UISavedLayoutType layout) {
    currentLayoutType = layout;
  }
}
