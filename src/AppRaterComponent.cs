/*
 * Starts the app-rating prompt when the app starts and shows the update prompt after each server
 * update, with rating and prompt settings exposed as virtual properties for game-specific
 * subclasses.
 */
using pririto.plugins;
using pririto.storage;

public class AppRaterComponent : AppComponent {
    public AppRaterComponent (string gameName, string gameObjectName) : base (gameName, gameObjectName) {
        componentName = "AppRaterComponent";
    }

	public override void onStartApp () {
        Log ("ShowAppRater!");
		string marketUrl = App.Config.Key ("marketUrl");
		int rewardCredits = CreditsForRating;

        // The name shown is the game name with " HD" appended, e.g. "Video Poker" becomes "Video
        // Poker HD".
        string appName = gameName + " HD";
		int daysUntilPrompt = DaysUntilPrompt;
		int launchesUntilPrompt = LaunchesUntilPrompt;
       
	    // With the defaults the plugin gets 500 reward credits, 1 day and 2 launches before
	    // prompting.
	    AppRaterPlugin.init (appName, marketUrl, daysUntilPrompt, launchesUntilPrompt, rewardCredits, GAME_OBJECT_NAME);
        AppRaterPlugin.show ();
    }

    public override void onInitialServerUpdate ()
    {
        ShowUpdatePrompt();
    }

    public override void onServerUpdate ()
    {
        ShowUpdatePrompt();
    }

    // Show the update dialog.
    void ShowUpdatePrompt()
    {
        // Both server callbacks come here, so an empty JsonDictionary is passed unless a subclass
        // overrides UpdatePromptConfig.
        UpdatePrompt.Init(UpdatePromptConfig);
    }

    public virtual JsonDictionary UpdatePromptConfig
    {
        get
        {
            return new JsonDictionary();
        }
    }

    public virtual int CreditsForRating
    {
        get { return 500; }
    }

    public virtual int DaysUntilPrompt
    {
        get { return 1; }
    }

    public virtual int LaunchesUntilPrompt
    {
        get { return 2; }
    }
}
