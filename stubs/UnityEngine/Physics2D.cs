// Stand-in for Unity's Physics2D (UnityEngine.dll): each step moves the Rigidbody2Ds, tests the active colliders for overlap
// and sends OnCollisionEnter2D/Stay2D/Exit2D or OnTriggerEnter2D/Stay2D/Exit2D; ray casts and overlap queries test the same shapes.
// No collision response: the game computes its own bounces.
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public static partial class Physics2D
	{
		public const int DefaultRaycastLayers = -5;

		public static Vector2 gravity { get; set; } = new Vector2(0f, -9.81f);

		class Contact
		{
			public Collider2D a;
			public Collider2D b;
			public bool trigger;
		}

		static Dictionary<(int, int), Contact> s_Contacts = new Dictionary<(int, int), Contact>();

		static partial void Step()
		{
			float dt = Time.deltaTime;
			foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
				if (body.simulated) body.Step(dt);

			List<Collider2D> colliders = ActiveColliders();
			Shape2D[] shapes = new Shape2D[colliders.Count];
			for (int i = 0; i < colliders.Count; i++) shapes[i] = colliders[i].GetShape();

			var now = new Dictionary<(int, int), Contact>();
			var entered = new List<(Contact, Vector2, Vector2)>();
			var stayed = new List<(Contact, Vector2, Vector2)>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider2D a = colliders[i], b = colliders[j];
					Rigidbody2D ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if (ra != null && !ra.simulated) ra = null;
					if (rb != null && !rb.simulated) rb = null;
					if (ra == null && rb == null) continue;
					if (ra == rb) continue;
					bool trigger = a.isTrigger || b.isTrigger;
					if (!trigger && !IsDynamic(ra) && !IsDynamic(rb)) continue;
					Vector2 point, normal;
					if (!Shape2D.Overlap(shapes[i], shapes[j], out point, out normal)) continue;
					var key = Key(a, b);
					Contact c;
					if (s_Contacts.TryGetValue(key, out c) && c.trigger == trigger)
					{
						s_Contacts.Remove(key);
						stayed.Add((c, point, normal));
					}
					else
					{
						c = new Contact { a = a, b = b, trigger = trigger };
						entered.Add((c, point, normal));
					}
					now[key] = c;
				}
			}
			Dictionary<(int, int), Contact> ended = s_Contacts;
			s_Contacts = now;

			foreach (Contact c in ended.Values) Send(c, "Exit2D", Vector2.zero, Vector2.zero);
			foreach (var e in entered) Send(e.Item1, "Enter2D", e.Item2, e.Item3);
			foreach (var e in stayed) Send(e.Item1, "Stay2D", e.Item2, e.Item3);
		}

		static bool IsDynamic(Rigidbody2D body) { return body != null && body.bodyType == RigidbodyType2D.Dynamic; }

		static (int, int) Key(Collider2D a, Collider2D b)
		{
			int x = a.GetInstanceID(), y = b.GetInstanceID();
			return x < y ? (x, y) : (y, x);
		}

		static List<Collider2D> ActiveColliders()
		{
			List<Collider2D> list = new List<Collider2D>();
			foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
				if (c.isActiveAndEnabled) list.Add(c);
			return list;
		}

		// normal points from b towards a. Exit messages reach only the side still alive and active.
		static void Send(Contact c, string phase, Vector2 point, Vector2 normal)
		{
			if (c.trigger)
			{
				SendMessage(c.a, "OnTrigger" + phase, c.b);
				SendMessage(c.b, "OnTrigger" + phase, c.a);
				return;
			}
			SendMessage(c.a, "OnCollision" + phase, MakeCollision(c.b, point, normal));
			SendMessage(c.b, "OnCollision" + phase, MakeCollision(c.a, point, -normal));
		}

		static Collision2D MakeCollision(Collider2D other, Vector2 point, Vector2 normal)
		{
			Collision2D collision = new Collision2D();
			// Only the other collider and one contact's normal are filled in here. Unity's
			// Collision2D also gives each contact its point, along with the bodies involved and
			// their relative velocity.
			collision.m_Collider = other;
			ContactPoint2D contact = new ContactPoint2D();
			contact.m_Normal = normal;
			collision.m_Contacts = point == Vector2.zero && normal == Vector2.zero ? new ContactPoint2D[0] : new[] { contact };
			return collision;
		}

		// To every script of the collider's object, and of its Rigidbody2D's object when that is another one (disabled scripts too, as in Unity).
		static void SendMessage(Collider2D target, string method, object arg)
		{
			if (target == null || !target.gameObject.activeInHierarchy) return;
			GameObject go = target.gameObject;
			Messages.Send(go, method, arg, false);
			Rigidbody2D body = target.attachedRigidbody;
			if (body != null && body.gameObject != go) Messages.Send(body.gameObject, method, arg, false);
		}

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			RaycastHit2D[] hits = RaycastAll(origin, direction, distance, layerMask);
			return hits.Length > 0 ? hits[0] : new RaycastHit2D();
		}

		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction) { return RaycastAll(origin, direction, float.PositiveInfinity, DefaultRaycastLayers); }

		// Hits sorted by distance; a zero direction finds the colliders at the origin.
		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			Vector2 dir = direction.normalized;
			List<RaycastHit2D> hits = new List<RaycastHit2D>();
			foreach (Collider2D c in Queried(layerMask))
			{
				float d;
				Vector2 normal;
				if (!c.GetShape().Raycast(origin, dir, distance, out d, out normal)) continue;
				RaycastHit2D hit = new RaycastHit2D();
				hit.m_Collider = c;
				hit.m_Point = origin + dir * d;
				// No normal is stored on the hit, although the shape test computed one. Unity's
				// RaycastHit2D carries the surface normal.
				hit.m_Distance = d;
				hits.Add(hit);
			}
			hits.Sort((x, y) => x.distance.CompareTo(y.distance));
			return hits.ToArray();
		}

		static IEnumerable<Collider2D> Queried(int layerMask)
		{
			foreach (Collider2D c in ActiveColliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				yield return c;
			}
		}
	}
}
