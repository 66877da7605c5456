using UnityEngine;
using System.Collections.Generic;
using pririto.plugins;

/// <summary>
/// Shows queued windows one at a time, lowest priorityIndex first, and closes a window once it is
/// deactivated.
/// </summary>
public class WindowsManager : AbstractWindowsManager {

    public class WindowAttributes
    {
        public GameObject windowObject; // Actually the window that holds all the windows
        public int priorityIndex = DefaultPriorityIndex;
        public WindowAttributes(GameObject window)
        {
            this.windowObject = window;
        }
        public WindowAttributes(GameObject window, int priority)
        {
            this.windowObject = window;
            // Negative priorities are clamped to 0, the highest precedence.
            if (priority < 0) priority = 0;
            this.priorityIndex = priority;
        }
        public static int DefaultPriorityIndex
        {
            get { return 128; }
        }
    }

    List<WindowAttributes> queuedWindows = new List<WindowAttributes>();		// contains the data for windows
    public UIBonusBonus bonusBonus;

    GameObject displayedWindow;		// the current window that is being displayed - might be null

    GameObject topWindow
    {
        get
        {
            // The first queued entry; ShowTopWindow sorts the list before using it.
            return queuedWindows.Count > 0 ? queuedWindows[0].windowObject : null;
        }
    }

    void Start() {
        LoadingDialogPlugin.hide();
    }

    void Update()
    {
        // Drops an entry whose window has been destroyed before trying to show anything.
        if (queuedWindows.Count > 0 && topWindow == null)
        {
            // With a null window, RemoveFromQueue finds the entry whose destroyed window compares
            // equal to null.
            RemoveFromQueue(null);
        }
        if (queuedWindows.Count > 0 && displayedWindow != topWindow)
        {
            ShowTopWindow();
        }

        // Hiding the shown window from outside counts as closing it and removes it from the queue.
        if (displayedWindow != null && !displayedWindow.activeSelf)
        {
            CloseDisplayedWindow();
        }
    }

    public override void AddToQueue(GameObject window)
    {
        // Re-queuing the window already on screen is ignored. The window must not be null here.
        if (null != displayedWindow && window.GetInstanceID() == displayedWindow.GetInstanceID()) { return; }

        // A duplicate keeps its first priority.
        if (!isDuplicate(window))
        {
            queuedWindows.Add(new WindowAttributes(window,WindowAttributes.DefaultPriorityIndex));
            // at this point, window is in the wild, and window.active will be set to true at the end of frame - aka the next update frame
        }
        base.AddToQueue(window);
    }

    public override void AddToQueue(GameObject window, int priority)
    {
        if (null != displayedWindow && window.GetInstanceID() == displayedWindow.GetInstanceID()) { return; }

        if (!isDuplicate(window))
        {
            queuedWindows.Add(new WindowAttributes(window,priority));
            // at this point, window is in the wild, and window.active will be set to true at the end of frame - aka the next update frame
        }
        base.AddToQueue(window,priority);
    }

    public override void RemoveFromQueue(GameObject window)
    {
        // A null window skips this branch only when nothing is displayed; otherwise the instance
        // id lookup on null throws.
        if (null != displayedWindow && window.GetInstanceID() == displayedWindow.GetInstanceID())
        {
            CloseDisplayedWindow();
        }else
        {
            WindowAttributes windowAttributes = FindWindowAttributeFromObject(window);
            queuedWindows.Remove(windowAttributes);
        }
        base.RemoveFromQueue(window);
    }

    public override int DebugGetActiveWindowsCount()
    {
        // count all the windows that are active

        int count = 0;
        foreach (WindowAttributes windowAttributes in queuedWindows)
        {
            if (windowAttributes.windowObject.activeSelf)
            {
                count++;
            }
        }
        return count;
    }

    public override int DebugGetQueuedWindowsCount()
    {
        return queuedWindows.Count;
    }

    public override string DebugGetCurrentWindowName()
    {
        if (displayedWindow == null)
            return "None";

        return displayedWindow.name;
    }

    public override string DebugGetQueuedWindowsList()
    {
        string windowNames = string.Empty;
        foreach (WindowAttributes windowAttribute in queuedWindows)
        {
            windowNames += windowAttribute.windowObject.name + "\n";
        }
        return windowNames;
    }

    bool isDuplicate(GameObject window)
    {
        bool isDuplicate = false;
        if (queuedWindows.Count > 0)
        {
            for (int i = 0; i < queuedWindows.Count; i++)
            {
                if (queuedWindows[i].windowObject == window)
                {
                    isDuplicate = true;
                    break;
                }
            }
        }
        return isDuplicate;
    }

    void SortListByPriority()
    {
        // List.Sort is not stable, so windows of equal priority may not keep their queue order.
        queuedWindows.Sort(
            delegate(WindowAttributes x, WindowAttributes y)
            {
                return (x.priorityIndex).CompareTo(y.priorityIndex);
            }
        );
    }

    public WindowAttributes FindWindowAttributeFromObject(GameObject window)
    {
        WindowAttributes value = null;
        for (int i = 0; i < queuedWindows.Count; i++)
        {
            if (queuedWindows[i].windowObject == window)
            {
                value = queuedWindows[i];
                break;
            }
        }
        return value;
    }

    /// <summary>
    /// Closing first removes the old window from the queue, so it can never be picked again after
    /// the sort.
    /// </summary>
    void ShowTopWindow()
    {
        // deactivate the currell window
        CloseDisplayedWindow();

        SortListByPriority();

        // set the current window to be the top window
        displayedWindow = topWindow;

        // if the new displayedWindow isn't null, show it
        if (displayedWindow != null)
        {
            NGUITools.SetActive(displayedWindow, true);
        }
    }

    // since this is mostly called in ShowTopWindow, but also somewhat to ensure windows deactivate when another is queuedto be shown
    void CloseDisplayedWindow()
    {
        if (displayedWindow == null) return;
        // Looked up before deactivating so its entry can be removed.
        WindowAttributes windowAttributes = FindWindowAttributeFromObject(displayedWindow);
        NGUITools.SetActive(displayedWindow, false);
        queuedWindows.Remove(windowAttributes);
        displayedWindow = null;
    }
}
