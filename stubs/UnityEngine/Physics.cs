// Stand-in for Unity's physics: no simulation. Bodies keep mass, drag and velocity; contacts come from the host.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force, Impulse }

	public class Rigidbody : Component
	{
		public float mass = 1f;
		public float drag;
		public Vector3 velocity;

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			velocity += force / mass * (mode == ForceMode.Impulse ? 1f : Time.fixedDeltaTime);
		}

		/// <summary>Pushes away from the centre, less with distance, nothing beyond the radius.</summary>
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
		{
			Vector3 away = transform.position - explosionPosition;
			float distance = away.magnitude;
			if (distance > explosionRadius) return;
			Vector3 direction = distance > 1e-5f ? away / distance : new Vector3(0, 1, 0);
			AddForce(direction * (explosionForce * (1f - distance / explosionRadius)), mode);
		}

		public void MovePosition(Vector3 position) { transform.position = position; }
	}

	public class Collider : Component
	{
		public bool isTrigger;

		/// <summary>The Rigidbody of this object or of a parent.</summary>
		public new Rigidbody rigidbody { get { return GetComponentInParent<Rigidbody>(); } }
	}

	public class Collision
	{
		public Collider collider { get; private set; }
		public GameObject gameObject { get { return collider.gameObject; } }

		public Collision(Collider other) { collider = other; }
	}

	public static class Physics
	{
		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			var found = new List<Collider>();
			foreach (GameObject go in EngineHost.Objects)
				foreach (Component c in go.components)
					if (c is Collider collider && go.activeInHierarchy && Vector3.Distance(go.transform.position, position) <= radius) found.Add(collider);
			return found.ToArray();
		}
	}
}
