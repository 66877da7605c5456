
/// <summary>
/// Leaderboard component whose start hook consults the overridable ShouldInitializeLeaderboards
/// flag, which defaults to true, and returns early when a subclass turns it off.
/// </summary>
public class NativeLeaderboardsComponent : AppComponent {
    public NativeLeaderboardsComponent (string gameName, string gameObjectName) : base (gameName, gameObjectName) {
        componentName = "NativeLeaderboardsComponent";
    }

    public override void onStartApp () {
        if (!ShouldInitializeLeaderboards) {
            return;
        }
    }
    
    public virtual bool ShouldInitializeLeaderboards
    {
        get { return true; }
    }
}
