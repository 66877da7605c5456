/*
 * Links a GameObject's own camera to CameraManager. Enabling the object isolates that camera after
 * openDelay, and TurnOff restores the other cameras and deactivates this object after closeDelay.
 */
using UnityEngine;

public class CameraOperator : MonoBehaviour
{
  Camera camera;

  public float openDelay = .7f;
  public float closeDelay = .1f;

  /// <summary>
  /// Looks up the camera and isolates it on every enable.
  /// </summary>
  void OnEnable()
  {
    if(CameraManager.Instance == null)
    {
      Debug.LogError("CamereManager is missing from project's game scene. Please check if it exists and/or add one. :3");
    }
    else
    {
      camera = CameraManager.Instance.GetCameraInTransform(this.transform);
    }
    Isolate();
  }

  void Isolate()
  {
    if(CameraManager.Instance == null)
    {
      Debug.LogError("CamereManager is missing from project's game scene. Please check if it exists and/or add one. :3");
    }
    else
    {
      CameraManager.Instance.DisableCamerasExcept(camera, openDelay, this.gameObject);
    }
  }

  /// <summary>
  /// Only the manager's reverse coroutine deactivates this object, so calling this while a
  /// transition is running does nothing beyond a warning.
  /// </summary>
  public void TurnOff()
  {
    if(CameraManager.Instance == null)
    {
      Debug.LogError("CamereManager is missing from project's game scene. Please check if it exists and/or add one. :3");
    }
    else
    {
      CameraManager.Instance.EnableCamerasExcept(camera, closeDelay, this.gameObject);
    }
  }

}
