/*
 * Switches the NGUI root between a letterboxed and a default manual height based on the screen
 * aspect ratio. Update checks every frame but recomputes only when the screen size changes.
 */
using UnityEngine;

[RequireComponent(typeof(UIRoot))]
public class AspectRatioManager : MonoBehaviour {
	private UIRoot uiRoot;
	public UIPanel letterBoxPanel;
	public int letterBoxedUIRootHeight = 540;
	private int defaultUIRootHeight = 480;
	public float letterBoxCutoffRatio = 1.49f;
	public float aspectRatio = 1.333333f; 
	private int lastScreenSizeX = 0;
	private int lastScreenSizeY = 0;
	static bool letterBoxed = false;

	// Use this for initialization
	void Start () 
	{
		uiRoot = gameObject.GetComponent<UIRoot>();
		// The height set on the UIRoot in the inspector is saved as the non-letterboxed value
		// before SetAspect can overwrite it.
		defaultUIRootHeight = uiRoot.manualHeight;
		SetAspect();
	}
	
	void SetAspect () 
	{		
		aspectRatio = Screen.width/(float)Screen.height;
		lastScreenSizeX = Screen.width;
		lastScreenSizeY = Screen.height;
		
		print("Aspect ratio: " + aspectRatio);
		// With the defaults, a 1024x768 screen gives 1.333, which is below the 1.49 cutoff, so the
		// root uses height 540.
		if(aspectRatio < letterBoxCutoffRatio)
		{
			letterBoxed = true;
			if(letterBoxPanel != null)
			{
				NGUITools.SetActive(letterBoxPanel.gameObject, true);
			}
			uiRoot.manualHeight = letterBoxedUIRootHeight;
		}
		else
		{
			letterBoxed = false;
			if(letterBoxPanel != null)
			{
				NGUITools.SetActive(letterBoxPanel.gameObject, false);
			}
			uiRoot.manualHeight = defaultUIRootHeight;
		}
	}
	
	void Update()
	{
		if(lastScreenSizeX != Screen.width || lastScreenSizeY != Screen.height)
		{
			SetAspect();
		}
	}
}
