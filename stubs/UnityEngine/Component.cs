// Stand-in for the Unity engine: Component and Behaviour, the parts attached to a GameObject.
using System;

namespace UnityEngine
{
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

		public Camera camera
		{
			get { return engineObject.GetComponent<Camera>(); }
		}

		public Animation animation
		{
			get { return engineObject.GetComponent<Animation>(); }
		}

		public string tag
		{
			get { return engineObject.tag; }
			set { engineObject.tag = value; }
		}

		public Component GetComponent(Type type)
		{
			return engineObject.GetComponent(type);
		}

		public T GetComponent<T>() where T : Component
		{
			return engineObject.GetComponent<T>();
		}

		public Component GetComponent(string type)
		{
			return engineObject.GetComponent(type);
		}

		public Component[] GetComponents(Type type)
		{
			return engineObject.GetComponents(type);
		}

		public T[] GetComponents<T>() where T : Component
		{
			return engineObject.GetComponents<T>();
		}

		public Component GetComponentInChildren(Type type)
		{
			return engineObject.GetComponentInChildren(type);
		}

		public Component GetComponentInChildren(Type type, bool includeInactive)
		{
			return engineObject.GetComponentInChildren(type, includeInactive);
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			return engineObject.GetComponentInChildren<T>();
		}

		public T GetComponentInChildren<T>(bool includeInactive) where T : Component
		{
			return engineObject.GetComponentInChildren<T>(includeInactive);
		}

		public Component[] GetComponentsInChildren(Type type)
		{
			return engineObject.GetComponentsInChildren(type);
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			return engineObject.GetComponentsInChildren(type, includeInactive);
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

		public void BroadcastMessage(string methodName)
		{
			engineObject.BroadcastMessage(methodName);
		}

		public void BroadcastMessage(string methodName, object parameter)
		{
			engineObject.BroadcastMessage(methodName, parameter);
		}

		public void BroadcastMessage(string methodName, SendMessageOptions options)
		{
			engineObject.BroadcastMessage(methodName, options);
		}

		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			engineObject.BroadcastMessage(methodName, parameter, options);
		}

		public void SendMessageUpwards(string methodName)
		{
			engineObject.SendMessageUpwards(methodName);
		}

		public void SendMessageUpwards(string methodName, object value)
		{
			engineObject.SendMessageUpwards(methodName, value);
		}

		public void SendMessageUpwards(string methodName, SendMessageOptions options)
		{
			engineObject.SendMessageUpwards(methodName, options);
		}

		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
		{
			engineObject.SendMessageUpwards(methodName, value, options);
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
