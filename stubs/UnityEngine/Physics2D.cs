// Stand-in for Unity's 2D physics, without collision solving: bodies take gravity, forces and torque each
// fixed step and move by their velocity; contacts are declared by the host (Host.Touch / Host.Part) and
// deliver the trigger and collision messages; a body touching a collider below its centre does not fall;
// CircleCast finds the colliders that a swept circle overlaps.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum RigidbodyConstraints2D { None, FreezeRotation }

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity;
		public float gravityScale = 1f;
		public float mass = 1f;
		public RigidbodyConstraints2D constraints;
		Vector2 force;
		float torque;

		public Vector2 position { get { return transform.position; } set { transform.position = new Vector3(value.x, value.y, transform.position.z); } }
		public void AddForce(Vector2 f) { force += f; }
		public void AddTorque(float t) { torque += t; }

		internal void Step(float dt, bool grounded)
		{
			velocity += new Vector2(0, -9.81f * gravityScale * dt) + force / mass * dt;
			angularVelocity += torque / mass * dt;
			force = Vector2.zero;
			torque = 0;
			if (grounded && velocity.y < 0) velocity.y = 0;
			position += velocity * dt;
			if (constraints != RigidbodyConstraints2D.FreezeRotation) transform.Rotate(0, 0, angularVelocity * dt);
		}
	}

	public class PhysicsMaterial2D : Object { }

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public int GetContacts(ContactPoint2D[] contacts)
		{
			return Math.Min(contacts.Length, Physics2D.contacts.Count(c => !c.trigger && (c.a == gameObject || c.b == gameObject)));
		}
		internal virtual float Distance(Vector2 point) { return Vector2.Distance(point, transform.position); }
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		public PhysicsMaterial2D sharedMaterial;
		internal override float Distance(Vector2 point) { return Math.Max(0, Vector2.Distance(point, transform.position) - radius); }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		internal override float Distance(Vector2 point)
		{
			float dx = Math.Max(Math.Abs(point.x - transform.position.x) - size.x / 2, 0), dy = Math.Max(Math.Abs(point.y - transform.position.y) - size.y / 2, 0);
			return (float)Math.Sqrt(dx * dx + dy * dy);
		}
	}

	public class PolygonCollider2D : Collider2D
	{
		public Vector2[] points = new Vector2[0];
		internal override float Distance(Vector2 point)
		{
			Vector2 p = point - (Vector2)transform.position;
			bool inside = false;
			float best = float.MaxValue;
			for (int i = 0, j = points.Length - 1; i < points.Length; j = i++)
			{
				Vector2 a = points[j], b = points[i];
				if ((b.y > p.y) != (a.y > p.y) && p.x < (a.x - b.x) * (p.y - b.y) / (a.y - b.y) + b.x) inside = !inside;
				Vector2 ab = b - a;
				float len = ab.x * ab.x + ab.y * ab.y;
				float t = len == 0 ? 0 : Mathf.Clamp01(((p.x - a.x) * ab.x + (p.y - a.y) * ab.y) / len);
				best = Math.Min(best, Vector2.Distance(p, a + ab * t));
			}
			return inside ? 0 : best;
		}
	}

	public struct JointMotor2D { public float motorSpeed; }
	public class HingeJoint2D : Behaviour { public JointMotor2D motor; }

	public class Collision2D
	{
		public GameObject gameObject { get; internal set; }
		public Collider2D collider { get; internal set; }
	}

	public struct ContactPoint2D { }
	public struct ContactFilter2D { public bool useTriggers; }
	public struct RaycastHit2D { public Collider2D collider; }

	public static class Physics2D
	{
		internal class Contact { public GameObject a, b; public Collider2D ca, cb; public bool trigger; }
		internal static List<Contact> contacts = new List<Contact>();

		internal static void Touch(GameObject a, GameObject b)
		{
			if (!a.activeInHierarchy || !b.activeInHierarchy || contacts.Any(c => (c.a == a && c.b == b) || (c.a == b && c.b == a))) return;
			Contact contact = new Contact { a = a, b = b, ca = a.GetComponent<Collider2D>(), cb = b.GetComponent<Collider2D>() };
			contact.trigger = contact.ca.isTrigger || contact.cb.isTrigger;
			contacts.Add(contact);
			Deliver(contact, "Enter");
		}

		internal static void Part(GameObject a, GameObject b)
		{
			Contact contact = contacts.FirstOrDefault(c => (c.a == a && c.b == b) || (c.a == b && c.b == a));
			if (contact == null) return;
			contacts.Remove(contact);
			Deliver(contact, "Exit");
		}

		static void Deliver(Contact c, string phase)
		{
			if (c.trigger)
			{
				World.SendAll(c.a, "OnTrigger" + phase + "2D", c.cb);
				World.SendAll(c.b, "OnTrigger" + phase + "2D", c.ca);
			}
			else
			{
				World.SendAll(c.a, "OnCollision" + phase + "2D", new Collision2D { gameObject = c.b, collider = c.cb });
				World.SendAll(c.b, "OnCollision" + phase + "2D", new Collision2D { gameObject = c.a, collider = c.ca });
			}
		}

		internal static void Step(float dt)
		{
			contacts.RemoveAll(c => !c.a.activeInHierarchy || !c.b.activeInHierarchy);
			foreach (GameObject go in World.Active())
			{
				Rigidbody2D body = go.GetComponent<Rigidbody2D>();
				if (body == null) continue;
				bool grounded = contacts.Any(c => !c.trigger && (c.a == go ? c.b : c.b == go ? c.a : null)?.transform.position.y < go.transform.position.y);
				body.Step(dt, grounded);
			}
			foreach (Contact c in contacts.ToList()) Deliver(c, "Stay");
		}

		public static int CircleCast(Vector2 origin, float radius, Vector2 direction, ContactFilter2D filter, RaycastHit2D[] results, float distance)
		{
			int hits = 0;
			foreach (Collider2D collider in World.Active().SelectMany(g => g.components.OfType<Collider2D>()))
			{
				if (hits == results.Length) break;
				if (!collider.enabled || (collider.isTrigger && !filter.useTriggers)) continue;
				bool overlaps = false;
				for (int i = 0; i <= 8 && !overlaps; i++) overlaps = collider.Distance(origin + direction * (distance * i / 8f)) <= radius;
				if (overlaps) results[hits++] = new RaycastHit2D { collider = collider };
			}
			return hits;
		}
	}
}
