/*
 * Shows or hides a debug object on each "OnDoubleClick" message and shows or hides the FPS panel
 * on request. If AllowedDevices.CompanyDevice returns false, this whole object is deactivated at
 * Start.
 */
using UnityEngine;
using pririto.storage;
public class DebugGameTriggerBox : MonoBehaviour 
{
	private bool showDebug;
	
	public GameObject debugObject;
	public GameObject FPSPanel;
	
	public void Start()
	{
		NGUITools.SetActive(debugObject, false);
		
		if (!AllowedDevices.CompanyDevice())
		{
			NGUITools.SetActive(gameObject, false);
		}
	}
	
	public void OnDoubleClick()
	{
		showDebug = !showDebug;
		
		NGUITools.SetActive(debugObject, showDebug);
	}
	
	public void ShowFPS()
	{
		NGUITools.SetActive(FPSPanel, true);
	}
	
	public void HideFPS()
	{
		NGUITools.SetActive(FPSPanel, false);
	}
}
