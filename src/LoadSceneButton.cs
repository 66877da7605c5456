using UnityEngine;

public class LoadSceneButton : MonoBehaviour {
	
	public string sceneName = string.Empty;
	public float delay = 0.1f;
	
	public void OnClick() 
	{
		// if this button is enabled and clicked, prepare to load the scene
		if (this.enabled)
		{
			CancelInvoke();
			Invoke("LoadScene", delay);
		}
	}
	
	private void LoadScene() 
	{
		// Unused assets are released before the next scene loads.
		Resources.UnloadUnusedAssets();
		Application.LoadLevel(sceneName);
	}
}
