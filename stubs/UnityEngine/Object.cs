// Stand-in for the Unity engine: Object, the base of every engine object (naming, destroying, copying, finding).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		internal int engineId = NewId();
		internal bool engineDestroyed;
		string objectName = "";

		public virtual string name
		{
			// The name stays readable after the object is destroyed in this stub, unlike Unity,
			// which throws for a destroyed object.
			get { return objectName; }
			set { objectName = value; }
		}

		internal static int NewId()
		{
			return System.Threading.Interlocked.Increment(ref nextId);
		}

		public int GetInstanceID()
		{
			return engineId;
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		public override bool Equals(object other)
		{
			return ReferenceEquals(this, other) || (other == null && engineDestroyed);
		}

		public override int GetHashCode()
		{
			return engineId;
		}

		static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.engineDestroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			Runtime.ScheduleDestroy(obj, t);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (IsNull(obj)) return;
			Runtime.DestroyNow(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			if (IsNull(target)) return;
			GameObject go = target as GameObject;
			if (go == null && target is Component) go = ((Component)target).gameObject;
			if (go != null) go.transform.root.gameObject.engineKeep = true;
		}

		public static Object Instantiate(Object original)
		{
			return Cloner.Clone(original, null, null);
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in Runtime.FindLive(type, true))
				return o;
			return null;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		// As in the engine, the array's element type is the type asked for.
		public static Object[] FindObjectsOfType(Type type)
		{
			return (Object[])Runtime.TypedArray(type, Runtime.FindLive(type, false));
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<Object> found = Runtime.FindLive(typeof(T), false);
			T[] result = new T[found.Count];
			for (int i = 0; i < found.Count; i++) result[i] = (T)found[i];
			return result;
		}

		// Called when the object is destroyed (after the engine messages).
		internal virtual void OnDestroyed()
		{
		}
	}
}
