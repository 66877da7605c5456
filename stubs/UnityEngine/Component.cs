// Stand-in for the Unity engine: Component and Behaviour, the parts attached to a GameObject.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Component answers each lookup and message through its GameObject, and takes that object's
	/// name. A component with no object keeps its own name and gives a null transform.
	/// </summary>
	public class Component : Object
	{
		internal GameObject engineObject;

		public GameObject gameObject
		{
			get { return engineObject; }
		}

		public Transform transform
		{
			get { return engineObject != null ? engineObject.transform : null; }
		}

		public override string name
		{
			get { return engineObject != null ? engineObject.name : base.name; }
			set { if (engineObject != null) engineObject.name = value; else base.name = value; }
		}

		public Collider collider
		{
			get { return engineObject.GetComponent<Collider>(); }
		}

		public Rigidbody rigidbody
		{
			get { return engineObject.GetComponent<Rigidbody>(); }
		}

		public Component GetComponent(Type type)
		{
			return engineObject.GetComponent(type);
		}

		public T GetComponent<T>() where T : Component
		{
			return engineObject.GetComponent<T>();
		}

		public T[] GetComponents<T>() where T : Component
		{
			return engineObject.GetComponents<T>();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			return engineObject.GetComponentInChildren<T>();
		}

		public T GetComponentInChildren<T>(bool includeInactive) where T : Component
		{
			return engineObject.GetComponentInChildren<T>(includeInactive);
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return engineObject.GetComponentsInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			return engineObject.GetComponentsInChildren<T>(includeInactive);
		}

		public void SendMessage(string methodName)
		{
			engineObject.SendMessage(methodName);
		}

		public void SendMessage(string methodName, object value)
		{
			engineObject.SendMessage(methodName, value);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			engineObject.SendMessage(methodName, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			engineObject.SendMessage(methodName, value, options);
		}

		public void SendMessageUpwards(string methodName)
		{
			engineObject.SendMessageUpwards(methodName);
		}
	}

	public class Behaviour : Component
	{
		internal bool engineEnabled = true;

		public bool enabled
		{
			get { return engineEnabled; }
			set
			{
				if (engineEnabled == value) return;
				engineEnabled = value;
				Runtime.EnabledChanged(this);
			}
		}
	}
}
