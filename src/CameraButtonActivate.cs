/*
 * Handles a click by either activating the CameraOperator's GameObject, whose OnEnable then
 * isolates its camera, or calling TurnOff, depending on state.
 */
using UnityEngine;

public class CameraButtonActivate : MonoBehaviour {

  public CameraOperator cameraOperator;
  public bool state;

  void OnClick()
  {
    if(cameraOperator != null)
    {
      if(state)
      {
        NGUITools.SetActive(cameraOperator.gameObject, true);
      }
      else
      {
        cameraOperator.TurnOff();
      }
    }
  }

}
