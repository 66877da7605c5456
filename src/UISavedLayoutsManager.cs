/*
 * Singleton that decides the current layout and notifies UISavedLayout components. During play,
 * each frame checks whether the screen size changed. If it did, the layout becomes Landscape when
 * the screen is wider than tall and Portrait otherwise, subscribers are notified, and the listed
 * panels are refreshed. Outside play mode in the editor, it watches currentLayoutType for
 * inspector edits and calls OnLayoutChanged directly on every UISavedLayout it finds.
 */
using UnityEngine;

[AddComponentMenu("UISavedLayouts/UI Saved Layouts Manager")]
[ExecuteInEditMode]

public class UISavedLayoutsManager : MonoBehaviour {

	// Event Handler Delegate
	public delegate void OnLayoutChangedEvent();

	// Event Handler
	public event OnLayoutChangedEvent OnLayoutChanged;

  public UIPanel[] PanelsToRefresh = new UIPanel[0];
  public UISavedLayoutType currentLayoutType;
  public bool isTablet = true;
  
  UISavedLayoutType lastLayoutType;
  int numberOfLayouts = 0;
  /// <summary>
  /// Both sizes start at 0, so the first play-mode check always sees a change and applies a layout.
  /// </summary>
  int lastScreenSizeX = 0;
  int lastScreenSizeY = 0;
  
  static private UISavedLayoutsManager instance = null;
  /// <summary>
  /// Looks for an existing manager in the scene and creates a new GameObject with one if none is
  /// found, so callers always receive a manager.
  /// </summary>
  static public UISavedLayoutsManager Instance
  {
    get
    {
      if (instance == null)
      {
        instance = FindObjectOfType(typeof(UISavedLayoutsManager)) as UISavedLayoutsManager;
      }
      
      if (instance == null)
      {
        GameObject obj = new GameObject();
        obj.name = "UISavedLayoutsManager";
        instance = obj.AddComponent(typeof(UISavedLayoutsManager)) as UISavedLayoutsManager;
      }
      
      return instance;
    }
  }
  
  private UISavedLayoutsManager() {}

  void Awake()
  {
    numberOfLayouts = System.Enum.GetNames(typeof(UISavedLayoutType)).Length;
    // lastLayoutType is set to differ from currentLayoutType: it takes the next enum value,
    // wrapping to Landscape past the last. As a result, the first editor-mode check detects a
    // change and applies the layout.
    lastLayoutType = currentLayoutType + 1;
    if (lastLayoutType >= (UISavedLayoutType)numberOfLayouts)
    {
      lastLayoutType = UISavedLayoutType.Landscape;
    }
  }
  
  void Start()
  {
    CheckAspect();
  }
  
  void ApplyAspect()
  {
    lastScreenSizeX = Screen.width;
    lastScreenSizeY = Screen.height;
      // Any screen that is not wider than tall, including a square one, counts as Portrait.
      if (Screen.width > Screen.height)
      {
        currentLayoutType = UISavedLayoutType.Landscape;
      }
      else if (Screen.height >= Screen.width)
      {
        currentLayoutType = UISavedLayoutType.Portrait;
      }

  }
  
  void CheckAspect()
  {
    if (Application.isPlaying)
    {
      if (lastScreenSizeX != Screen.width || lastScreenSizeY != Screen.height)
      {
        // The new layout is stored before the event fires, so subscribers reading
        // currentLayoutType get it. Panels are refreshed after the components have been
        // repositioned.
        ApplyAspect();
        RaiseOnLayoutChanged();
        RefreshPanels();
      }
    }
    else
    {
      if (lastLayoutType != currentLayoutType)
      {
        UpdateLayoutInEditor();
      }
    }
  }
  
  void Update()
  {
    CheckAspect();
  }
  
  void UpdateLayoutInEditor()
  {
    lastLayoutType = currentLayoutType;
    // FindObjectsOfType returns only active objects. Inactive components catch up through their
    // own OnEnable check.
    UISavedLayout[] savedLayouts = FindObjectsOfType(typeof(UISavedLayout)) as UISavedLayout[];
    foreach(UISavedLayout savedLayout in savedLayouts)
    {
      savedLayout.OnLayoutChanged();
    }
  }
  
  void RaiseOnLayoutChanged()
  {
	  // With no subscribers, lastLayoutType stays unchanged and an error is logged instead.
	  if (OnLayoutChanged != null)
    {
    lastLayoutType = currentLayoutType;
	    OnLayoutChanged();
	  }
    else
    {
      Debug.LogError("No subscribers!");
    }
  }
  
  public void ToggleLayouts()
  {
    // Steps through the enum in declaration order and wraps back to Landscape after the last
    // value. During play, this holds until the next screen-size change overrides it.
    currentLayoutType = currentLayoutType + 1;
    if (currentLayoutType >= (UISavedLayoutType)numberOfLayouts)
    {
      currentLayoutType = UISavedLayoutType.Landscape;
    }
    RaiseOnLayoutChanged();
  }
  
  public void SetLayout(UISavedLayoutType currentLayoutType)
  {
    this.currentLayoutType = currentLayoutType;
    RaiseOnLayoutChanged();
  }
  
  
  public void RefreshPanels()
  {
    // An empty array skips the loop. Every entry must be assigned, because each one is refreshed.
    if (PanelsToRefresh.Length > 0)
    {
      foreach (UIPanel panel in PanelsToRefresh)
      {
        panel.Refresh();
      }
    }
  }
  
  void OnApplicationQuit()
  {
    // In the editor, leaving play mode reapplies currentLayoutType to every active component in
    // the scene.
    if (Application.isEditor) { UpdateLayoutInEditor(); }
  }
}
