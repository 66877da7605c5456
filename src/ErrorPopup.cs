using UnityEngine;


/// <summary>
/// A modal error message, a child of ConnectionlessPopupManager like UpdateAppPrompt.
/// </summary>
public class ErrorPopup : MonoBehaviour
{	
	[SerializeField] protected UILabel title;
	[SerializeField] protected UILabel message;
	
	private static ErrorPopup _Instance = null;
	public static ErrorPopup Instance
	{
		get
		{
			if( null == _Instance )
			{
				_Instance = ConnectionlessPopupManager.GetWindow<ErrorPopup>();
			}
			return _Instance;
		}
	}
	
	/// <summary>
	/// Does nothing if no popup window can be found; otherwise fills the labels and shows it.
	/// </summary>
	public static void ShowErrorPopup(string title, string message)
	{
		if( null == Instance )
		{
			return;
		}
		Instance.title.text = title;
		Instance.message.text = message;
		NGUITools.SetActive(Instance.gameObject, true);
	}

	/// <summary>
	/// The OK button: hides the popup.
	/// </summary>
	public void okClicked()
	{
		NGUITools.SetActive(gameObject, false);
	}
}
