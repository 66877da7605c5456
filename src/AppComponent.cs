// INITIAL SETUP ///////////////////
public class AppComponent
{
    protected string GAME_OBJECT_NAME;
    protected string gameName;
    protected string componentName;
    /// <summary>
    /// Registering in the constructor is what adds a component to App's broadcasts, so App's
    /// component list must already exist, as awakeApp ensures.
    /// </summary>
    public AppComponent(string gameName, string gameObjectName)
    {
        this.gameName = gameName;
        GAME_OBJECT_NAME = gameObjectName;

        // Subclass constructors overwrite this after the base runs, so Log prefixes messages with
        // the subclass name.
        componentName = "AppComponent";
        App.AddComponent(this);
    } ///////////////////////////////
    
    // this component called after data have been read and classses created
    public virtual void onStartUpdate () {
        
    }
    
    public virtual void onStartApp () {
        
    }
    
    public virtual void onInitialServerUpdate () {
        
    }
    
    public virtual void onServerUpdate () {
        
    }
    
    protected void Log (string message) {
        UnityEngine.Debug.Log (componentName + ": " + message);
    }
}
