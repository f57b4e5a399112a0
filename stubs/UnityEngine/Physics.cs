// Stand-in for Unity's engine, not Unity itself: bodies move by their velocity and rays meet sphere
// colliders; there is no gravity, drag or collision detection.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		public bool isKinematic;
		public Vector3 centerOfMass;

		public void AddRelativeForce (Vector3 force) { velocity = velocity + transform.rotation.Turn(force) * (Time.deltaTime / mass); }
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public class WheelCollider : Collider
	{
		public float motorTorque;
		public float brakeTorque;
	}

	public struct ContactPoint
	{
		public Collider otherCollider;
	}

	// What a script is told of a collision with the other collider: its body is that collider's own
	// Rigidbody, else its nearest parent's.
	public class Collision
	{
		public GameObject gameObject { get; private set; }
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get; private set; }
		public ContactPoint[] contacts { get; private set; }

		public Collision (Collider other)
		{
			for (Transform t = other.transform; t != null && rigidbody == null; t = t.parent)
				rigidbody = t.GetComponent<Rigidbody>();
			gameObject = rigidbody != null ? rigidbody.gameObject : other.gameObject;
			contacts = new ContactPoint[] { new ContactPoint { otherCollider = other } };
		}
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	public static class Physics
	{
		// The nearest sphere collider of an active object that the ray meets within distance, leaving
		// out one that holds the origin.
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			Vector3 d = direction.normalized;
			foreach (GameObject g in Host.scene.Where(g => g.active))
				foreach (SphereCollider sphere in g.components.OfType<SphereCollider>()) {
					Vector3 m = origin - g.transform.position;
					float b = System.Numerics.Vector3.Dot(m.N, d.N);
					float c = m.N.LengthSquared() - sphere.radius * sphere.radius;
					if (c <= 0 || b * b < c)
						continue;
					float along = -b - (float)Math.Sqrt(b * b - c);
					if (along >= 0 && along <= distance) {
						distance = along;
						hit.transform = g.transform;
					}
				}
			return hit.transform != null;
		}
	}
}
