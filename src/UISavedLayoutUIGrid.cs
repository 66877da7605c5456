/*
 * Applies the arrangement, items per line and cell size for the current layout to the UIGrid on
 * this object. When repositionOnLayoutChange is set, it also asks the grid to lay out its children
 * immediately.
 */
using UnityEngine;

[RequireComponent(typeof(UIGrid))]
[ExecuteInEditMode]
[AddComponentMenu("UISavedLayouts/UI Saved Layout UIGrid")]

public class UISavedLayoutUIGrid : UISavedLayout {
  [System.Serializable]
	public class UISavedLayoutUIGridData
  {
    public int maxPerLine;
    public UIGrid.Arrangement arrangement = UIGrid.Arrangement.Vertical;
    /// <summary>
    /// With the defaults, a new record gives 160 by 150 cells arranged vertically, and maxPerLine
    /// starts at 0.
    /// </summary>
    public int cellWidth = 160;
    public int cellHeight = 150;
    
  }
  
  UISavedLayoutUIGridData currentLayoutData;
  public UISavedLayoutUIGridData portraitLayoutData;
  public UISavedLayoutUIGridData landscapeLayoutData;
  UIGrid grid;
  public bool repositionOnLayoutChange = false;

  void Start()
  {
    grid = GetComponent<UIGrid>();
  }
  
  protected override void Reposition(UISavedLayoutType layout) { 
    base.Reposition(layout);
    
    if (layout == UISavedLayoutType.Portrait)
    {
      currentLayoutData = portraitLayoutData;
    }
    else
    {
      currentLayoutData = landscapeLayoutData;
    }
    
    // Reposition can run from OnEnable before Start, so the grid is fetched here if needed.
    if (grid == null)
    {
      grid = GetComponent<UIGrid>();
    }
    
    grid.arrangement = currentLayoutData.arrangement;
    grid.maxPerLine = currentLayoutData.maxPerLine;
    grid.cellWidth = currentLayoutData.cellWidth;
    grid.cellHeight = currentLayoutData.cellHeight;
    
    // When the flag is off, the new values are only stored on the grid and nothing is rearranged
    // at this point.
    if (repositionOnLayoutChange) {
	    grid.Reposition();
	  }
  }
}
