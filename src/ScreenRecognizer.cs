/*
 * Measures the screen diagonal in inches at Awake to decide whether the device counts as a tablet,
 * and exposes the result through the static isTablet. On its first Update it sets the screen to
 * auto-rotation, allows all four orientations and selects the landscape saved layout. On the next
 * frame it disables itself. The tablet flag is static, so the last instance to wake sets it for
 * every caller.
 */
using UnityEngine;

public class ScreenRecognizer : MonoBehaviour {

	public enum Orientation {PORTRAIT, LANDSCAPE, BOTH, IPHONE, IPAD}
	
	public Orientation phoneOrientation;
	public Orientation tabletOrientation = Orientation.LANDSCAPE;
	public float screenSizeMargin = 6;
	
	



	private bool initialized = false;
	private static bool mIsTablet = false;
	
	private bool isGameScene;


	void Awake() {

		mIsTablet = IsTablet(Screen.dpi);
		Debug.Log("screen orientation = " + Screen.orientation);
	}
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	   
	 
		void Update () {
			            
            // The first frame applies the orientation. The following frame sees initialized as
            // true and turns the component off, so Update stops running.
            if(!initialized)
            {
				YieldForceOrientation();
            }
			else
			{
				
				
				enabled = false;
			}
		}
	

	public static float DeviceScreenSize()
	{

		return CalculateScreenSize(Screen.dpi);
	}	

	
	/// <summary>
	///  is the current device a tablet?
	/// </summary>
	public static bool isTablet
	{
		get {
			return mIsTablet;
		}
	}

	/// <summary>
	///  dpi param is an parameter to make testing possible
	/// </summary>
	private static float CalculateScreenSize(float DPI)
	{
		float size = 0;
		if (DPI > 0)
		{
			float diagonalSize = Mathf.Sqrt(Screen.width * Screen.width + Screen.height * Screen.height);
			size = diagonalSize / DPI;
		}
		Debug.Log("Screen size calculated to be " + size);
		return size;
	}


	/// <summary>
	///  dpi param is an parameter to make testing possible
	/// </summary>
	private bool IsTablet(float DPI)
	{
		// Compares inches against screenSizeMargin, which is 6 by default. The 9.7-inch example
		// counts as a tablet, and an unknown dpi never does.
		mIsTablet = CalculateScreenSize(DPI) >= screenSizeMargin;

		Debug.Log("isTablet = " + mIsTablet);
		return mIsTablet;
	}


	
	/// <summary>
	/// Each branch sets the autorotate flags and a saved layout. IPHONE only enables the portrait
	/// flags and leaves the landscape ones as they were. IPAD has no branch and changes nothing.
	/// </summary>
	private void ControlAutoRotation(Orientation orientation){
		
		// Portrait
		if (orientation == Orientation.PORTRAIT) {
			Screen.autorotateToLandscapeLeft = false;
			Screen.autorotateToLandscapeRight = false;
			Screen.autorotateToPortrait = true;
			Screen.autorotateToPortraitUpsideDown = true;
			
			UISavedLayoutsManager.Instance.SetLayout(UISavedLayoutType.Portrait);
		}
		
		// Landscape
		if (orientation == Orientation.LANDSCAPE) {
			Screen.autorotateToLandscapeLeft = true;
			Screen.autorotateToLandscapeRight = true;
			Screen.autorotateToPortrait = false;
			Screen.autorotateToPortraitUpsideDown = false;
			
			UISavedLayoutsManager.Instance.SetLayout(UISavedLayoutType.Landscape);
		}
		
		// Both landscape and portrait
		if (orientation == Orientation.BOTH) {
			Screen.autorotateToLandscapeLeft = true;
			Screen.autorotateToLandscapeRight = true;
			Screen.autorotateToPortrait = true;
			Screen.autorotateToPortraitUpsideDown = true;
			
			UISavedLayoutsManager.Instance.SetLayout(UISavedLayoutType.Landscape);
		}
		
		// Portrait style for iPhone
		if (orientation == Orientation.IPHONE) {
			Screen.autorotateToPortrait = true;
			Screen.autorotateToPortraitUpsideDown = true;
			
			UISavedLayoutsManager.Instance.SetLayout(UISavedLayoutType.Landscape);
		}
	
	}
	private void YieldForceOrientation()
	{
		Screen.orientation = ScreenOrientation.AutoRotation;
		ControlAutoRotation(Orientation.BOTH);
		initialized = true;
	}
	
	

}
