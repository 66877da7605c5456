/*
 * Popup that shows a message and a button label and opens the stored URL when its button is
 * pressed, then hides itself. The instance is fetched lazily from ConnectionlessPopupManager, and
 * Show does nothing when none is returned.
 */
using UnityEngine;


public class UpdateAppPrompt : MonoBehaviour
{	
	[SerializeField] protected UILabel message;
	[SerializeField] protected UILabel clickButton;
    private string Url = string.Empty;
	
	private static UpdateAppPrompt _Instance = null;
	public static UpdateAppPrompt Instance
	{
		get
		{
			if( null == _Instance )
			{
				_Instance = ConnectionlessPopupManager.GetWindow<UpdateAppPrompt>();
			}
			return _Instance;
		}
	}
	
	public static void Show(string message, string button, string url)
	{
		if( null == Instance )
		{
			return;
		}
        // The URL is stored before the popup is activated, so updateClicked opens the URL from the
        // latest Show call.
        Instance.Url = url;
        Instance.message.text = message;
        Instance.clickButton.text = button;
		NGUITools.SetActive(Instance.gameObject, true);
	}

    public void updateClicked()
    {
        // Opens the URL through Unity's Application.OpenURL and then deactivates the popup object.
        Application.OpenURL(Url);
        NGUITools.SetActive(Instance.gameObject, false);
        return;
    }
}
