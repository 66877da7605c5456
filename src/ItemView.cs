/*
 * Base for store item views: subclasses override PlayPresetEffect and PlayerCollected, and panel
 * finds the enclosing UIPanel.
 */
using UnityEngine;

public class ItemView : MonoBehaviour
{
	
	[HideInInspector]
	private UIPanel _panel;
	public UIPanel panel
	{
		get
		{
			// Re-queried on each read, first on this object and then its parents; null after
			// logging an error.
			_panel = this.gameObject.GetComponent<UIPanel>();
			if (_panel == null)
			{
				_panel = NGUITools.FindInParents<UIPanel>(this.gameObject);
				if (_panel == null)
				{
					Debug.LogError("Could not find ItemView " + this.gameObject.name + "'s panel!");
				}
			}
			return _panel;
		}
	}
	
	void Awake ()
	{
	
	}

	public virtual void PlayPresetEffect(int packageNumber)
	{
	}
	
	public virtual void PlayerCollected()
	{
	}
	
	public class SendCollectedEvent
	{
		public GameObject target;
		public string functionName = "PlayerCollected";
	}
}
