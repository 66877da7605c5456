using UnityEngine;

public class DisableObjectOnPlatform : MonoBehaviour {

    public enum Platform{
        IOS = 0,
        KINDLE = 1,
        ANDROID = 2,
        DESKTOP = 3,
    }

    public Platform[] platformsToDisable;
    public bool setToValue;

    void Start () {
    }

    void OnEnable()
    {
        // An entry for the platform the app runs on sets this object's active state to setToValue.
        // A Kindle build is an Android one, so ANDROID entries act there too; DESKTOP is any other
        // platform, the editor included.
        RuntimePlatform platform = Application.platform;
        foreach (Platform p in platformsToDisable)
        {   
            switch(p)
            {
                case Platform.IOS:
                    if (platform == RuntimePlatform.IPhonePlayer) NGUITools.SetActive(this.gameObject, setToValue);
                    break;
                case Platform.ANDROID:
                    if (platform == RuntimePlatform.Android) NGUITools.SetActive(this.gameObject, setToValue);
                    break;
                case Platform.KINDLE:
                    if (platform == RuntimePlatform.Android && App.Config.Free_Android.androidPlatform == "kindle") NGUITools.SetActive(this.gameObject, setToValue);
                    break;
                case Platform.DESKTOP:
                    if (platform != RuntimePlatform.IPhonePlayer && platform != RuntimePlatform.Android) NGUITools.SetActive(this.gameObject, setToValue);
                    break;
            }

            
        }
    }

	
	// Update is called once per frame
	void Update () {
	
	}
}
