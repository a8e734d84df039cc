// Stand-in for Unity's engine: colliders, Rigidbody, CharacterController, Physics, Ray, RaycastHit, Collision.
// There is no physics simulation: Physics.Raycast finds nothing, forces move nothing, and
// CharacterController.Move / SimpleMove move the transform (nothing blocks them). Trigger and collision
// messages are sent by the host or a test.
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger { get; set; }

		// The collider's box in world space; the base collider is a point at its transform.
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center { get; }
		public float radius { get; } = 0.5f;

		public override Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				float r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
				return new Bounds(transform.TransformPoint(center), new Vector3(2 * r, 2 * r, 2 * r));
			}
		}
	}

	[Flags]
	public enum CollisionFlags
	{
		None = 0
	}

	public class CharacterController : Collider
	{
		public Vector3 center { get; set; }
		public float height { get; set; } = 2f;
		public float radius { get; set; } = 0.5f;
		public float slopeLimit { get; set; } = 45f;
		public float stepOffset { get; set; } = 0.3f;
		public float skinWidth { get; set; } = 0.08f;
		// Nothing is below it: there is no ground to stand on.
		public bool isGrounded { get { return false; } }

		public override Bounds bounds
		{
			get { return new Bounds(transform.TransformPoint(center), new Vector3(2 * radius, height, 2 * radius)); }
		}

		// Moves the transform by motion.
		public CollisionFlags Move(Vector3 motion)
		{
			transform.position = transform.position + motion;
			return CollisionFlags.None;
		}

		// Moves the transform by speed over this frame's deltaTime, on the horizontal plane as Unity does
		// (Unity adds gravity, which needs ground that is not there).
		public bool SimpleMove(Vector3 speed)
		{
			Move(new Vector3(speed.x, 0f, speed.z) * Time.deltaTime);
			return isGrounded;
		}
	}

	public enum ForceMode
	{
		Impulse = 1,
		Acceleration = 5
	}

	public sealed class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public bool isKinematic { get; set; }
		public bool freezeRotation { get; set; }

		// No simulation: forces are accepted and move nothing.
		public void AddForce(Vector3 force, ForceMode mode) { }
		public void AddRelativeForce(Vector3 force, ForceMode mode) { }
		public void AddTorque(Vector3 torque, ForceMode mode) { }
	}

	public struct Ray
	{
		public Ray(Vector3 origin, Vector3 direction) { }
	}

	public struct RaycastHit
	{
		public Vector3 point { get; }
	}

	public class Collision
	{
		public Collider collider { get; }
	}

	public static class Physics
	{
		// There is no physics scene: a ray hits nothing.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = default(RaycastHit);
			return false;
		}

		public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore) { }
	}
}
