// Stand-in for the engine's physics: axis-aligned box colliders (trigger or solid), rigidbodies
// with force, velocity and gravity, swept so that a fast body does not pass through a collider,
// trigger and collision messages, and ray casts (which pass through triggers and through a
// collider they start in). A unit mass for every body.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;
		internal virtual Vector3 Center { get { return transform.position; } }
		internal virtual Vector3 Half { get { return Vector3.zero; } }

		internal Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.gameObject.rigidbody)
						return t.gameObject.rigidbody;
				return null;
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);
		internal override Vector3 Center { get { return transform.position + center; } }
		/// <summary>
		/// The transform's rotation and scale are ignored here, while Unity turns and sizes the box
		/// with them.
		/// </summary>
		internal override Vector3 Half { get { return size * 0.5f; } }
	}

	public class Collision
	{
		public Collider collider;
	}

	public struct RaycastHit
	{
		public float distance;
		public Vector3 point;
		public Collider collider;

		public Transform transform
		{
			get
			{
				Rigidbody body = collider.attachedRigidbody;
				return body ? body.transform : collider.transform;
			}
		}
	}

	public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public RigidbodyConstraints constraints;
		public bool useGravity = true;
		Vector3 force;

		public void AddForce(Vector3 force)
		{
			this.force = this.force + force;
		}

		internal Vector3 TakeForce()
		{
			Vector3 f = force;
			force = Vector3.zero;
			return f;
		}
	}

	public static class Physics
	{
		static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static void Reset()
		{
			touching.Clear();
		}

		internal static List<Collider> Colliders()
		{
			List<Collider> all = new List<Collider>();
			foreach (GameObject g in Engine.Live())
				foreach (Component c in g.components)
					if (c is Collider col && !c.destroyed)
						all.Add(col);
			return all;
		}

		// The part of the way from a box at start, moved by delta, where it first meets the other
		// box; -1 when it does not.
		static float Sweep(Vector3 start, Vector3 half, Vector3 delta, Collider other)
		{
			float enter = 0f, exit = 1f;
			float[] s = { start.x, start.y, start.z }, d = { delta.x, delta.y, delta.z };
			Vector3 c = other.Center, h = other.Half + half;
			float[] min = { c.x - h.x, c.y - h.y, c.z - h.z }, max = { c.x + h.x, c.y + h.y, c.z + h.z };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-9f)
				{
					if (s[i] < min[i] || s[i] > max[i])
						return -1f;
					continue;
				}
				float t1 = (min[i] - s[i]) / d[i], t2 = (max[i] - s[i]) / d[i];
				enter = Math.Max(enter, Math.Min(t1, t2));
				exit = Math.Min(exit, Math.Max(t1, t2));
			}
			return enter <= exit ? enter : -1f;
		}

		internal static void Step(float dt)
		{
			Vector3 margin = new Vector3(0.01f, 0.01f, 0.01f);
			// Pairs that no longer touch are dropped here without any message, while Unity sends
			// OnTriggerExit or OnCollisionExit.
			touching.RemoveWhere(p => p.Item1.destroyed || p.Item2.destroyed || Sweep(p.Item1.Center, p.Item1.Half + margin, Vector3.zero, p.Item2) < 0);
			List<Collider> colliders = Colliders();
			foreach (GameObject g in Engine.Live())
			{
				Rigidbody body = g.rigidbody;
				if (!body)
					continue;
				Vector3 force = body.TakeForce();
				if (body.constraints == RigidbodyConstraints.FreezeAll)
				{
					body.velocity = Vector3.zero;
					continue;
				}
				body.velocity = body.velocity + force * dt + (body.useGravity ? gravity * dt : Vector3.zero);
				Move(body, body.velocity * dt, colliders);
			}
		}

		static void Move(Rigidbody body, Vector3 delta, List<Collider> colliders)
		{
			if (delta.magnitude == 0f)
				return;
			List<Collider> own = colliders.FindAll(c => c.attachedRigidbody == body);
			float part = 1f;
			Collider blockedBy = null, blocker = null;
			List<(float, Collider, Collider)> crossed = new List<(float, Collider, Collider)>();
			foreach (Collider c in own)
				foreach (Collider o in colliders)
				{
					if (o.attachedRigidbody == body)
						continue;
					float t = Sweep(c.Center, c.Half, delta, o);
					if (t < 0)
						continue;
					if (c.isTrigger || o.isTrigger)
					{
						if (!touching.Contains((c, o)))
							crossed.Add((t, c, o));
					}
					else if (t < part)
					{
						part = t;
						blockedBy = c;
						blocker = o;
					}
				}
			body.transform.position = body.transform.position + delta * Math.Max(0f, part - 1e-4f);
			if (blocker != null)
			{
				// On a blocking hit, all velocity is dropped here, so a body cannot slide along a
				// surface, unlike Unity's contact solving.
				body.velocity = Vector3.zero;
				if (!touching.Contains((blockedBy, blocker)))
				{
					Touch(blockedBy, blocker);
					Engine.SendAll(blockedBy.gameObject, "OnCollisionEnter", new Collision { collider = blocker });
					Engine.SendAll(blocker.gameObject, "OnCollisionEnter", new Collision { collider = blockedBy });
				}
			}
			crossed.Sort((a, b) => a.Item1.CompareTo(b.Item1));
			foreach ((float t, Collider c, Collider o) in crossed)
				if (t <= part)
				{
					Touch(c, o);
					Engine.SendAll(c.gameObject, "OnTriggerEnter", o);
					Engine.SendAll(o.gameObject, "OnTriggerEnter", c);
				}
		}

		static void Touch(Collider a, Collider b)
		{
			touching.Add((a, b));
			touching.Add((b, a));
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			Vector3 dir = direction.normalized;
			float best = float.MaxValue;
			foreach (Collider c in Colliders())
			{
				// Triggers are always skipped here, while Unity's default settings let rays hit
				// triggers.
				if (c.isTrigger || Sweep(origin, Vector3.zero, Vector3.zero, c) >= 0)
					continue;
				// Rays end 10000 units out in this stub, while Unity's Raycast with no distance
				// given has no limit.
				float t = Sweep(origin, Vector3.zero, dir * 10000f, c);
				if (t >= 0 && t * 10000f < best)
				{
					best = t * 10000f;
					hitInfo = new RaycastHit { distance = best, point = origin + dir * best, collider = c };
				}
			}
			return hitInfo.collider != null;
		}
	}
}
