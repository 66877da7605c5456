/*
 * Finds popup windows among this manager's children by component type and hands them to the
 * AbstractWindowsManager queue. The static entry points go through a lazily found scene instance,
 * so a ConnectionlessPopupManager must exist in the loaded scene.
 */
using UnityEngine;

public class ConnectionlessPopupManager : MonoBehaviour
{

    private static ConnectionlessPopupManager _Instance = null;

    public static ConnectionlessPopupManager Instance
    {
        get
        {
            // Caches the first instance FindObjectOfType returns; with none in the scene this
            // stays null and the static helpers dereference it.
            if (null == _Instance)
            {
                _Instance = FindObjectOfType(typeof(ConnectionlessPopupManager)) as ConnectionlessPopupManager;
            }
            return _Instance;
        }
    }

    public static T GetWindow<T>() where T : Component
    {
        return Instance.DoGetWindow<T>();
    }

    private T DoGetWindow<T>() where T : Component
    {
        // Inactive children are searched too; exactly one match is required, and zero or several
        // matches log an error and return null.
        Component[] localReferences = gameObject.GetComponentsInChildren(typeof(T), true);
        Component window = null;

        if (localReferences.Length == 1)
        {
            window = localReferences[0];
        }
        else
        {
            Debug.LogError("Found " + localReferences.Length + " '" + typeof(T).Name + "'s when searching. Add one as a child please.", gameObject);
            return null;
        }

        return (window as T);
    }

    public static void EnableWindow<T>() where T : Component
    {
        Instance.DoEnableWindow<T>();
    }

    private void DoEnableWindow<T>() where T : Component
    {
        T window = DoGetWindow<T>();
        AbstractWindowsManager.Instance.AddToQueue( window.gameObject );
     }
}
