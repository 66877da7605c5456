// Stand-in for the Unity engine: colliders, rigid bodies and hinge joints, which keep their settings (there is no physics).
namespace UnityEngine
{
	public enum Space
	{
		World = 0,
	}

	public struct Bounds
	{
		Vector3 boundsExtents;

		public Bounds(Vector3 center, Vector3 size)
		{
			boundsExtents = size * 0.5f;
		}

		public Vector3 size { get { return boundsExtents * 2f; } }
	}

	public class Collider : Component
	{
		public bool enabled = true;

		// World-space box of the collider: its transform's position and scale over its own size.
		public Bounds bounds
		{
			get
			{
				Vector3 s = Vector3.Scale(transform.lossyScale, LocalSize);
				return new Bounds(transform.TransformPoint(LocalCenter), new Vector3(System.Math.Abs(s.x), System.Math.Abs(s.y), System.Math.Abs(s.z)));
			}
		}

		internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }
		internal virtual Vector3 LocalSize { get { return Vector3.zero; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		internal override Vector3 LocalCenter { get { return center; } }
		internal override Vector3 LocalSize { get { return size; } }
	}

	public class Rigidbody : Component
	{
		public float mass = 1f;
		public Vector3 relativeTorque;
		public Vector3 force;

		// Keeps the torque it was given; nothing turns.
		public void AddRelativeTorque(float x, float y, float z)
		{
			relativeTorque += new Vector3(x, y, z);
		}

		// Keeps the force it was given; nothing moves.
		public void AddForce(float x, float y, float z)
		{
			force += new Vector3(x, y, z);
		}
	}

	public struct JointMotor
	{
		public float targetVelocity;
		public float force;
		public bool freeSpin;
	}

	// A joint needs a Rigidbody on its object, as in the engine.
	[RequireComponent(typeof(Rigidbody))]
	public class HingeJoint : Component
	{
		public bool useMotor;
		public JointMotor motor;
	}
}
