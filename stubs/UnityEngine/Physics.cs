// Stand-in for the Unity engine's physics and navigation, plain: bodies move by velocity and forces, wheels
// drive, brake and grip along their forward, trigger boxes report who enters, rays hit nothing (no geometry),
// and the NavMesh is the track's line of points that the example gives it.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Rigidbody : Component {
		public Vector3 velocity;
		public float mass = 1, drag;
		internal Vector3 force;
		public void AddForce(Vector3 f) { force = force + f; }
	}

	public class Collider : Component {
		public bool isTrigger;
		public Vector3 size = new Vector3(1, 1, 1);
	}
	public class CapsuleCollider : Collider { }
	public class MeshCollider : Collider { }

	public class WheelCollider : Collider {
		public float motorTorque, brakeTorque, radius = 0.5f, rpm;
		/// <summary>
		/// Always grounded, unlike Unity, where this depends on the wheel touching a collider.
		/// </summary>
		public bool isGrounded => true;
	}

	public struct RaycastHit {
		public float distance;
	}

	public struct LayerMask {
		public int value;
		public static implicit operator LayerMask(int value) => new LayerMask { value = value };
	}

	public static class Physics {
		static readonly HashSet<(Collider, Collider)> inside = new HashSet<(Collider, Collider)>();

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask) {
			hit = default;
			return false;
		}

		internal static void Step() {
			float dt = Time.deltaTime;
			foreach (var body in Object.FindObjectsOfType<Rigidbody>()) {
				Vector3 v = body.velocity + body.force / body.mass * dt;
				body.force = Vector3.zero;
				foreach (var wheel in body.gameObject.Tree().SelectMany(o => o.components.OfType<WheelCollider>())) {
					Vector3 f = wheel.transform.forward;
					float along = Vector3.Dot(v, f) + wheel.motorTorque / wheel.radius / body.mass * dt;
					float brake = wheel.brakeTorque / wheel.radius / body.mass * dt;
					along = along > 0 ? Mathf.Max(0, along - brake) : Mathf.Min(0, along + brake);
					v = f * along;
					wheel.rpm = along / (2 * Mathf.PI * wheel.radius) * 60;
				}
				body.velocity = v * (1 - body.drag * dt);
				body.transform.position = body.transform.position + body.velocity * dt;
			}
			var colliders = Object.FindObjectsOfType<Collider>();
			foreach (var trigger in colliders.Where(c => c.isTrigger))
				foreach (var other in colliders.Where(c => !c.isTrigger)) {
					Vector3 d = other.transform.position - trigger.transform.position;
					bool within = Mathf.Abs(d.x) <= trigger.size.x / 2 && Mathf.Abs(d.y) <= trigger.size.y / 2 && Mathf.Abs(d.z) <= trigger.size.z / 2;
					// Only the trigger's object gets OnTriggerEnter and no exit message is sent;
					// Unity also tells the other object and sends OnTriggerExit.
					if (!within) inside.Remove((trigger, other));
					else if (inside.Add((trigger, other))) trigger.gameObject.SendMessage("OnTriggerEnter", other);
				}
		}
	}

	public class NavMeshPath {
		public Vector3[] corners = new Vector3[0];
	}

	public static class NavMesh {
		// The track's points in riding order; the example sets it.
		public static Vector3[] track = new Vector3[0];

		static int Nearest(Vector3 p) {
			int best = 0;
			for (int i = 1; i < track.Length; i++)
				if (Vector3.Distance(track[i], p) < Vector3.Distance(track[best], p)) best = i;
			return best;
		}

		public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path) {
			if (track.Length == 0) return false;
			int from = Nearest(sourcePosition), to = Nearest(targetPosition);
			int step = from <= to ? 1 : -1;
			path.corners = Enumerable.Range(0, System.Math.Abs(to - from) + 1).Select(i => track[from + i * step]).ToArray();
			return true;
		}
	}
}
