// Stand-in for the Unity engine: GameObject, an object holding components in the parent/child tree.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// GameObject keeps its components in a list, and its lookups skip any component flagged as
	/// destroyed. Child searches go depth first through the transform's children and stop at
	/// inactive objects unless includeInactive is set. Messages are handed to Messages, and Find
	/// walks every live object.
	/// </summary>
	public sealed class GameObject : Object
	{
		internal readonly List<Component> engineComponents = new List<Component>();
		internal bool engineActive = true;
		internal bool engineKeep;
		Transform cachedTransform;

		/// <summary>
		/// Any string is accepted as a tag, unlike Unity, which rejects a tag that is not defined.
		/// </summary>
		public string tag = "Untagged";
		/// <summary>
		/// Any number is accepted, while Unity allows only layers 0 to 31.
		/// </summary>
		public int layer;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			Runtime.Register(this);
			cachedTransform = new Transform();
			Runtime.Attach(this, cachedTransform);
		}

		// A bare object for the copier: no components yet.
		internal GameObject(string name, bool bare)
		{
			this.name = name;
			Runtime.Register(this);
		}

		internal void SetTransform(Transform t)
		{
			cachedTransform = t;
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public Transform transform
		{
			get { return cachedTransform; }
		}

		public Collider collider
		{
			get { return GetComponent<Collider>(); }
		}

		public Animation animation
		{
			get { return GetComponent<Animation>(); }
		}

		public bool activeSelf
		{
			get { return engineActive; }
		}

		public bool activeInHierarchy
		{
			get
			{
				if (engineDestroyed || !engineActive) return false;
				Transform p = cachedTransform != null ? cachedTransform.engineParent : null;
				return p == null || p.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (engineDestroyed || engineActive == value) return;
			Runtime.ChangeActive(this, value);
		}

		public Component AddComponent(Type componentType)
		{
			return Runtime.AddComponent(this, componentType, true);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)Runtime.AddComponent(this, typeof(T), true);
		}

		public Component AddComponent(string className)
		{
			Type t = Runtime.FindType(className);
			if (t == null)
			{
				Debug.LogError("AddComponent: no component type named " + className);
				return null;
			}
			return AddComponent(t);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in engineComponents)
				if (!c.engineDestroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public T[] GetComponents<T>() where T : Component
		{
			List<T> list = new List<T>();
			foreach (Component c in engineComponents)
				if (!c.engineDestroyed && c is T) list.Add((T)c);
			return list.ToArray();
		}

		public Component GetComponentInChildren(Type type)
		{
			return GetComponentInChildren(type, false);
		}

		public Component GetComponentInChildren(Type type, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) return null;
			Component c = GetComponent(type);
			if (c != null) return c;
			foreach (Transform child in transform.engineChildren)
			{
				c = child.gameObject.GetComponentInChildren(type, includeInactive);
				if (c != null) return c;
			}
			return null;
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			return (T)GetComponentInChildren(typeof(T), false);
		}

		public T GetComponentInChildren<T>(bool includeInactive) where T : Component
		{
			return (T)GetComponentInChildren(typeof(T), includeInactive);
		}

		internal void CollectInChildren(Type type, bool includeInactive, List<Component> into)
		{
			if (engineDestroyed || (!includeInactive && !activeInHierarchy)) return;
			foreach (Component c in engineComponents)
				if (!c.engineDestroyed && type.IsInstanceOfType(c)) into.Add(c);
			foreach (Transform child in transform.engineChildren)
				child.gameObject.CollectInChildren(type, includeInactive, into);
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> list = new List<Component>();
			CollectInChildren(type, includeInactive, list);
			return (Component[])Runtime.TypedArray(type, list);
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			List<Component> list = new List<Component>();
			CollectInChildren(typeof(T), includeInactive, list);
			T[] result = new T[list.Count];
			for (int i = 0; i < list.Count; i++) result[i] = (T)list[i];
			return result;
		}

		public void SendMessage(string methodName)
		{
			Messages.Send(this, methodName, Messages.NoArgument, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			Messages.Send(this, methodName, value, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			Messages.Send(this, methodName, Messages.NoArgument, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			Messages.Send(this, methodName, value, options);
		}

		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			Messages.Broadcast(this, methodName, parameter, options);
		}

		public void SendMessageUpwards(string methodName)
		{
			Messages.Upwards(this, methodName, Messages.NoArgument, SendMessageOptions.RequireReceiver);
		}

		public static GameObject Find(string name)
		{
			if (name == null) return null;
			if (name.Contains("/"))
			{
				string path = name.TrimStart('/');
				int slash = path.IndexOf('/');
				string rootName = slash < 0 ? path : path.Substring(0, slash);
				foreach (GameObject go in Runtime.LiveObjects())
				{
					if (go.transform.engineParent != null || go.name != rootName || !go.activeInHierarchy) continue;
					if (slash < 0) return go;
					Transform t = go.transform.Find(path.Substring(slash + 1));
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			foreach (GameObject go in Runtime.LiveObjects())
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}
	}
}
