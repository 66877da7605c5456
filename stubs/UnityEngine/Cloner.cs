// Stand-in for the Unity engine: Instantiate's copy of an object with its components, serialized field values and children.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Instantiate in two passes. First, CopyTree creates each object and component and
	/// records which copy stands for which original. Then CopyFields copies field values, so
	/// references that point inside the copied tree land on the copies.
	/// </summary>
	internal static class Cloner
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The thing you want to instantiate is null.");
			GameObject sourceObject = original as GameObject;
			if (sourceObject == null && original is Component) sourceObject = ((Component)original).gameObject;
			if (sourceObject == null) return CloneAsset(original);

			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			GameObject copy = CopyTree(sourceObject, null, map, pairs);
			copy.name = sourceObject.name + "(Clone)";
			foreach (KeyValuePair<Component, Component> p in pairs) CopyFields(p.Key, p.Value, map);
			if (position.HasValue) copy.transform.localPosition = position.Value;
			if (rotation.HasValue) copy.transform.localRotation = rotation.Value;
			if (copy.activeInHierarchy) Runtime.Propagate(copy, true);
			return original is GameObject ? copy : map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject copy = new GameObject(source.name, true);
			copy.engineActive = source.engineActive;
			copy.tag = source.tag;
			copy.layer = source.layer;
			map[source] = copy;
			foreach (Component c in source.engineComponents)
			{
				if (c.engineDestroyed) continue;
				Component d = c is Transform ? new Transform() : (Component)Activator.CreateInstance(c.GetType(), true);
				Runtime.Attach(copy, d);
				map[c] = d;
				if (d is Transform) ((Transform)d).CopyPlacementFrom((Transform)c);
				else pairs.Add(new KeyValuePair<Component, Component>(c, d));
			}
			if (parent != null)
			{
				copy.transform.engineParent = parent;
				parent.engineChildren.Add(copy.transform);
			}
			foreach (Transform child in source.transform.engineChildren)
				if (!child.engineDestroyed) CopyTree(child.gameObject, copy.transform, map, pairs);
			return copy;
		}

		/// <summary>
		/// Makes a shallow member copy, so arrays, lists and other referenced objects stay shared
		/// with the original, unlike Unity, which copies an asset by serializing it.
		/// </summary>
		static Object CloneAsset(Object original)
		{
			MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
			Object copy = (Object)memberwise.Invoke(original, null);
			copy.engineId = Object.NewId();
			copy.name = original.name + "(Clone)";
			return copy;
		}

		static bool IsEngineAssembly(Type t)
		{
			return t.Assembly == typeof(Object).Assembly;
		}

		// Unity serializes public fields and [SerializeField] ones; the stand-ins (this assembly) keep their state in
		// private fields, so all of theirs are copied.
		static bool IsSerialized(FieldInfo f, bool all)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
			if (typeof(Delegate).IsAssignableFrom(f.FieldType)) return false;
			if (all) return true;
			return f.IsPublic || f.IsDefined(typeof(SerializeField), false);
		}

		internal static void CopyFields(Component source, Component target, Dictionary<Object, Object> map)
		{
			Behaviour sb = source as Behaviour;
			if (sb != null) ((Behaviour)target).engineEnabled = sb.engineEnabled;
			MonoBehaviour sm = source as MonoBehaviour;
			if (sm != null) ((MonoBehaviour)target).useGUILayout = sm.useGUILayout;
			for (Type t = source.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				CopyDeclared(t, source, target, map, 0);
		}

		static void CopyDeclared(Type t, object source, object target, Dictionary<Object, Object> map, int depth)
		{
			bool all = IsEngineAssembly(t);
			foreach (FieldInfo f in t.GetFields(Fields))
			{
				if (!IsSerialized(f, all)) continue;
				object value;
				if (Copy(f.FieldType, f.GetValue(source), map, depth, out value)) f.SetValue(target, value);
			}
		}

		static bool Copy(Type type, object value, Dictionary<Object, Object> map, int depth, out object result)
		{
			result = value;
			if (value == null) return !type.IsValueType;
			Type actual = value.GetType();
			if (actual.IsValueType || actual == typeof(string)) return true;
			Object o = value as Object;
			if (o != null || typeof(Object).IsAssignableFrom(type))
			{
				Object mapped;
				if (o != null && map.TryGetValue(o, out mapped)) result = mapped;
				return true;
			}
			if (depth > 7) return false;
			if (type.IsArray)
			{
				Array a = (Array)value;
				Type et = type.GetElementType();
				Array copy = Array.CreateInstance(et, a.Length);
				for (int i = 0; i < a.Length; i++)
				{
					object e;
					if (Copy(et, a.GetValue(i), map, depth + 1, out e)) copy.SetValue(e, i);
				}
				result = copy;
				return true;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				Type et = type.GetGenericArguments()[0];
				IList copy = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value)
				{
					object e;
					copy.Add(Copy(et, item, map, depth + 1, out e) ? e : null);
				}
				result = copy;
				return true;
			}
			// A nested serializable object is rebuilt as its runtime type, while Unity serializes
			// it as the field's declared type and drops the subclass.
			if (actual.IsDefined(typeof(SerializableAttribute), false) && !actual.IsAbstract && actual.GetConstructor(Type.EmptyTypes) != null)
			{
				object copy = Activator.CreateInstance(actual);
				for (Type t = actual; t != null && t != typeof(object); t = t.BaseType)
					CopyDeclared(t, value, copy, map, depth + 1);
				result = copy;
				return true;
			}
			return false;
		}
	}
}
