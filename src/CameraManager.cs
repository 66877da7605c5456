/*
 * Switches rendering between one camera and the rest of the scene's cameras using delayed
 * coroutines. The forward pass takes a snapshot of every enabled camera, shows a GameObject and,
 * after a delay, disables all cameras but one. The reverse pass re-enables that same snapshot,
 * waits, then hides the GameObject. Both passes share one running flag, so a request made while
 * either pass is in progress is dropped with a warning.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CameraManager : MonoBehaviour
{
  private static CameraManager mInstance;
  /// <summary>
  /// Finds the scene's CameraManager on first access and caches it. It returns null when none
  /// exists, and callers check for that.
  /// </summary>
  public static CameraManager Instance
  {
    get
    {
      if(mInstance == null)
      {
        mInstance = (CameraManager)FindObjectOfType(typeof(CameraManager));
      }
      return mInstance;
    }
  }
  
  /// <summary>
  /// Snapshot of Camera.allCameras from the last forward pass. It stays set afterwards so that the
  /// reverse pass knows which cameras to turn back on.
  /// </summary>
  private Camera[] activeCameras = new Camera[0];
  private Camera currentActiveCamera;
  public Camera CurrentlyActiveCamera { get { return currentActiveCamera; } }

  private GameObject currentActiveGameobject;
  public GameObject CurrentlyActiveGameObject { get { return currentActiveGameobject; } }

  private bool isRunning = false;

  // List of Cameras
  private List<Camera> m_cameraList 
    = new List<Camera>();

  public void DisableCamerasExcept(Camera camException, float delay, GameObject go)
  {
    if(isRunning)
    {
      Debug.LogWarning("YieldOperateForward Coroutine is already running!");
      return;
    }
    else
    {
      StartCoroutine(YieldOperateForward(camException, delay, go));
    }

  }

  public void EnableCamerasExcept(Camera camException, float delay, GameObject go)
  {
    if(isRunning)
    {
      Debug.LogWarning("YieldOperateForward Coroutine is already running!");
      return;
    }
    else
    {
      StartCoroutine(YieldOperateReverse(camException, delay, go));
    }
  }

  /// <summary>
  /// Returns the first Camera in a depth-first walk that starts at t itself, so a camera on t wins
  /// over any child's camera; returns null if the hierarchy has none. m_cameraList is shared
  /// scratch space and is cleared on every call.
  /// </summary>
  public Camera GetCameraInTransform(Transform t)
  {
    // clear cameras list
    m_cameraList.Clear();
    
    // have recursive function add cameras to list
    RecursivelyAddCameras(t);

    // was there a camera?
    Camera cam = null;
    if(m_cameraList.Count > 0)
    {
      Debug.Log("Found " + m_cameraList.Count + " camera(s) in hierarchy of " + t.name);

      // Return first camera found
      cam = m_cameraList[0];
    }
    else
    {
      Debug.Log("No cameras were found in hierarchy of " + t.name);
    }

    return cam;
  }

    //Recursively traverse the hierarchy to find all cameras
  void RecursivelyAddCameras(Transform t)
  {
    // have we found a camera? add to list
    Camera cam = t.GetComponent<Camera>();
    if(cam != null)
    {
      m_cameraList.Add(cam);
    }
    
    // traverse children
    if(t.childCount > 0)
    {
      foreach(Transform child in t)
      {
        RecursivelyAddCameras(child);
      }
    }
  }

  /// <summary>
  /// The GameObject is activated before the snapshot and the kept camera is skipped by reference.
  /// It therefore stays enabled while the other cameras are switched off, and they go dark only
  /// after the delay.
  /// </summary>
  IEnumerator YieldOperateForward(Camera cam, float delay, GameObject go)
  {
    isRunning = true;
    NGUITools.SetActive(go, true);

    activeCameras = Camera.allCameras;
    currentActiveCamera = cam;
    currentActiveGameobject = go;
    
    if(activeCameras == null || activeCameras.Length <= 0)
    {
      Debug.Log("No active cameras were found...quitting out");
      yield return 0;
    }

    yield return new WaitForSeconds(delay);

    for(int i = 0; i < activeCameras.Length; i ++)
    {
      if(activeCameras[i] != cam)
      {
        activeCameras[i].enabled = false;
      }
    }
    isRunning = false;
  }

  IEnumerator YieldOperateReverse(Camera cam, float delay, GameObject go)
  {
    isRunning = true;
  
    if(activeCameras == null || activeCameras.Length <= 0)
    {
      Debug.Log("No active cameras were found previously...quitting out");
      isRunning = false;
      yield return 0;
    }

    // Cameras are re-enabled at once, before the delay, so they render alongside the isolated view
    // until the GameObject is hidden.
    for(int i = 0; i < activeCameras.Length; i ++)
    {
          
      if(activeCameras[i] != cam)
      {
        if(activeCameras[i] != null)
        {
          Debug.Log("activating " + NGUITools.GetHierarchy(activeCameras[i].gameObject));
          activeCameras[i].enabled = true;
        }
        else
        {
          Debug.LogError("CameraManager activeCamera[" + i + "] is null");
        }
      }
    }

    yield return new WaitForSeconds(delay);
  
    if(go != null)
    {
      NGUITools.SetActive(go, false);
    }
    currentActiveCamera = null;
    currentActiveGameobject = null;
    
    isRunning = false;
  }

}
