// Stand-in for the Unify Community NotificationCenter snippet: a named-message hub that forwards posts to observers.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NotificationCenter : MonoBehaviour
{
	static NotificationCenter defaultCenter;

	/// <summary>
	/// The shared center: a component on its own hidden object that survives level loads. It is made on first use, and
	/// made again (empty) when that object has been destroyed.
	/// </summary>
	public static NotificationCenter DefaultCenter
	{
		get
		{
			if (defaultCenter == null)
			{
				GameObject go = new GameObject("Default Notification Center");
				Object.DontDestroyOnLoad(go);
				defaultCenter = go.AddComponent<NotificationCenter>();
			}
			return defaultCenter;
		}
	}

	/// <summary>
	/// Observers by notification name, in the order they were added.
	/// </summary>
	Dictionary<string, List<Component>> notifications = new Dictionary<string, List<Component>>();

	/// <summary>
	/// From now on the observer's object gets SendMessage(name, notification) for every post of that name. Adding the
	/// same observer twice for a name has no further effect.
	/// </summary>
	public void AddObserver(Component observer, string name)
	{
		if (observer == null || string.IsNullOrEmpty(name)) return;
		List<Component> list;
		if (!notifications.TryGetValue(name, out list))
		{
			list = new List<Component>();
			notifications[name] = list;
		}
		if (!list.Contains(observer)) list.Add(observer);
	}

	public void PostNotification(Component aSender, string aName)
	{
		PostNotification(new Notification(aSender, aName));
	}

	public void PostNotification(Component aSender, string aName, Hashtable aData)
	{
		PostNotification(new Notification(aSender, aName, aData));
	}

	/// <summary>
	/// Sends the notification to each observer of its name, in the order they were added. Observers destroyed since
	/// are dropped. An observer on an inactive object gets nothing (as with any SendMessage) but stays registered.
	/// </summary>
	public void PostNotification(Notification aNotification)
	{
		if (aNotification == null || string.IsNullOrEmpty(aNotification.name)) return;
		List<Component> list;
		if (!notifications.TryGetValue(aNotification.name, out list)) return;

		list.RemoveAll(delegate(Component c) { return c == null; });
		Component[] observers = list.ToArray();
		for (int i = 0; i < observers.Length; ++i)
		{
			Component observer = observers[i];
			if (observer == null) continue;
			observer.SendMessage(aNotification.name, aNotification, SendMessageOptions.DontRequireReceiver);
		}
	}
}
