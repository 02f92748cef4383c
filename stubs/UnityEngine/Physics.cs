// Stand-in for the Unity engine: cameras, colliders, rigidbodies and a plain physics step (no
// rotation dynamics). Box and sphere colliders are axis-aligned shapes in world space with the
// scale applied; a body falls, is pushed out of what it hits and stops along that axis; a new
// contact sends OnCollisionEnter or OnTriggerEnter to both objects.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public float depth;
		public int cullingMask = -1;

		public static Camera main
		{
			get
			{
				// Any object tagged MainCamera that has a camera counts here, even when that
				// camera is disabled; Unity's Camera.main returns only an enabled camera.
				GameObject g = Engine.Live().FirstOrDefault(o => o.tag == "MainCamera" && o.camera != null);
				return g == null ? null : g.camera;
			}
		}

		// Orthographic: from the camera's position plus the screen offset scaled by
		// orthographicSize (half the screen height), along the camera's forward.
		public Ray ScreenPointToRay(Vector3 position)
		{
			// Every camera is treated as orthographic here; Unity casts a ray that spreads out
			// from a perspective camera.
			float unit = orthographicSize / (Screen.height / 2f);
			Vector3 o = transform.position + transform.right * ((position.x - Screen.width / 2f) * unit) + transform.up * ((position.y - Screen.height / 2f) * unit);
			return new Ray(o, transform.forward);
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
		public Vector3 GetPoint(float distance) { return origin + direction * distance; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody r = t.gameObject.rigidbody;
					if (r != null) return r;
				}
				return null;
			}
		}

		internal Vector3 WorldCenter { get { return transform.TransformPoint(center); } }
		// Half the size of the world-space box around the shape.
		internal virtual Vector3 Extents { get { return Vector3.zero; } }
		internal virtual bool IsSphere { get { return false; } }
		internal float Radius { get { return Extents.x; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		internal override Vector3 Extents
		{
			// The rotation is ignored, so a turned box still collides as an axis-aligned box;
			// Unity's box colliders turn with their object.
			get { Vector3 s = Vector3.Scale(transform.lossyScale, size) / 2; return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)); }
		}
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		internal override bool IsSphere { get { return true; } }
		internal override Vector3 Extents
		{
			get { Vector3 s = transform.lossyScale; float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); return new Vector3(r, r, r); }
		}
	}

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
		FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		public bool useGravity = true;
		public RigidbodyConstraints constraints;
		Vector3 force;

		public void AddForce(Vector3 f) { force += f; }

		// Pushes away from the point, fading to nothing at the radius; the point is taken
		// upwardsModifier lower, so the push also lifts.
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
		{
			Vector3 d = transform.position - explosionPosition;
			float dist = d.magnitude;
			if (explosionRadius > 0 && dist > explosionRadius) return;
			float fade = explosionRadius > 0 ? 1 - dist / explosionRadius : 1;
			Vector3 dir = (d + Vector3.up * upwardsModifier).normalized;
			force += dir * explosionForce * fade;
		}

		internal void Integrate(float dt)
		{
			HingeJoint hinge = gameObject.hingeJoint;
			if (hinge != null && hinge.connectedBody != null)
			{
				// The hinge only holds the body at the offset it had from the connected body on
				// its first step, with no swing; a Unity hinge lets the body rotate about its
				// axis.
				if (hinge.offset == null) hinge.offset = transform.position - hinge.connectedBody.transform.position;
				transform.position = hinge.connectedBody.transform.position + hinge.offset.Value;
				velocity = Vector3.zero;
				force = Vector3.zero;
				return;
			}
			velocity += force / mass * dt;
			force = Vector3.zero;
			if (useGravity) velocity += new Vector3(0, Physics.gravity * dt, 0);
			velocity = Free(velocity);
			transform.position += velocity * dt;
		}

		internal Vector3 Free(Vector3 v)
		{
			if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0;
			return v;
		}
	}

	public class HingeJoint : Component
	{
		public Rigidbody connectedBody;
		[NonSerialized] internal Vector3? offset;
	}

	public class Collision
	{
		public Collider collider;
		public Vector3 impactForceSum;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
	}

	public static class Physics
	{
		/// <summary>
		/// Unity's Physics.gravity is a settable Vector3 pointing down; here it is a fixed float
		/// used only on the y axis.
		/// </summary>
		public const float gravity = -9.81f;
		public const int DefaultRaycastLayers = ~4;
		const float Touch = 0.01f;
		static HashSet<Tuple<Collider, Collider>> contacts = new HashSet<Tuple<Collider, Collider>>();

		static List<Collider> Colliders()
		{
			return Engine.objects.Where(g => !g.destroyed && g.active).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled && !c.destroyed).ToList();
		}

		// ---- queries ----
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray.origin, ray.direction, out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { return Raycast(ray.origin, ray.direction, out hitInfo, distance, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask) { return Raycast(ray.origin, ray.direction, out hitInfo, distance, layerMask); }
		public static bool Raycast(Ray ray, float distance, int layerMask) { RaycastHit h; return Raycast(ray.origin, ray.direction, out h, distance, layerMask); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance) { return Raycast(origin, direction, out hitInfo, distance, DefaultRaycastLayers); }

		// The nearest hit, along the direction, within the distance, on the layers of the mask.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = float.PositiveInfinity;
			foreach (Collider c in Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				float t = c.IsSphere ? HitSphere(origin, d, c.WorldCenter, c.Radius) : HitBox(origin, d, c.WorldCenter, c.Extents);
				if (t >= 0 && t <= distance && t < best)
				{
					best = t;
					hitInfo = new RaycastHit { collider = c, distance = t, point = origin + d * t };
				}
			}
			return hitInfo.collider != null;
		}

		// Entry distance of a ray into a box; -1 when it misses or starts inside.
		static float HitBox(Vector3 o, Vector3 d, Vector3 c, Vector3 e)
		{
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, lo = { c.x - e.x, c.y - e.y, c.z - e.z }, hi = { c.x + e.x, c.y + e.y, c.z + e.z };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(ds[i]) < 1e-9f)
				{
					if (os[i] < lo[i] || os[i] > hi[i]) return -1;
					continue;
				}
				float a = (lo[i] - os[i]) / ds[i], b = (hi[i] - os[i]) / ds[i];
				tmin = Math.Max(tmin, Math.Min(a, b));
				tmax = Math.Min(tmax, Math.Max(a, b));
			}
			return tmax >= tmin && tmin >= 0 ? tmin : -1;
		}

		static float HitSphere(Vector3 o, Vector3 d, Vector3 c, float r)
		{
			Vector3 m = o - c;
			float b = Vector3.Dot(m, d), k = m.sqrMagnitude - r * r;
			if (k < 0) return -1;
			float disc = b * b - k;
			if (disc < 0) return -1;
			float t = -b - (float)Math.Sqrt(disc);
			return t >= 0 ? t : -1;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return Colliders().Where(c => Distance(c, position) <= radius).ToArray();
		}

		// Distance from a point to a collider's shape (0 inside).
		static float Distance(Collider c, Vector3 p)
		{
			Vector3 w = c.WorldCenter, e = c.Extents;
			if (c.IsSphere) return Math.Max(0, (p - w).magnitude - c.Radius);
			Vector3 q = new Vector3(Mathf.Clamp(p.x, w.x - e.x, w.x + e.x), Mathf.Clamp(p.y, w.y - e.y, w.y + e.y), Mathf.Clamp(p.z, w.z - e.z, w.z + e.z));
			return (p - q).magnitude;
		}

		static bool Overlap(Collider a, Collider b, float tolerance)
		{
			if (a.IsSphere && b.IsSphere) return (a.WorldCenter - b.WorldCenter).magnitude <= a.Radius + b.Radius + tolerance;
			if (a.IsSphere) return Distance(b, a.WorldCenter) <= a.Radius + tolerance;
			if (b.IsSphere) return Distance(a, b.WorldCenter) <= b.Radius + tolerance;
			return Boxes(a, b, tolerance);
		}

		// The world-space boxes around the two shapes overlap.
		static bool Boxes(Collider a, Collider b, float tolerance)
		{
			Vector3 d = a.WorldCenter - b.WorldCenter, e = a.Extents + b.Extents;
			return Math.Abs(d.x) <= e.x + tolerance && Math.Abs(d.y) <= e.y + tolerance && Math.Abs(d.z) <= e.z + tolerance;
		}

		// ---- the step ----
		internal static void Step()
		{
			float dt = Engine.FrameTime;
			foreach (Rigidbody r in Engine.objects.Where(g => !g.destroyed && g.active).Select(g => g.rigidbody).Where(r => r != null).ToList())
				r.Integrate(dt);

			List<Collider> all = Colliders();
			var now = new HashSet<Tuple<Collider, Collider>>();
			var fresh = new List<Tuple<Collider, Collider, Vector3>>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if ((ra == null && rb == null) || ra == rb) continue;
					var key = Tuple.Create(a, b);
					// A contact that still touches, box against box, stays the same contact: Separate
					// puts a sphere out as a box.
					if (!Overlap(a, b, Touch) && !(contacts.Contains(key) && Boxes(a, b, Touch))) continue;
					now.Add(key);
					Vector3 rel = (ra == null ? Vector3.zero : ra.velocity) - (rb == null ? Vector3.zero : rb.velocity);
					if (!contacts.Contains(key)) fresh.Add(Tuple.Create(a, b, rel));
					if (!a.isTrigger && !b.isTrigger && Overlap(a, b, 0)) Separate(a, ra, b, rb);
				}
			contacts = now;

			// Only the first frame of a contact sends a message; Unity also sends OnCollisionStay
			// and OnCollisionExit, or OnTriggerStay and OnTriggerExit.
			foreach (var f in fresh)
			{
				Collider a = f.Item1, b = f.Item2;
				if (a.destroyed || b.destroyed) continue;
				if (a.isTrigger || b.isTrigger)
				{
					Engine.Notify(a.gameObject, "OnTriggerEnter", b);
					Engine.Notify(b.gameObject, "OnTriggerEnter", a);
				}
				else
				{
					Engine.Notify(a.gameObject, "OnCollisionEnter", new Collision { collider = b, impactForceSum = f.Item3 });
					Engine.Notify(b.gameObject, "OnCollisionEnter", new Collision { collider = a, impactForceSum = -f.Item3 });
				}
			}
		}

		// Puts the moving body (or both) back out along the axis of least overlap, stopping it there.
		static void Separate(Collider a, Rigidbody ra, Collider b, Rigidbody rb)
		{
			Vector3 d = a.WorldCenter - b.WorldCenter, e = a.Extents + b.Extents;
			float px = e.x - Math.Abs(d.x), py = e.y - Math.Abs(d.y), pz = e.z - Math.Abs(d.z);
			Vector3 axis;
			float depth;
			if (px <= py && px <= pz) { axis = new Vector3(d.x < 0 ? -1 : 1, 0, 0); depth = px; }
			else if (py <= pz) { axis = new Vector3(0, d.y < 0 ? -1 : 1, 0); depth = py; }
			else { axis = new Vector3(0, 0, d.z < 0 ? -1 : 1); depth = pz; }
			bool moveA = ra != null && ra.Free(axis) != Vector3.zero, moveB = rb != null && rb.Free(axis) != Vector3.zero;
			float share = moveA && moveB ? 0.5f : 1;
			// The overlap is removed and the velocity along that axis is zeroed, with no bounce,
			// friction or rotation; Unity's solver applies the physic materials' bounce and
			// friction.
			if (moveA) { ra.transform.position += axis * depth * share; ra.velocity = Stop(ra.velocity, axis); }
			if (moveB) { rb.transform.position -= axis * depth * share; rb.velocity = Stop(rb.velocity, axis); }
		}

		static Vector3 Stop(Vector3 v, Vector3 axis)
		{
			if (axis.x != 0) v.x = 0;
			if (axis.y != 0) v.y = 0;
			if (axis.z != 0) v.z = 0;
			return v;
		}

		// A press on a collider sends OnMouseDown to its object: the cameras are tried from the
		// highest depth down, each seeing the layers of its culling mask.
		internal static void MouseDown()
		{
			var cams = Engine.Live().Select(g => g.camera).Where(c => c != null && c.enabled).OrderByDescending(c => c.depth).ToList();
			foreach (Camera cam in cams)
			{
				RaycastHit hit;
				if (Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity, cam.cullingMask & DefaultRaycastLayers))
				{
					Engine.Notify(hit.collider.gameObject, "OnMouseDown", null);
					return;
				}
			}
		}
	}
}
