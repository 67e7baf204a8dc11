// Stand-in for the Unity engine's Physics: a plain step of bodies, overlap messages and ray casts.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Physics
	{
		public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

		// Pairs that overlapped on the last step; a pair sends its Enter message again only after it has separated.
		static List<Collider[]> s_Touching = new List<Collider[]>();

		static List<Collider> ActiveColliders()
		{
			List<Collider> list = new List<Collider>();
			foreach (Object o in Object.FindObjectsOfType(typeof(Collider)))
			{
				Collider c = (Collider)o;
				if (c.enabled) list.Add(c);
			}
			return list;
		}

		static int Depth(Transform t)
		{
			int d = 0;
			for (; t.parent != null; t = t.parent) d++;
			return d;
		}

		// Called once per frame by the frame loop, after FixedUpdate.
		internal static void Simulate(float dt)
		{
			// Move the dynamic bodies; parents first, so a child body ends where its own velocity takes it.
			List<Rigidbody> bodies = new List<Rigidbody>();
			foreach (Object o in Object.FindObjectsOfType(typeof(Rigidbody)))
				bodies.Add((Rigidbody)o);
			bodies.Sort((a, b) => Depth(a.transform).CompareTo(Depth(b.transform)));
			Vector3[] next = new Vector3[bodies.Count];
			for (int i = 0; i < bodies.Count; i++)
			{
				Rigidbody rb = bodies[i];
				next[i] = rb.transform.position;
				if (rb.isKinematic)
					rb.pendingAcceleration = rb.pendingVelocityChange = Vector3.zero;
				else if (rb.GetComponent<HingeJoint>() != null)
				{
					// A hinged body only turns about its hinge, and turning is the solver's work (the host
					// gives the angle): it stays where it is, its velocity what this step's forces gave it (the
					// hinge holds it against gravity).
					rb.velocity = rb.pendingAcceleration * dt + rb.pendingVelocityChange;
					rb.pendingAcceleration = rb.pendingVelocityChange = Vector3.zero;
				}
				else
					next[i] = rb.Integrate(dt);
			}
			for (int i = 0; i < bodies.Count; i++)
				if (!bodies[i].isKinematic)
					bodies[i].transform.position = next[i];

			// Find the overlapping pairs that can report: a trigger pair needs a rigidbody on one side,
			// a collision pair a non-kinematic one.
			List<Collider> cols = ActiveColliders();
			List<Collider[]> touching = new List<Collider[]>();
			for (int i = 0; i < cols.Count; i++)
			{
				for (int j = i + 1; j < cols.Count; j++)
				{
					Collider a = cols[i], b = cols[j];
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if (ra == null && rb == null) continue;
					if (ra == rb) continue;
					bool trigger = a.isTrigger || b.isTrigger;
					if (!trigger && (ra == null || ra.isKinematic) && (rb == null || rb.isKinematic)) continue;
					if (a.Overlaps(b)) touching.Add(new Collider[] { a, b });
				}
			}

			// A dynamic body that ran into a static solid collider is put back out along the shallowest
			// axis and loses its velocity along it.
			foreach (Collider[] p in touching)
			{
				if (p[0].isTrigger || p[1].isTrigger) continue;
				for (int k = 0; k < 2; k++)
				{
					Collider body = p[k], wall = p[1 - k];
					Rigidbody rb = body.attachedRigidbody;
					if (rb != null && !rb.isKinematic && wall.attachedRigidbody == null && body.bounds.Intersects(wall.bounds))
						PushOut(rb, body.bounds, wall.bounds);
				}
			}

			List<Collider[]> before = s_Touching;
			s_Touching = touching;
			foreach (Collider[] p in touching)
			{
				if (Contains(before, p[0], p[1])) continue;
				bool trigger = p[0].isTrigger || p[1].isTrigger;
				Send(p[0], p[1], trigger);
				Send(p[1], p[0], trigger);
			}
		}

		static bool Contains(List<Collider[]> pairs, Collider a, Collider b)
		{
			foreach (Collider[] p in pairs)
				if ((p[0] == a && p[1] == b) || (p[0] == b && p[1] == a)) return true;
			return false;
		}

		// To the collider's object, and to its rigidbody's object when that is another one.
		static void Send(Collider self, Collider other, bool trigger)
		{
			if (self == null || other == null) return;
			string message = trigger ? "OnTriggerEnter" : "OnCollisionEnter";
			object arg = other;
			if (!trigger)
			{
				Collision c = new Collision();
				c.m_Collider = other;
				arg = c;
			}
			Rigidbody rb = self.attachedRigidbody;
			GameObject go = self.gameObject;
			go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
			if (rb != null && rb.gameObject != go)
				rb.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
		}

		static void PushOut(Rigidbody rb, Bounds body, Bounds wall)
		{
			Vector3 bMin = body.min, bMax = body.max, wMin = wall.min, wMax = wall.max;
			float best = float.PositiveInfinity;
			int axis = -1;
			float move = 0f;
			for (int i = 0; i < 3; i++)
			{
				if ((rb.constraints & (RigidbodyConstraints)(2 << i)) != 0) continue;
				float up = Get(wMax, i) - Get(bMin, i);
				float down = Get(bMax, i) - Get(wMin, i);
				float m = up < down ? up : -down;
				if (System.Math.Abs(m) < best) { best = System.Math.Abs(m); axis = i; move = m; }
			}
			if (axis < 0) return;
			Vector3 shift = Vector3.zero;
			Set(ref shift, axis, move);
			rb.transform.position += shift;
			float v = Get(rb.velocity, axis);
			if (v * move < 0f)
			{
				Vector3 vel = rb.velocity;
				Set(ref vel, axis, 0f);
				rb.velocity = vel;
			}
		}

		static float Get(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }
		static void Set(ref Vector3 v, int i, float f) { if (i == 0) v.x = f; else if (i == 1) v.y = f; else v.z = f; }

		// Enabled colliders on active objects, triggers included, nearest first.
		public static RaycastHit[] RaycastAll(Ray ray, float distance = Mathf.Infinity)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider c in ActiveColliders())
			{
				float t;
				if (!c.RayEnter(ray, out t) || t > distance) continue;
				RaycastHit h = new RaycastHit();
				h.m_Collider = c;
				h.m_Distance = t;
				h.m_Point = ray.GetPoint(t);
				hits.Add(h);
			}
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits.ToArray();
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = Mathf.Infinity)
		{
			RaycastHit[] hits = RaycastAll(ray, distance);
			hitInfo = hits.Length > 0 ? hits[0] : new RaycastHit();
			return hits.Length > 0;
		}
	}
}
