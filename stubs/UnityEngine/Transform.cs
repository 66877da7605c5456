// Stand-in for the Unity engine: Transform, an object's place in the parent/child tree with its position, rotation and scale.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform engineParent;
		internal readonly List<Transform> engineChildren = new List<Transform>();
		Vector3 localPos = Vector3.zero;
		Quaternion localRot = Quaternion.identity;
		Vector3 localScl = Vector3.one;

		public bool hasChanged = true;

		internal Transform()
		{
		}

		public Vector3 localPosition
		{
			get { return localPos; }
			set { localPos = value; hasChanged = true; }
		}

		public Quaternion localRotation
		{
			get { return localRot; }
			set { localRot = value; hasChanged = true; }
		}

		public Vector3 localScale
		{
			get { return localScl; }
			set { localScl = value; hasChanged = true; }
		}

		public Vector3 localEulerAngles
		{
			get { return localRot.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		public Vector3 position
		{
			get { return engineParent == null ? localPos : engineParent.TransformPoint(localPos); }
			set { localPosition = engineParent == null ? value : engineParent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return engineParent == null ? localRot : engineParent.rotation * localRot; }
			set { localRotation = engineParent == null ? value : Quaternion.Inverse(engineParent.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 lossyScale
		{
			// Multiplies the parents' scales axis by axis and ignores any rotation between them;
			// Unity's lossyScale is read from the world matrix, so rotated, non-uniformly scaled
			// parents give other values there.
			get { return engineParent == null ? localScl : Vector3.Scale(engineParent.lossyScale, localScl); }
		}

		public Transform parent
		{
			get { return engineParent; }
			set { SetParent(value, true); }
		}

		internal void SetParent(Transform newParent, bool worldPositionStays)
		{
			if (newParent == engineParent) return;
			for (Transform t = newParent; t != null; t = t.engineParent)
				if (t == this) return;
			Vector3 worldPos = position;
			Quaternion worldRot = rotation;
			Vector3 worldScale = lossyScale;
			bool wasActive = gameObject.activeInHierarchy;
			if (engineParent != null) engineParent.engineChildren.Remove(this);
			engineParent = ReferenceEquals(newParent, null) || newParent.engineDestroyed ? null : newParent;
			if (engineParent != null) engineParent.engineChildren.Add(this);
			if (worldPositionStays)
			{
				position = worldPos;
				rotation = worldRot;
				Vector3 ps = engineParent == null ? Vector3.one : engineParent.lossyScale;
				localScale = new Vector3(Div(worldScale.x, ps.x), Div(worldScale.y, ps.y), Div(worldScale.z, ps.z));
			}
			hasChanged = true;
			Runtime.HierarchyChanged(gameObject, wasActive);
		}

		static float Div(float a, float b)
		{
			return b == 0f ? a : a / b;
		}

		public Transform root
		{
			get
			{
				Transform t = this;
				while (t.engineParent != null) t = t.engineParent;
				return t;
			}
		}

		public int childCount
		{
			get { return engineChildren.Count; }
		}

		public int GetChildCount()
		{
			return engineChildren.Count;
		}

		public Transform GetChild(int index)
		{
			return engineChildren[index];
		}

		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.engineChildren)
					if (!c.engineDestroyed && c.gameObject.name == part) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		public Transform FindChild(string name)
		{
			return Find(name);
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 world = localPos + localRot * Vector3.Scale(localScl, p);
			return engineParent == null ? world : engineParent.TransformPoint(world);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (engineParent != null) p = engineParent.InverseTransformPoint(p);
			Vector3 v = Quaternion.Inverse(localRot) * (p - localPos);
			return new Vector3(Div(v.x, localScl.x), Div(v.y, localScl.y), Div(v.z, localScl.z));
		}

		// Along the object's own axes (its rotation, not its scale).
		public void Translate(float x, float y, float z)
		{
			position += rotation * new Vector3(x, y, z);
		}

		public void Rotate(float x, float y, float z)
		{
			localRotation = localRot * Quaternion.Euler(x, y, z);
		}

		internal void CopyPlacementFrom(Transform other)
		{
			localPos = other.localPos;
			localRot = other.localRot;
			localScl = other.localScl;
		}

		public IEnumerator GetEnumerator()
		{
			return engineChildren.ToArray().GetEnumerator();
		}
	}
}
