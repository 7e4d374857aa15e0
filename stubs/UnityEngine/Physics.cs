// Stand-in for the Unity engine's physics (not the engine itself): bodies under gravity over a ground
// plane at y = 0, sphere, box and vertical-capsule colliders tested for overlap each frame, trigger and
// collision messages by name, and ray casts. Bodies and colliders register themselves when made; the
// frame loop steps them through Engine.physicsStep.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1 }

	/// <summary>A dynamic body is moved by its velocity, gravity and contacts; a kinematic one only by its transform (it still gets messages).</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1f, drag, angularDrag = 0.05f;
		public bool useGravity = true, isKinematic;
		internal Vector3 force, torque;

		public Rigidbody() { Physics.Register(this); }

		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

		public void AddForce(Vector3 f, ForceMode mode = ForceMode.Force)
		{
			if (mode == ForceMode.Impulse) velocity += f / Mass; else force += f;
		}
		public void AddTorque(Vector3 t, ForceMode mode = ForceMode.Force)
		{
			if (mode == ForceMode.Impulse) angularVelocity += t / Inertia; else torque += t;
		}

		internal float Mass { get { return Mathf.Max(mass, 1e-4f); } }
		internal bool Dynamic { get { return !isKinematic; } }
		/// <summary>As a solid ball of the first sphere's radius (0.5 without one).</summary>
		internal float Inertia
		{
			get
			{
				var s = GetComponent<SphereCollider>();
				float r = s != null ? s.radius : 0.5f;
				return Mathf.Max(0.4f * Mass * r * r, 1e-6f);
			}
		}
	}

	public class Collider : Component
	{
		public bool isTrigger, enabled = true;
		/// <summary>What a physics material would hold: bounce kept on impact (0..1, averaged over the two colliders; none below 2 units/s), and the friction that slows a body moving on the ground (deceleration = friction × gravity).</summary>
		public float bounciness, friction = 0.6f;
		internal readonly int id;

		public Collider() { id = Physics.Register(this); }

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (var t = transform; t != null; t = t.parent)
				{
					var rb = t.GetComponent<Rigidbody>();
					if (rb != null) return rb;
				}
				return null;
			}
		}

		internal bool Active { get { return enabled && !destroyed && go != null && go.activeInHierarchy; } }
		internal virtual Shape World() { return default(Shape); }

		internal Vector3 Scale()
		{
			var s = Vector3.one;
			for (var t = transform; t != null; t = t.parent) s = Vector3.Scale(s, t.localScale);
			return new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z));
		}
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		public Vector3 center;

		internal override Shape World()
		{
			var s = Scale();
			var c = transform.TransformPoint(center);
			return new Shape { a = c, b = c, r = radius * Mathf.Max(s.x, Mathf.Max(s.y, s.z)) };
		}
	}

	/// <summary>Along its object's up axis.</summary>
	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f, height = 2f;
		public Vector3 center;

		internal override Shape World()
		{
			var s = Scale();
			var c = transform.TransformPoint(center);
			var axis = transform.rotation * Vector3.up;
			float r = radius * Mathf.Max(s.x, s.z), half = Mathf.Max(0f, height * s.y / 2f - r);
			return new Shape { a = c - axis * half, b = c + axis * half, r = r };
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one, center;

		internal override Shape World()
		{
			return new Shape { box = true, a = transform.TransformPoint(center), rot = transform.rotation, e = Vector3.Scale(size, Scale()) / 2f };
		}
	}

	/// <summary>A round shape is the segment a–b swollen by r (a sphere when a = b); a box has centre a, rotation rot and half sizes e.</summary>
	internal struct Shape
	{
		public bool box;
		public Vector3 a, b, e;
		public float r;
		public Quaternion rot;

		public float Lowest
		{
			get
			{
				if (!box) return Mathf.Min(a.y, b.y) - r;
				var ext = Extents();
				return a.y - ext.y;
			}
		}

		/// <summary>Half sizes of the world-aligned box around it.</summary>
		public Vector3 Extents()
		{
			Vector3 x = rot * Vector3.right, y = rot * Vector3.up, z = rot * Vector3.forward;
			return new Vector3(
				Mathf.Abs(x.x) * e.x + Mathf.Abs(y.x) * e.y + Mathf.Abs(z.x) * e.z,
				Mathf.Abs(x.y) * e.x + Mathf.Abs(y.y) * e.y + Mathf.Abs(z.y) * e.z,
				Mathf.Abs(x.z) * e.x + Mathf.Abs(y.z) * e.y + Mathf.Abs(z.z) * e.z);
		}

		public Vector3 ClosestOnBox(Vector3 p)
		{
			var l = Quaternion.Inverse(rot) * (p - a);
			return a + rot * new Vector3(Mathf.Clamp(l.x, -e.x, e.x), Mathf.Clamp(l.y, -e.y, e.y), Mathf.Clamp(l.z, -e.z, e.z));
		}
	}

	/// <summary>Normal points from the second shape toward the first; depth below 0 is a gap.</summary>
	internal struct Contact
	{
		public Vector3 normal, point;
		public float depth;
	}

	public struct ContactPoint
	{
		public Vector3 point, normal;
	}

	/// <summary>What one object is told of a touch: the other collider and body, and the contact with its normal pointing toward the receiver.</summary>
	public class Collision
	{
		public Collider collider { get; internal set; }
		public Rigidbody rigidbody { get; internal set; }
		public ContactPoint[] contacts { get; internal set; }
		public GameObject gameObject { get { return rigidbody != null ? rigidbody.gameObject : collider.gameObject; } }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
	}

	/// <summary>Every object is on layer 0, "Default".</summary>
	public struct LayerMask
	{
		public static int NameToLayer(string layerName) { return layerName == "Default" ? 0 : -1; }
	}

	/// <summary>Pairs with no Rigidbody between them are not tested. Unlike the engine, kinematic bodies get messages from static and kinematic colliders too; only dynamic bodies are pushed apart.</summary>
	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
		const float contactOffset = 0.01f, bounceThreshold = 2f, maxAngularVelocity = 7f, maxStep = 0.02f, maxTravel = 0.2f;
		static readonly List<Rigidbody> bodies = new List<Rigidbody>();
		static readonly List<Collider> colliders = new List<Collider>();
		static HashSet<long> touching = new HashSet<long>(), inside = new HashSet<long>();
		static int lastId;

		internal static void Register(Rigidbody body) { bodies.Add(body); Hook(); }
		internal static int Register(Collider collider) { colliders.Add(collider); Hook(); return ++lastId; }
		static void Hook() { if (Engine.physicsStep == null) Engine.physicsStep = Step; }

		static bool Live(Component c) { return !c.destroyed && c.go != null && !c.go.destroyed; }

		/// <summary>One frame: in sub-steps of at most 0.02 s, and short enough that no body moves more than 0.2 in one; then the messages of the frame, one per pair.</summary>
		internal static void Step(float dt)
		{
			bodies.RemoveAll(b => !Live(b));
			colliders.RemoveAll(c => !Live(c));
			float fastest = 0f;
			foreach (var b in bodies) if (b.Dynamic && b.go.activeInHierarchy) fastest = Mathf.Max(fastest, b.velocity.magnitude);
			int n = Mathf.Clamp(Mathf.Max(Mathf.CeilToInt(dt / maxStep - 1e-4f), Mathf.CeilToInt(fastest * dt / maxTravel)), 1, 16);
			for (int i = 0; i < n; i++) SubStep(dt / n);
			foreach (var b in bodies) { b.force = Vector3.zero; b.torque = Vector3.zero; }
			Post();
		}

		/// <summary>Moves the dynamic bodies, parts what touches, then sets them on the ground.</summary>
		static void SubStep(float h)
		{
			var active = colliders.Where(c => c.Active).Select(c => (c, rb: c.attachedRigidbody)).ToArray();
			var moving = bodies.Where(b => b.Dynamic && Live(b) && b.go.activeInHierarchy).ToArray();
			foreach (var body in moving)
			{
				var t = body.transform;
				var v = body.velocity;
				if (body.useGravity) v += gravity * h;
				v += body.force * (h / body.Mass);
				body.velocity = v * Mathf.Clamp01(1f - body.drag * h);
				var w = body.angularVelocity + body.torque * (h / body.Inertia);
				w *= Mathf.Clamp01(1f - body.angularDrag * h);
				body.angularVelocity = w.magnitude > maxAngularVelocity ? w.normalized * maxAngularVelocity : w;
				t.position += body.velocity * h;
				w = body.angularVelocity;
				if (w.sqrMagnitude > 1e-12f) t.rotation = Turn(w.normalized, w.magnitude * h) * t.rotation;
			}
			Touches(active);
			foreach (var body in moving) if (Live(body)) Ground(body, active.Where(x => x.rb == body && !x.c.isTrigger).Select(x => x.c).ToArray(), h);
		}

		static Quaternion Turn(Vector3 axis, float radians)
		{
			float s = Mathf.Sin(radians / 2f);
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, Mathf.Cos(radians / 2f));
		}

		/// <summary>The plane y = 0 holds a body up, bounces it and slows it by its first solid collider's material.</summary>
		static void Ground(Rigidbody body, Collider[] own, float h)
		{
			var t = body.transform;
			float lowest = own.Length == 0 ? t.position.y : own.Min(c => c.World().Lowest);
			if (lowest >= contactOffset) return;
			if (lowest < 0f) t.position += new Vector3(0f, -lowest, 0f);
			float bounce = own.Length > 0 ? own[0].bounciness : 0f, friction = own.Length > 0 ? own[0].friction : 0.6f;
			var v = body.velocity;
			if (v.y < 0f) v.y = -v.y > bounceThreshold ? -v.y * bounce : 0f;
			if (v.y <= 0.01f)
			{
				float speed = new Vector3(v.x, 0f, v.z).magnitude, slowed = Mathf.Max(0f, speed - friction * Mathf.Abs(gravity.y) * h);
				float k = speed > 1e-6f ? slowed / speed : 0f;
				v = new Vector3(v.x * k, v.y, v.z * k);
				body.angularVelocity *= k;
			}
			body.velocity = v;
		}

		static long Key(Collider a, Collider b)
		{
			int lo = Math.Min(a.id, b.id), hi = Math.Max(a.id, b.id);
			return ((long)lo << 32) | (uint)hi;
		}

		/// <summary>The pairs that touched or overlapped in this frame's sub-steps, in the order first met, with their latest contact.</summary>
		static readonly List<(long key, Collider a, Rigidbody ra, Collider b, Rigidbody rb, Contact k)> met = new List<(long, Collider, Rigidbody, Collider, Rigidbody, Contact)>();

		static void Touches((Collider c, Rigidbody rb)[] active)
		{
			for (int i = 0; i < active.Length; i++)
				for (int j = i + 1; j < active.Length; j++)
				{
					var (a, ra) = active[i];
					var (b, rb) = active[j];
					if (ra == null && rb == null || ra != null && ra == rb) continue;
					var k = Touch(a.World(), b.World());
					if (k.depth <= (a.isTrigger || b.isTrigger ? 0f : -contactOffset)) continue;
					if (!a.isTrigger && !b.isTrigger) Resolve(a, ra, b, rb, k);
					long key = Key(a, b);
					int at = met.FindIndex(m => m.key == key);
					if (at < 0) met.Add((key, a, ra, b, rb, k)); else met[at] = (key, a, ra, b, rb, k);
				}
		}

		/// <summary>OnTriggerEnter to both on entering; OnCollisionEnter to both on the first frame of a touch, OnCollisionStay on the next ones.</summary>
		static void Post()
		{
			var nowTouching = new HashSet<long>();
			var nowInside = new HashSet<long>();
			var mail = new List<(Collider to, string message, object arg)>();
			foreach (var (key, a, ra, b, rb, k) in met)
			{
				if (a.isTrigger || b.isTrigger)
				{
					nowInside.Add(key);
					if (inside.Contains(key)) continue;
					mail.Add((a, "OnTriggerEnter", b));
					mail.Add((b, "OnTriggerEnter", a));
					continue;
				}
				nowTouching.Add(key);
				string message = touching.Contains(key) ? "OnCollisionStay" : "OnCollisionEnter";
				mail.Add((a, message, new Collision { collider = b, rigidbody = rb, contacts = new[] { new ContactPoint { point = k.point, normal = k.normal } } }));
				mail.Add((b, message, new Collision { collider = a, rigidbody = ra, contacts = new[] { new ContactPoint { point = k.point, normal = -k.normal } } }));
			}
			met.Clear();
			touching = nowTouching;
			inside = nowInside;
			foreach (var (to, message, arg) in mail)
			{
				if (!Live(to)) continue;
				Deliver(to.gameObject, message, arg);
				var rb = to.attachedRigidbody;
				if (rb != null && rb.gameObject != to.gameObject) Deliver(rb.gameObject, message, arg);
			}
		}

		/// <summary>Sent to every script on the object, enabled or not, as the engine does.</summary>
		static void Deliver(GameObject go, string message, object arg)
		{
			if (!go || !go.activeInHierarchy) return;
			foreach (var c in go.components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed) Messages.Call(mb, message, arg);
		}

		/// <summary>Pushes dynamic bodies apart by their inverse masses and stops (or bounces) their approach along the normal.</summary>
		static void Resolve(Collider a, Rigidbody ra, Collider b, Rigidbody rb, Contact k)
		{
			bool da = ra != null && ra.Dynamic, db = rb != null && rb.Dynamic;
			if (!da && !db) return;
			float ia = da ? 1f / ra.Mass : 0f, ib = db ? 1f / rb.Mass : 0f, sum = ia + ib;
			if (k.depth > 0f)
			{
				if (da) ra.transform.position += k.normal * (k.depth * ia / sum);
				if (db) rb.transform.position -= k.normal * (k.depth * ib / sum);
			}
			float vn = Vector3.Dot((da ? ra.velocity : Vector3.zero) - (db ? rb.velocity : Vector3.zero), k.normal);
			if (vn >= 0f) return;
			float e = -vn > bounceThreshold ? (a.bounciness + b.bounciness) / 2f : 0f, j = -(1f + e) * vn / sum;
			if (da) ra.velocity += k.normal * (j * ia);
			if (db) rb.velocity -= k.normal * (j * ib);
		}

		internal static Contact Touch(Shape a, Shape b)
		{
			if (a.box && b.box) return Boxes(a, b);
			if (a.box) { var k = RoundBox(b, a); k.normal = -k.normal; return k; }
			if (b.box) return RoundBox(a, b);
			Segments(a.a, a.b, b.a, b.b, out var p, out var q);
			var d = p - q;
			float dist = d.magnitude;
			Vector3 n;
			if (dist > 1e-6f) n = d / dist;
			else
			{
				var side = (a.a + a.b) / 2f - (b.a + b.b) / 2f;
				side.y = 0f;
				n = side.sqrMagnitude > 1e-12f ? side.normalized : Vector3.up;
			}
			return new Contact { normal = n, depth = a.r + b.r - dist, point = (p - n * a.r + q + n * b.r) / 2f };
		}

		static Contact RoundBox(Shape s, Shape box)
		{
			var p = Closest(s.a, s.b, box.a);
			for (int i = 0; i < 4; i++) p = Closest(s.a, s.b, box.ClosestOnBox(p));
			var q = box.ClosestOnBox(p);
			var d = p - q;
			float dist = d.magnitude;
			if (dist > 1e-6f)
			{
				var n = d / dist;
				return new Contact { normal = n, depth = s.r - dist, point = (p - n * s.r + q) / 2f };
			}
			var l = Quaternion.Inverse(box.rot) * (p - box.a);
			float px = box.e.x - Mathf.Abs(l.x), py = box.e.y - Mathf.Abs(l.y), pz = box.e.z - Mathf.Abs(l.z);
			Vector3 axis; float pen;
			if (px <= py && px <= pz) { axis = new Vector3(l.x < 0 ? -1f : 1f, 0f, 0f); pen = px; }
			else if (py <= pz) { axis = new Vector3(0f, l.y < 0 ? -1f : 1f, 0f); pen = py; }
			else { axis = new Vector3(0f, 0f, l.z < 0 ? -1f : 1f); pen = pz; }
			var normal = box.rot * axis;
			return new Contact { normal = normal, depth = s.r + pen, point = p + normal * ((pen - s.r) / 2f) };
		}

		/// <summary>Two boxes are compared as the world-aligned boxes around them.</summary>
		static Contact Boxes(Shape a, Shape b)
		{
			Vector3 ea = a.Extents(), eb = b.Extents(), d = a.a - b.a;
			float ox = ea.x + eb.x - Mathf.Abs(d.x), oy = ea.y + eb.y - Mathf.Abs(d.y), oz = ea.z + eb.z - Mathf.Abs(d.z);
			var k = new Contact();
			if (ox <= oy && ox <= oz) { k.depth = ox; k.normal = new Vector3(d.x < 0 ? -1f : 1f, 0f, 0f); }
			else if (oy <= oz) { k.depth = oy; k.normal = new Vector3(0f, d.y < 0 ? -1f : 1f, 0f); }
			else { k.depth = oz; k.normal = new Vector3(0f, 0f, d.z < 0 ? -1f : 1f); }
			Vector3 lo = new Vector3(Mathf.Max(a.a.x - ea.x, b.a.x - eb.x), Mathf.Max(a.a.y - ea.y, b.a.y - eb.y), Mathf.Max(a.a.z - ea.z, b.a.z - eb.z));
			Vector3 hi = new Vector3(Mathf.Min(a.a.x + ea.x, b.a.x + eb.x), Mathf.Min(a.a.y + ea.y, b.a.y + eb.y), Mathf.Min(a.a.z + ea.z, b.a.z + eb.z));
			k.point = (lo + hi) / 2f;
			return k;
		}

		static Vector3 Closest(Vector3 a, Vector3 b, Vector3 p)
		{
			var ab = b - a;
			float len = ab.sqrMagnitude;
			return len < 1e-12f ? a : a + ab * Mathf.Clamp01(Vector3.Dot(p - a, ab) / len);
		}

		/// <summary>Closest points of segments p1–q1 and p2–q2; for parallel ones, the middle of their common stretch.</summary>
		static void Segments(Vector3 p1, Vector3 q1, Vector3 p2, Vector3 q2, out Vector3 c1, out Vector3 c2)
		{
			Vector3 d1 = q1 - p1, d2 = q2 - p2, r = p1 - p2;
			float a = d1.sqrMagnitude, e = d2.sqrMagnitude, f = Vector3.Dot(d2, r), s, t;
			const float eps = 1e-10f;
			if (a <= eps && e <= eps) { s = 0f; t = 0f; }
			else if (a <= eps) { s = 0f; t = Mathf.Clamp01(f / e); }
			else if (e <= eps) { t = 0f; s = Mathf.Clamp01(-Vector3.Dot(d1, r) / a); }
			else
			{
				float b = Vector3.Dot(d1, d2), c = Vector3.Dot(d1, r), denom = a * e - b * b;
				if (denom <= 1e-6f * a * e)
				{
					float t0 = Vector3.Dot(p2 - p1, d1) / a, t1 = Vector3.Dot(q2 - p1, d1) / a;
					float lo = Mathf.Max(0f, Mathf.Min(t0, t1)), hi = Mathf.Min(1f, Mathf.Max(t0, t1));
					s = lo <= hi ? (lo + hi) / 2f : (hi < 0f ? 0f : 1f);
					t = Mathf.Clamp01(Vector3.Dot(p1 + d1 * s - p2, d2) / e);
				}
				else
				{
					s = Mathf.Clamp01((b * f - c * e) / denom);
					t = (b * s + f) / e;
					if (t < 0f) { t = 0f; s = Mathf.Clamp01(-c / a); }
					else if (t > 1f) { t = 1f; s = Mathf.Clamp01((b - c) / a); }
				}
			}
			c1 = p1 + d1 * s;
			c2 = p2 + d2 * t;
		}

		/// <summary>The nearest collider the ray enters within maxDistance (triggers too; not one the ray starts inside).</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = default(RaycastHit);
			if ((layerMask & 1) == 0) return false;
			bool found = false;
			foreach (var c in colliders.ToArray())
			{
				if (!c.Active || !Cast(c.World(), ray, maxDistance, out float t, out Vector3 n)) continue;
				maxDistance = t;
				hitInfo = new RaycastHit { point = ray.origin + ray.direction * t, normal = n, distance = t, collider = c };
				found = true;
			}
			return found;
		}

		static bool Cast(Shape s, Ray ray, float max, out float t, out Vector3 n)
		{
			t = 0f; n = Vector3.zero;
			var o = ray.origin; var d = ray.direction;
			if (s.box)
			{
				var inv = Quaternion.Inverse(s.rot);
				Vector3 lo = inv * (o - s.a), ld = inv * d;
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				int hitAxis = -1;
				for (int i = 0; i < 3; i++)
				{
					float oi = i == 0 ? lo.x : i == 1 ? lo.y : lo.z, di = i == 0 ? ld.x : i == 1 ? ld.y : ld.z, ei = i == 0 ? s.e.x : i == 1 ? s.e.y : s.e.z;
					if (Mathf.Abs(di) < 1e-9f) { if (Mathf.Abs(oi) > ei) return false; continue; }
					float t1 = (-ei - oi) / di, t2 = (ei - oi) / di;
					if (t1 > t2) { float x = t1; t1 = t2; t2 = x; }
					if (t1 > near) { near = t1; hitAxis = i; }
					far = Mathf.Min(far, t2);
					if (near > far) return false;
				}
				if (hitAxis < 0 || near < 0f || near > max) return false;
				float sign = (hitAxis == 0 ? ld.x : hitAxis == 1 ? ld.y : ld.z) > 0 ? -1f : 1f;
				t = near;
				n = s.rot * new Vector3(hitAxis == 0 ? sign : 0f, hitAxis == 1 ? sign : 0f, hitAxis == 2 ? sign : 0f);
				return true;
			}
			for (int i = 0; i < 200 && t <= max; i++)
			{
				var p = o + d * t;
				var axis = Closest(s.a, s.b, p);
				float gap = (p - axis).magnitude - s.r;
				if (gap < 1e-4f)
				{
					if (i == 0) return false;
					n = (p - axis).normalized;
					return true;
				}
				t += gap;
			}
			return false;
		}
	}
}
