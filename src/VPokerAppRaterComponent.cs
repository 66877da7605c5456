/*
 * Specializes the app rater so the update prompt uses the configuration from the knobs data
 * reached through VPokerApp.Data instead of an empty dictionary.
 */
using pririto.storage;

public class VPokerAppRaterComponent : AppRaterComponent
{

    public VPokerAppRaterComponent(string gameName, string gameObjectName) : base(gameName, gameObjectName)
    {
        componentName = "VPokerAppRaterComponent";
    }

    override public JsonDictionary UpdatePromptConfig
    {
        get
        {
            return VPokerApp.Data.getKnobs().getUpdatePromptConfiguration();
        }
    }
}
