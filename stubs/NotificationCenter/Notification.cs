// Stand-in for the Unify Community NotificationCenter snippet: Notification, what an observer receives (sender, name, data).
using System.Collections;
using UnityEngine;

public class Notification
{
	public Component sender;
	public string name;
	public Hashtable data;

	public Notification(Component aSender, string aName)
	{
		sender = aSender;
		name = aName;
		data = null;
	}

	public Notification(Component aSender, string aName, Hashtable aData)
	{
		sender = aSender;
		name = aName;
		data = aData;
	}
}
