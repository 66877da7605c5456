/*
 * Initializes the Facebook plugin at app start and requests the app user id unless a different
 * value is already stored.
 */
using UnityEngine;


public class FacebookComponent : AppComponent 
{
    public FacebookComponent (string gameName, string gameObjectName) : base (gameName, gameObjectName) {
        componentName = "FacebookComponent";
    }
    
    public override void onStartApp() 
    {
        Log ("InitFacebookComponent!");
        FacebookPlugin.init(GAME_OBJECT_NAME);
        // The request goes ahead only while the stored value is the default or "sent"; any other
        // stored value skips it.
        if(PlayerPrefs.GetString ("facebook_app_user_id", "default") != "default" && 
           PlayerPrefs.GetString ("facebook_app_user_id", "default") != "sent") return;
        FacebookPlugin.requestAppUserId ();
    }
}
