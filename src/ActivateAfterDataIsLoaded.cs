/*
 * Waits for the OnDataReady notification, then activates every object in enableGameObject through
 * NGUITools, so none of them is shown before that notification arrives.
 */
using UnityEngine;

public class ActivateAfterDataIsLoaded : MonoBehaviour {
	public GameObject[] enableGameObject;
	// Use this for initialization
    void Awake()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "OnDataReady");        
    }
	
	void OnDataReady(Notification notification)
	{
		for(int i = 0; i < enableGameObject.Length; i++)
		{
			NGUITools.SetActive(enableGameObject[i], true);
		}
	}	
}
