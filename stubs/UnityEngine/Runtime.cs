// Stand-in for the Unity engine: the object registry and life cycle (activation, Awake/OnEnable/Start, destroying, levels).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Runtime
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, int> levels = new Dictionary<string, int>();
		internal static string levelName = "";
		internal static bool inFrame;
		static string pendingLevel;
		static int pendingLevelIndex;

		internal static void Reset()
		{
			foreach (GameObject go in objects)
			{
				go.engineDestroyed = true;
				foreach (Component c in go.engineComponents) c.engineDestroyed = true;
			}
			objects.Clear();
			pendingDestroys.Clear();
			levels.Clear();
			levelName = "";
			inFrame = false;
			pendingLevel = null;
		}

		internal static void Register(GameObject go)
		{
			objects.Add(go);
		}

		internal static List<GameObject> LiveObjects()
		{
			return new List<GameObject>(objects);
		}

		internal static void Attach(GameObject go, Component c)
		{
			c.engineObject = go;
			go.engineComponents.Add(c);
			if (c is Transform) go.SetTransform((Transform)c);
		}

		internal static Type FindType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(name, false);
				if (t != null && typeof(Component).IsAssignableFrom(t)) return t;
			}
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try { types = a.GetTypes(); }
				catch (ReflectionTypeLoadException e) { types = e.Types; }
				foreach (Type t in types)
					if (t != null && t.Name == name && typeof(Component).IsAssignableFrom(t)) return t;
			}
			return null;
		}

		// Adds a component; with wake set, Awake/OnEnable run now when the object is active in the hierarchy.
		internal static Component AddComponent(GameObject go, Type type, bool wake)
		{
			if (go == null || go.engineDestroyed) return null;
			if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type == typeof(Transform))
			{
				Debug.LogError("AddComponent: cannot add " + type);
				return null;
			}
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type t in new Type[] { req.m_Type0 })
					if (t != null && go.GetComponent(t) == null && t != type) AddComponent(go, t, wake);
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(go, c);
			if (wake && go.activeInHierarchy) WakeComponent(c);
			return c;
		}

		internal static void WakeComponent(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || b.engineDestroyed) return;
			if (!b.engineAwoken)
			{
				b.engineAwoken = true;
				Messages.CallEngine(b, "Awake");
			}
			if (b.engineEnabled && !b.engineDestroyed && b.gameObject.activeInHierarchy) Enable(b);
		}

		static void Enable(MonoBehaviour b)
		{
			if (b.engineEnableSent) return;
			b.engineEnableSent = true;
			Messages.CallEngine(b, "OnEnable");
		}

		static void Disable(MonoBehaviour b)
		{
			if (!b.engineEnableSent) return;
			b.engineEnableSent = false;
			Messages.CallEngine(b, "OnDisable");
		}

		internal static void ChangeActive(GameObject go, bool value)
		{
			bool was = go.activeInHierarchy;
			go.engineActive = value;
			if (was != go.activeInHierarchy) Propagate(go, !was);
		}

		internal static void HierarchyChanged(GameObject go, bool wasActive)
		{
			if (wasActive != go.activeInHierarchy) Propagate(go, !wasActive);
		}

		// The object's activeInHierarchy changed to now: wake or put to sleep its scripts and its active children's.
		internal static void Propagate(GameObject go, bool now)
		{
			foreach (Component c in go.engineComponents.ToArray())
			{
				if (go.activeInHierarchy != now) return;
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null || b.engineDestroyed) continue;
				if (now) WakeComponent(b);
				else
				{
					Disable(b);
					Scheduler.StopCoroutines(b, null, null);
				}
			}
			foreach (Transform child in go.transform.engineChildren.ToArray())
			{
				if (go.activeInHierarchy != now) return;
				if (!child.engineDestroyed && child.gameObject.engineActive) Propagate(child.gameObject, now);
			}
		}

		internal static void EnabledChanged(Behaviour behaviour)
		{
			MonoBehaviour b = behaviour as MonoBehaviour;
			if (b == null || b.engineDestroyed || b.gameObject == null || !b.gameObject.activeInHierarchy) return;
			if (b.engineEnabled) WakeComponent(b);
			else Disable(b);
		}

		internal static List<MonoBehaviour> ActiveBehaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.engineComponents)
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b != null && !b.engineDestroyed) list.Add(b);
				}
			}
			return list;
		}

		internal static List<Object> FindLive(Type type, bool firstOnly)
		{
			return FindLive(type, firstOnly, false);
		}

		internal static List<Object> FindLive(Type type, bool firstOnly, bool includeInactive)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in objects.ToArray())
			{
				if (go.engineDestroyed || (!includeInactive && !go.activeInHierarchy)) continue;
				if (type.IsInstanceOfType(go))
				{
					found.Add(go);
					if (firstOnly) return found;
					continue;
				}
				foreach (Component c in go.engineComponents)
				{
					if (c.engineDestroyed || !type.IsInstanceOfType(c)) continue;
					found.Add(c);
					if (firstOnly) return found;
				}
			}
			return found;
		}

		// An array whose element type is the type asked for (so `as T[]` works on it), falling back to the list's type.
		internal static Array TypedArray<TItem>(Type type, List<TItem> items)
		{
			Type element = typeof(TItem).IsAssignableFrom(type) ? type : typeof(TItem);
			Array a = Array.CreateInstance(element, items.Count);
			for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i);
			return a;
		}

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + Math.Max(0f, delay)));
		}

		internal static void RunDueDestroys()
		{
			List<KeyValuePair<Object, float>> due = pendingDestroys.FindAll(p => p.Value <= Time.time);
			pendingDestroys.RemoveAll(p => p.Value <= Time.time);
			foreach (KeyValuePair<Object, float> p in due) DestroyNow(p.Key);
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null || obj.engineDestroyed) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				DestroyGameObject(go);
				return;
			}
			Component c = obj as Component;
			if (c != null)
			{
				if (c is Transform)
				{
					Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
					return;
				}
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null)
				{
					Disable(b);
					if (b.engineAwoken) Messages.CallEngine(b, "OnDestroy");
					Scheduler.Forget(b);
				}
				c.engineDestroyed = true;
				if (c.engineObject != null) c.engineObject.engineComponents.Remove(c);
				c.OnDestroyed();
				return;
			}
			obj.engineDestroyed = true;
			obj.OnDestroyed();
		}

		static void Collect(GameObject go, List<GameObject> into)
		{
			into.Add(go);
			foreach (Transform child in go.transform.engineChildren.ToArray())
				if (!child.engineDestroyed) Collect(child.gameObject, into);
		}

		static void DestroyGameObject(GameObject go)
		{
			List<GameObject> all = new List<GameObject>();
			Collect(go, all);
			foreach (GameObject g in all)
				foreach (Component c in g.engineComponents.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b != null && !b.engineDestroyed) Disable(b);
				}
			foreach (GameObject g in all)
				foreach (Component c in g.engineComponents.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b != null && !b.engineDestroyed && b.engineAwoken) Messages.CallEngine(b, "OnDestroy");
				}
			foreach (GameObject g in all)
			{
				foreach (Component c in g.engineComponents.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b != null) Scheduler.Forget(b);
					c.engineDestroyed = true;
				}
				g.engineDestroyed = true;
				objects.Remove(g);
			}
			Transform parent = go.transform.engineParent;
			if (parent != null) parent.engineChildren.Remove(go.transform);
			foreach (GameObject g in all)
				foreach (Component c in g.engineComponents.ToArray()) c.OnDestroyed();
		}

		internal static int LevelIndexOf(string name)
		{
			int index;
			if (name == null) name = "";
			if (!levels.TryGetValue(name, out index))
			{
				// This stub numbers level names from 1 in the order they are first asked for, so
				// the first name seen gets 1. In Unity a level's index is its fixed build index
				// from the build settings.
				index = levels.Count + 1;
				levels[name] = index;
			}
			return index;
		}

		// From game code inside a frame the load happens at the end of that frame, as the engine does.
		internal static void LoadLevel(string name, int index)
		{
			if (inFrame)
			{
				pendingLevel = name;
				pendingLevelIndex = index;
				return;
			}
			LoadLevelNow(name, index);
		}

		internal static void RunPendingLevel()
		{
			if (pendingLevel == null) return;
			string name = pendingLevel;
			pendingLevel = null;
			LoadLevelNow(name, pendingLevelIndex);
		}

		static void LoadLevelNow(string name, int index)
		{
			Debug.Log("Loading level " + name + " (" + index + ")");
			foreach (GameObject go in objects.ToArray())
				if (!go.engineDestroyed && go.transform.engineParent == null && !go.engineKeep) DestroyNow(go);
			pendingDestroys.RemoveAll(p => p.Key.engineDestroyed);
			levelName = name;
			foreach (MonoBehaviour b in ActiveBehaviours())
				if (!b.engineDestroyed && b.gameObject.activeInHierarchy) Messages.CallEngine(b, "OnLevelWasLoaded", index);
		}
	}
}
