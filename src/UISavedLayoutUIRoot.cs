/*
 * Sets UIRoot.manualHeight whenever the layout changes. It uses either a fixed height per
 * orientation or, when scaleToFitAspect is set, a height that adjustAspect computes from the
 * screen size, baseAspectRatio and the base heights.
 */
using UnityEngine;

[AddComponentMenu("UISavedLayouts/UI Saved Layout UIRoot")]
[ExecuteInEditMode]
[RequireComponent(typeof(UIRoot))]
public class UISavedLayoutUIRoot : UISavedLayout {
  UIRoot uiRoot;
  /// <summary>
  /// The ratio is stored as width and height, so (3,2) means 3:2 in landscape and is read as 2:3 in
  /// portrait.
  /// </summary>
  public Vector2 baseAspectRatio = new Vector2(3, 2);
  public int landscapeBaseHeight = 480;
  public int portraitBaseHeight = 480;
  public bool scaleToFitAspect = true;
  
  protected void Start()
  {
    uiRoot = gameObject.GetComponent<UIRoot>();
  }
    
  protected void Update()
  {
  }
  
  protected override void Reposition(UISavedLayoutType layout) { 
    base.Reposition(layout);
    
    if (uiRoot == null) {
        uiRoot = gameObject.GetComponent<UIRoot>();
    }
    
    // The scaling branch ignores the layout argument and chooses landscape or portrait from the
    // current screen size instead.
    if (uiRoot != null && scaleToFitAspect) 
    {
      adjustAspect();
    }
    else if (uiRoot != null && !scaleToFitAspect)
    {
      if (layout == UISavedLayoutType.Landscape)
      {
        uiRoot.manualHeight = landscapeBaseHeight;
      }
      else
      {
        uiRoot.manualHeight = portraitBaseHeight;
      }
    }
  }
  
  /// <summary>
  /// The height grows only when the screen is narrower than the base aspect. Examples with base 3:2
  /// and 480: 1024x768 gives 3/1024 ÷ 2/768 × 480 = 540; 1136x640 keeps 480; 768x1024 keeps 480;
  /// 640x1136 gives 2/640 ÷ 3/1136 × 480 = 568. A square screen takes the portrait branch.
  /// </summary>
  private void adjustAspect()
    {
        float screenWidth = Screen.width;
        float screenHeight = Screen.height;
        float scale = 0;

        if (Screen.width > Screen.height)
        {
            //Landscape
            if ((screenHeight / screenWidth) > (baseAspectRatio.y / baseAspectRatio.x))
            {
                //Bias vert to fit narrow aspects
                scale = baseAspectRatio.x / Screen.width / (baseAspectRatio.y / Screen.height) * landscapeBaseHeight;
            }
            else
            {
                //Bias horiz. to fit wide aspects
                scale = landscapeBaseHeight;
            }
        }
        else
        {
            //Portrait
            if ((screenWidth / screenHeight) > (baseAspectRatio.y / baseAspectRatio.x))
            {
                scale = portraitBaseHeight;
            }
            else
            {
                scale = (baseAspectRatio.y / Screen.width) / (baseAspectRatio.x / Screen.height) * portraitBaseHeight;
            }
        }

        // The cast truncates, so 540.9 would become 540.
        uiRoot.manualHeight = (int)scale;
    }
}
