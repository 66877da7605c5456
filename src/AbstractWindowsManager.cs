/*
 * Base class for a scene's window manager. Instance caches whichever AbstractWindowsManager
 * subclass FindObjectOfType finds on first use. Subclasses must report debug details on current,
 * active and queued windows.
 */
using UnityEngine;

public abstract class AbstractWindowsManager : MonoBehaviour {
	public static AbstractWindowsManager mInstance;

    public static AbstractWindowsManager Instance
    {
        get {
            if (mInstance == null)
            {
                mInstance = (AbstractWindowsManager)FindObjectOfType(typeof(AbstractWindowsManager));
            }
            return mInstance;
        }
    }

	protected AbstractWindowsManager(){}

    //-------------------------------
    // Public
    //-------------------------------
    public abstract string DebugGetCurrentWindowName();
    public abstract int DebugGetActiveWindowsCount();
    public abstract int DebugGetQueuedWindowsCount();
    public abstract string DebugGetQueuedWindowsList();

    /// <summary>
    /// The base queue methods do nothing, so a manager that queues windows must override them.
    /// </summary>
    public virtual void AddToQueue(GameObject window) { }
    public virtual void AddToQueue(GameObject window, int priority) { }

    public virtual void RemoveFromQueue(GameObject window) { }
}
