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
        // Only ANDROID entries act: they set this object's active state to setToValue. The other
        // platforms do nothing.
        foreach (Platform p in platformsToDisable)
        {   
            switch(p)
            {
                case Platform.IOS:
                    break;
                case Platform.ANDROID:
                    NGUITools.SetActive(this.gameObject, setToValue);
                    break;
                case Platform.KINDLE:
                    break;
                case Platform.DESKTOP:
                    break;
            }

            
        }
    }

	
	// Update is called once per frame
	void Update () {
	
	}
}
