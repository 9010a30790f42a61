// Stand-in for Unity's engine (Unity is not rebuilt): 2D physics without a solver. Bodies move by their velocity
// under gravity; each fixed step the colliders' world boxes are tested pair by pair for trigger and collision
// messages, and a dynamic body's solid box is pushed out of the solid boxes it overlaps and stops on what it lands
// on (no bounce, mass or rotation); Linecast tests a segment against the boxes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;
		internal virtual Vector2 Size { get { return Vector2.zero; } }

		// World box: position + offset * scale, size * |scale| (rotation is left out).
		internal void Box(out Vector2 min, out Vector2 max)
		{
			var s = transform.lossyScale;
			Vector2 c = transform.position + new Vector3(offset.x * s.x, offset.y * s.y);
			var half = new Vector2(Math.Abs(Size.x * s.x), Math.Abs(Size.y * s.y)) / 2f;
			min = c - half; max = c + half;
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		internal override Vector2 Size { get { return size; } }
	}

	public class Collision2D
	{
		public Collider2D collider { get; internal set; }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1f, drag, angularVelocity;
		public bool isKinematic;
		Vector2 force;
		float torque;

		public void AddForce(Vector2 force) { this.force += force; }
		public void AddTorque(float torque) { this.torque += torque; }

		internal void Move(float dt)
		{
			if (!isKinematic)
			{
				velocity += (force + new Vector2(0, -9.81f * gravityScale)) * dt; // mass 1
				angularVelocity += torque * dt * 180f / (float)Math.PI;
				velocity *= 1f / (1f + drag * dt);
			}
			force = Vector2.zero; torque = 0;
			transform.position += (Vector3)(velocity * dt);
			if (angularVelocity != 0) transform.rotation = Quaternion.Euler(0, 0, angularVelocity * dt) * transform.rotation;
		}
	}

	public static class Physics2D
	{
		// Pairs now touching, each with whether it began as a trigger pair.
		internal static readonly Dictionary<(Collider2D, Collider2D), bool> contacts = new Dictionary<(Collider2D, Collider2D), bool>();

		static List<Collider2D> Colliders()
		{
			return Engine.Active<Collider2D>().Where(c => c.enabled).ToList();
		}

		internal static void Simulate(float dt)
		{
			foreach (var rb in Engine.Active<Rigidbody2D>()) rb.Move(dt);

			var cols = Colliders();
			int n = cols.Count;
			var min = new Vector2[n]; var max = new Vector2[n]; var left = new float[n]; var order = new int[n];
			for (int i = 0; i < n; i++) { cols[i].Box(out min[i], out max[i]); left[i] = min[i].x; order[i] = i; }
			Array.Sort(left, order); // sweep along x
			var now = new Dictionary<(Collider2D, Collider2D), bool>();
			for (int ii = 0; ii < n; ii++)
				for (int jj = ii + 1; jj < n; jj++)
				{
					int i = order[ii], j = order[jj];
					if (min[j].x >= max[i].x) break;
					if (ReferenceEquals(cols[i].go, cols[j].go) || min[i].y >= max[j].y || min[j].y >= max[i].y) continue;
					var key = cols[i].id < cols[j].id ? (cols[i], cols[j]) : (cols[j], cols[i]);
					now[key] = contacts.TryGetValue(key, out var trigger) ? trigger : cols[i].isTrigger || cols[j].isTrigger;
				}
			Rest(cols);
			var ended = contacts.Where(kv => !now.ContainsKey(kv.Key)).ToList();
			var began = now.Where(kv => !contacts.ContainsKey(kv.Key)).ToList();
			contacts.Clear();
			foreach (var kv in now) contacts.Add(kv.Key, kv.Value);

			foreach (var kv in ended)
				if (kv.Value)
				{
					Engine.SendAll(kv.Key.Item1.go, "OnTriggerExit2D", kv.Key.Item2);
					Engine.SendAll(kv.Key.Item2.go, "OnTriggerExit2D", kv.Key.Item1);
				}
			foreach (var kv in began)
			{
				var (a, b) = kv.Key;
				if (kv.Value)
				{
					Engine.SendAll(a.go, "OnTriggerEnter2D", b);
					Engine.SendAll(b.go, "OnTriggerEnter2D", a);
				}
				else
				{
					Engine.SendAll(a.go, "OnCollisionEnter2D", new Collision2D { collider = b });
					Engine.SendAll(b.go, "OnCollisionEnter2D", new Collision2D { collider = a });
				}
			}
		}

		// A dynamic body's solid box leaves each solid box that it overlaps and no dynamic body moves (no mass to
		// share a push), along the shallower overlap, and its velocity into that box goes to zero; landing on a box
		// below, it comes to rest there (it would slide on for ever without friction).
		static void Rest(List<Collider2D> cols)
		{
			var dynamic = Engine.Active<Rigidbody2D>().Where(rb => !rb.isKinematic).ToList();
			var still = cols.Where(c => !c.isTrigger && !dynamic.Any(rb => ReferenceEquals(rb.go, c.go))).ToList();
			foreach (var rb in dynamic)
				foreach (var own in cols.Where(c => !c.isTrigger && ReferenceEquals(c.go, rb.go)))
					foreach (var other in still)
					{
						own.Box(out var a0, out var a1);
						other.Box(out var b0, out var b1);
						float dx = Math.Min(a1.x, b1.x) - Math.Max(a0.x, b0.x), dy = Math.Min(a1.y, b1.y) - Math.Max(a0.y, b0.y);
						if (dx <= 0 || dy <= 0) continue;
						if (dy <= dx)
						{
							float side = a0.y + a1.y > b0.y + b1.y ? 1 : -1;
							rb.transform.position += new Vector3(0, side * dy);
							if (rb.velocity.y * side < 0) rb.velocity = side > 0 ? Vector2.zero : new Vector2(rb.velocity.x, 0);
						}
						else
						{
							float side = a0.x + a1.x > b0.x + b1.x ? 1 : -1;
							rb.transform.position += new Vector3(side * dx, 0);
							if (rb.velocity.x * side < 0) rb.velocity.x = 0;
						}
					}
		}

		// The nearest box crossed by the segment whose object's layer is in the mask.
		public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
		{
			var hit = new RaycastHit2D();
			float best = float.MaxValue;
			foreach (var c in Colliders())
			{
				if ((layerMask & (1 << c.go.layer)) == 0) continue;
				c.Box(out var min, out var max);
				if (Cross(start, end, min, max, out var t) && t < best)
				{
					best = t;
					hit = new RaycastHit2D { collider = c };
				}
			}
			return hit;
		}

		// Segment against box by slabs: t in [0, 1] of the first point inside.
		static bool Cross(Vector2 a, Vector2 b, Vector2 min, Vector2 max, out float t)
		{
			float t0 = 0, t1 = 1;
			t = 0;
			for (int axis = 0; axis < 2; axis++)
			{
				float p = axis == 0 ? a.x : a.y, d = axis == 0 ? b.x - a.x : b.y - a.y;
				float lo = axis == 0 ? min.x : min.y, hi = axis == 0 ? max.x : max.y;
				if (Math.Abs(d) < 1e-9f) { if (p < lo || p > hi) return false; continue; }
				float u = (lo - p) / d, v = (hi - p) / d;
				if (u > v) { var s = u; u = v; v = s; }
				t0 = Math.Max(t0, u); t1 = Math.Min(t1, v);
				if (t0 > t1) return false;
			}
			t = t0;
			return true;
		}
	}
}
