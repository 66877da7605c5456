/*
 * Initializes the local notifications plugin with the game name when the app starts, passing true
 * as its second argument.
 */
using pririto.plugins;


public class LocalNotificationsComponent : AppComponent {
    public LocalNotificationsComponent (string gameName, string gameObjectName) : base (gameName, gameObjectName) {
        componentName = "LocalNotificationsComponent";
    }

    public override void onStartApp () {
        Log ("clearNotifications!");
        LocalNotificationsPlugin.Initialize (gameName, true);

    }
}
