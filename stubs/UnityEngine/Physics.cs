// Stand-in for the Unity engine (UnityEngine): plain runtime so the game's scripts run without Unity.
// This file: colliders, rigidbodies, trigger messages, overlap queries and raycasts (all flat, in x/y).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1 }

	public struct LayerMask
	{
		int mask;
		public static implicit operator int(LayerMask m) => m.mask;
		public static implicit operator LayerMask(int v) => new LayerMask { mask = v };
	}

	/// <summary>A collider's flat shape in world space: an axis-aligned box, or a circle when radius &gt;= 0.</summary>
	internal struct Shape
	{
		public Vector2 c, half; public float radius;
		public float MinX => c.x - half.x; public float MaxX => c.x + half.x;
		public bool Overlaps(Shape o)
		{
			if (radius >= 0 && o.radius >= 0) return (c - o.c).sqrMagnitude <= (radius + o.radius) * (radius + o.radius);
			if (radius >= 0) return o.Overlaps(this);
			if (o.radius >= 0)
			{
				float dx = Math.Max(Math.Abs(o.c.x - c.x) - half.x, 0), dy = Math.Max(Math.Abs(o.c.y - c.y) - half.y, 0);
				return dx * dx + dy * dy <= o.radius * o.radius;
			}
			return Math.Abs(c.x - o.c.x) <= half.x + o.half.x && Math.Abs(c.y - o.c.y) <= half.y + o.half.y;
		}
		public static Shape Box(Vector2 c, Vector2 size) => new Shape { c = c, half = new Vector2(Math.Abs(size.x), Math.Abs(size.y)) * 0.5f, radius = -1 };
		public static Shape Circle(Vector2 c, float r) => new Shape { c = c, half = new Vector2(r, r), radius = r };
		public static Shape Box(Transform t, Vector3 offset, Vector2 size)
		{
			Vector3 s = t.lossyScale;
			// Rotation is ignored, so the box stays axis-aligned in world space, unlike Unity,
			// where a box collider turns with its transform; only the offset is rotated, through
			// TransformPoint.
			return Box(t.TransformPoint(offset), new Vector2(size.x * s.x, size.y * s.y));
		}
		public static Shape Circle(Transform t, Vector3 offset, float r)
		{
			Vector3 s = t.lossyScale;
			return Circle(t.TransformPoint(offset), Math.Abs(r) * Math.Max(Math.Abs(s.x), Math.Abs(s.y)));
		}
	}

	// ---- 3D ----
	public class Collider : Component
	{
		bool on = true;
		public bool enabled { get => on; set => on = value; }
		internal override bool IsOn => on;
		internal virtual Shape Shape() => UnityEngine.Shape.Box(transform, Vector3.zero, Vector2.one);
	}
	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
		internal override Shape Shape() => UnityEngine.Shape.Box(transform, center, size);
	}

	public class Rigidbody : Component
	{
		internal Vector3 force;
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		/// <summary>Mass 1: a force changes velocity over the next step, an impulse at once.</summary>
		public void AddForce(Vector3 f, ForceMode mode)
		{
			if (mode == ForceMode.Impulse) velocity += f; else force += f;
		}
		internal void Move(float dt)
		{
			// No gravity acts on 3D bodies and nothing stops them at other colliders, unlike
			// Unity, where a Rigidbody uses gravity by default and solid colliders push each other
			// apart.
			velocity += force * dt;
			force = Vector3.zero;
			transform.position += velocity * dt;
			Vector3 w = angularVelocity;
			if (w.sqrMagnitude > 0) transform.rotation = Quaternion.AngleAxis(w.magnitude * dt * Mathf.Rad2Deg, w) * transform.rotation;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public float distance { get; set; }
		public Collider collider { get; set; }
		public Transform transform => collider != null ? collider.transform : null;
	}

	// ---- 2D ----
	public class Collider2D : Behaviour
	{
		public Vector2 offset { get; set; }
		internal virtual Shape Shape() => UnityEngine.Shape.Box(transform, offset, Vector2.one);
	}
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = Vector2.one;
		internal override Shape Shape() => UnityEngine.Shape.Box(transform, offset, size);
	}
	public class CircleCollider2D : Collider2D
	{
		public float radius { get; set; } = 0.5f;
		internal override Shape Shape() => UnityEngine.Shape.Circle(transform, offset, radius);
	}
	/// <summary>Treated as a unit box.</summary>
	public class PolygonCollider2D : Collider2D
	{
	}

	public class Rigidbody2D : Component
	{
		internal Vector2 force;
		public Vector2 velocity { get; set; }
		public float gravityScale { get; set; } = 1f;
		/// <summary>Mass 1: the force changes velocity over the next step.</summary>
		public void AddForce(Vector2 f) => force += f;
		internal void Move(float dt)
		{
			// Bodies pass through one another here, unlike Unity, which resolves contacts between
			// non-trigger 2D colliders.
			velocity += force * dt + Physics2D.gravity * gravityScale * dt;
			force = Vector2.zero;
			transform.position += (Vector3)(velocity * dt);
		}
	}

	/// <summary>3D queries, and the per-step simulation shared by both worlds.</summary>
	public static class Physics
	{
		public const int DefaultRaycastLayers = -5;

		static readonly List<Component> colliders2D = new List<Component>(), colliders3D = new List<Component>(), bodies = new List<Component>();
		static HashSet<(Component, Component)> pairs2D = new HashSet<(Component, Component)>(), pairs3D = new HashSet<(Component, Component)>();

		internal static void Register(Component c)
		{
			if (c is Collider2D) colliders2D.Add(c);
			else if (c is Collider) colliders3D.Add(c);
			else bodies.Add(c);
		}
		internal static void Cleanup()
		{
			colliders2D.RemoveAll(c => c.destroyed); colliders3D.RemoveAll(c => c.destroyed); bodies.RemoveAll(c => c.destroyed);
		}
		internal static void Reset()
		{
			colliders2D.Clear(); colliders3D.Clear(); bodies.Clear(); pairs2D.Clear(); pairs3D.Clear();
		}

		static Shape ShapeOf(Component c) => c is Collider2D c2 ? c2.Shape() : ((Collider)c).Shape();
		static Component BodyOf(Component c) => c is Collider2D ? (Component)c.GetComponentInParent<Rigidbody2D>() : c.GetComponentInParent<Rigidbody>();

		/// <summary>One physics step: move the bodies, then send the trigger messages.</summary>
		internal static void Simulate(float dt)
		{
			foreach (Component b in bodies.ToArray())
				if (!b.destroyed && b.gameObject.Live) { if (b is Rigidbody2D r2) r2.Move(dt); else ((Rigidbody)b).Move(dt); }
			pairs2D = Triggers(colliders2D, pairs2D, "OnTriggerEnter2D", "OnTriggerStay2D", "OnTriggerExit2D");
			pairs3D = Triggers(colliders3D, pairs3D, "OnTriggerEnter", "OnTriggerStay", "OnTriggerExit");
		}

		static HashSet<(Component, Component)> Triggers(List<Component> list, HashSet<(Component, Component)> old, string enter, string stay, string exit)
		{
			// Any overlapping pair on different objects and bodies gets trigger messages, with no
			// trigger flag or rigidbody needed, and no collision messages are sent, unlike Unity,
			// which sends OnTrigger messages only when one collider is a trigger and one side has
			// a rigidbody.
			var items = list.Where(c => c.Running).Select(c => (c, s: ShapeOf(c), body: BodyOf(c))).OrderBy(e => e.s.MinX).ToArray();
			var now = new HashSet<(Component, Component)>();
			for (int i = 0; i < items.Length; i++)
				for (int j = i + 1; j < items.Length && items[j].s.MinX <= items[i].s.MaxX; j++)
				{
					var a = items[i]; var b = items[j];
					if (a.c.gameObject == b.c.gameObject || (a.body != null && a.body == b.body) || !a.s.Overlaps(b.s)) continue;
					now.Add(a.c.id < b.c.id ? (a.c, b.c) : (b.c, a.c));
				}
			foreach (var p in old) if (!now.Contains(p)) Notify(p, exit);
			foreach (var p in now.OrderBy(p => p.Item1.id).ThenBy(p => p.Item2.id).ToArray())
				if (p.Item1.Running && p.Item2.Running) Notify(p, old.Contains(p) ? stay : enter);
			return now;
		}

		/// <summary>Sends the message to every script on each side (disabled ones too), with the other side's collider.</summary>
		static void Notify((Component a, Component b) p, string message)
		{
			Deliver(p.a, p.b, message);
			Deliver(p.b, p.a, message);
		}
		static void Deliver(Component to, Component other, string message)
		{
			if (to.destroyed || !to.gameObject.Live) return;
			foreach (Component c in to.gameObject.components.ToArray())
				if (c is MonoBehaviour && !c.destroyed && to.gameObject.Live) Messages.Send(c, message, other, true);
		}

		static bool Accepts(Component c, int mask, float minDepth, float maxDepth)
		{
			if (!c.Running || (mask & (1 << c.gameObject.layer)) == 0) return false;
			float z = c.transform.position.z;
			return z >= minDepth && z <= maxDepth;
		}
		internal static IEnumerable<Collider2D> Query2D(Shape area, int mask, float minDepth, float maxDepth) =>
			colliders2D.ToArray().Where(c => Accepts(c, mask, minDepth, maxDepth) && ((Collider2D)c).Shape().Overlaps(area)).Cast<Collider2D>();

		/// <summary>The nearest 3D collider the ray enters, judged in x/y (colliders are flat shapes extended along z).</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = default;
			Vector3 d = direction.normalized;
			float best = float.PositiveInfinity;
			foreach (Component c in colliders3D.ToArray())
			{
				if (!Accepts(c, layerMask, float.NegativeInfinity, float.PositiveInfinity)) continue;
				float t = Enter(((Collider)c).Shape(), origin, d);
				if (t >= 0 && t <= maxDistance && t < best)
				{
					best = t;
					hitInfo = new RaycastHit { point = origin + d * t, distance = t, collider = (Collider)c };
				}
			}
			return best < float.PositiveInfinity;
		}

		/// <summary>Distance along the ray where it enters the shape in x/y; -1 when it misses or starts inside.</summary>
		static float Enter(Shape s, Vector3 o, Vector3 d)
		{
			if (s.radius >= 0)
			{
				Vector2 m = (Vector2)o - s.c, dd = d;
				float a = dd.sqrMagnitude; if (a < 1e-12f) return -1;
				float b = Vector2.Dot(m, dd), cc = m.sqrMagnitude - s.radius * s.radius;
				if (cc <= 0) return -1;
				float disc = b * b - a * cc; if (disc < 0) return -1;
				float t = (-b - MathF.Sqrt(disc)) / a;
				return t >= 0 ? t : -1;
			}
			float tmin = 0, tmax = float.PositiveInfinity;
			if (!Slab(o.x, d.x, s.c.x, s.half.x, ref tmin, ref tmax) || !Slab(o.y, d.y, s.c.y, s.half.y, ref tmin, ref tmax)) return -1;
			return tmin > 0 && !float.IsInfinity(tmax) ? tmin : -1;
		}
		/// <summary>Narrows [tmin, tmax] to where the ray is inside the slab center +- half along one axis; false when that leaves nothing.</summary>
		static bool Slab(float o, float d, float center, float half, ref float tmin, ref float tmax)
		{
			float lo = center - half, hi = lo + 2 * half;
			if (Math.Abs(d) < 1e-9f) return !(o < lo || o > hi);
			float t1 = (lo - o) / d, t2 = (hi - o) / d;
			if (t1 > t2) (t1, t2) = (t2, t1);
			tmin = Math.Max(tmin, t1); tmax = Math.Min(tmax, t2);
			return !(tmin > tmax);
		}
	}

	public static class Physics2D
	{
		public const int DefaultRaycastLayers = -5;
		public static Vector2 gravity { get; set; } = new Vector2(0, -9.81f);

		const float NegInf = float.NegativeInfinity, PosInf = float.PositiveInfinity;

		public static Collider2D OverlapArea(Vector2 pointA, Vector2 pointB, int layerMask = DefaultRaycastLayers, float minDepth = NegInf, float maxDepth = PosInf) =>
			Physics.Query2D(Shape.Box((pointA + pointB) * 0.5f, pointA - pointB), layerMask, minDepth, maxDepth).FirstOrDefault();
		/// <summary>The box's angle is ignored (boxes are axis-aligned here).</summary>
		public static Collider2D OverlapBox(Vector2 point, Vector2 size, float angle, int layerMask = DefaultRaycastLayers, float minDepth = NegInf, float maxDepth = PosInf) =>
			Physics.Query2D(Shape.Box(point, size), layerMask, minDepth, maxDepth).FirstOrDefault();
		public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask = DefaultRaycastLayers, float minDepth = NegInf, float maxDepth = PosInf) =>
			Physics.Query2D(Shape.Circle(point, radius), layerMask, minDepth, maxDepth).FirstOrDefault();
	}
}
