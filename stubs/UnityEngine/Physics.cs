// Stand-in for the engine's physics and camera (UnityEngine): bodies under gravity, box colliders,
// ray casts, trigger messages, and the camera's screen-to-world mapping. Plain, not the engine's solver.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Moves bodies by plain Euler steps and tests axis-aligned boxes built from position and
	/// scale. This is far simpler than Unity's solver, and the differences are noted below.
	/// </summary>
	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0,
		FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezePosition = 14,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezeRotation = 112,
		FreezeAll = 126
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public bool isKinematic { get; set; }
		public bool useGravity { get; set; } = true;
		public RigidbodyConstraints constraints { get; set; }
		[NonSerialized] Vector3 force;

		/// <summary>A force over the next fixed step, on a mass of 1.</summary>
		public void AddForce(Vector3 f) { force += f; }
		/// <summary>
		/// This adds straight to angular velocity, as if the body had unit inertia, whereas Unity
		/// divides torque by the inertia tensor.
		/// </summary>
		public void AddRelativeTorque(float x, float y, float z) { angularVelocity += transform.rotation * new Vector3(x, y, z) * Time.fixedDeltaTime; }

		internal void Move(Vector3 from, float dt)
		{
			if (isKinematic) { force = Vector3.zero; return; }
			Vector3 v = velocity + force * dt;
			force = Vector3.zero;
			if (useGravity) v += Physics.gravity * dt;
			if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0;
			velocity = v;
			transform.position = from + v * dt;
			// Any single rotation flag stops all turning here, whereas Unity freezes each axis
			// separately. No drag slows either velocity.
			if ((constraints & RigidbodyConstraints.FreezeRotation) == 0 && angularVelocity.magnitude > 0)
				transform.rotation = Quaternion.AngleAxis(angularVelocity.magnitude * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
		}
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }

		/// <summary>The box of the object's position and scale; rotation is left out.</summary>
		internal bool Box(out Vector3 min, out Vector3 max)
		{
			Vector3 c = transform.position, s = transform.lossyScale;
			Vector3 half = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) / 2;
			min = c - half;
			max = c + half;
			return enabled && gameObject.activeInHierarchy && !destroyed;
		}
	}

	public class BoxCollider : Collider { }

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public float distance { get; internal set; }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static List<T> All<T>() where T : Component
		{
			List<T> list = new List<T>();
			foreach (GameObject go in EngineLoop.objects)
				if (go.activeInHierarchy)
					foreach (Component c in go.components) if (c is T t) list.Add(t);
			return list;
		}

		static int Depth(Transform t) { return t.parent == null ? 0 : 1 + Depth(t.parent); }

		/// <summary>One fixed step: bodies move in world space, parents before children; then trigger messages.</summary>
		internal static void Simulate(float dt)
		{
			List<Rigidbody> bodies = All<Rigidbody>();
			bodies.Sort((a, b) => Depth(a.transform).CompareTo(Depth(b.transform)));
			Vector3[] from = bodies.ConvertAll(b => b.transform.position).ToArray();
			for (int i = 0; i < bodies.Count; i++) bodies[i].Move(from[i], dt);

			List<Collider> colliders = All<Collider>();
			var now = new HashSet<(Collider, Collider)>();
			foreach (Collider a in colliders)
				foreach (Collider b in colliders)
					if (a != b && (a.isTrigger || b.isTrigger) && Overlap(a, b)) now.Add((a, b));
			// Only Enter and Stay messages are sent, never OnTriggerExit. Neither collider needs a
			// Rigidbody, whereas Unity requires one for trigger messages.
			foreach (var pair in now)
				if (pair.Item1)
					pair.Item1.gameObject.SendMessage(touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter", pair.Item2);
			touching.Clear();
			touching.UnionWith(now);
		}

		static bool Overlap(Collider a, Collider b)
		{
			if (!a.Box(out Vector3 amin, out Vector3 amax) || !b.Box(out Vector3 bmin, out Vector3 bmax)) return false;
			return amin.x <= bmax.x && bmin.x <= amax.x && amin.y <= bmax.y && bmin.y <= amax.y && amin.z <= bmax.z && bmin.z <= amax.z;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			RaycastHit[] hits = RaycastAll(ray, distance, layerMask);
			hitInfo = hits.Length > 0 ? hits[0] : default(RaycastHit);
			return hits.Length > 0;
		}

		/// <summary>Every box on the masked layers along the ray, nearest first.</summary>
		public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider c in All<Collider>())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0 || !c.Box(out Vector3 min, out Vector3 max)) continue;
				// Because near starts at 0, a ray whose origin lies inside a box hits it at
				// distance 0. Unity's raycasts skip colliders that contain their origin.
				float near = 0, far = distance;
				if (Slab(ray.origin.x, ray.direction.x, min.x, max.x, ref near, ref far)
					&& Slab(ray.origin.y, ray.direction.y, min.y, max.y, ref near, ref far)
					&& Slab(ray.origin.z, ray.direction.z, min.z, max.z, ref near, ref far))
					hits.Add(new RaycastHit { collider = c, distance = near });
			}
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits.ToArray();
		}

		static bool Slab(float origin, float dir, float min, float max, ref float near, ref float far)
		{
			if (Math.Abs(dir) < 1e-8f) return origin >= min && origin <= max;
			float t1 = (min - origin) / dir, t2 = (max - origin) / dir;
			near = Math.Max(near, Math.Min(t1, t2));
			far = Math.Min(far, Math.Max(t1, t2));
			return near <= far;
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public float nearClipPlane = 0.3f;

		/// <summary>The active camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}

		/// <summary>The camera-space direction through a screen pixel, at depth 1.</summary>
		Vector3 Through(Vector3 screen)
		{
			float h = Mathf.Tan(fieldOfView / 2 * Mathf.Deg2Rad), aspect = (float)Screen.width / Screen.height;
			return new Vector3((screen.x / Screen.width * 2 - 1) * h * aspect, (screen.y / Screen.height * 2 - 1) * h, 1);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 dir = transform.rotation * Through(position);
			return new Ray(transform.position + dir * nearClipPlane, dir);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return transform.position + transform.rotation * (Through(position) * position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = Mathf.Tan(fieldOfView / 2 * Mathf.Deg2Rad), aspect = (float)Screen.width / Screen.height;
			return new Vector3((local.x / (local.z * h * aspect) + 1) / 2 * Screen.width, (local.y / (local.z * h) + 1) / 2 * Screen.height, local.z);
		}
	}
}
