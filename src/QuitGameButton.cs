/*
 * Logs a quit click and an exit event, flushes Amplitude so queued events are sent, then quits the
 * application.
 */
using UnityEngine;
using pririto.storage;

public class QuitGameButton : MonoBehaviour 
{
	public QuitGameButton()
	{
	}

	public void OnClick()
	{
		App.Tracker.track(Events.GAMEPLAY_QUIT_BUTTON_YES, "YesButtonClicked", null);
		OnQuitGamePressed();
	}

	public void OnQuitGamePressed()
	{
		App.Tracker.track(Events.GAMEPLAY_EXIT_APP, "QuitApp", null);
		Amplitude.Instance.flush();
		Application.Quit();			
	}
}
