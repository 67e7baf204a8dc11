// Stand-in for the Unity engine's Collider.
namespace UnityEngine
{
	// Colliders work on world-space boxes and spheres; rotation is ignored for their extent.
	public class Collider : Component
	{
		bool m_Enabled = true;
		public bool isTrigger;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

		// The rigidbody on this object or the nearest parent that has one.
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody rb = t.GetComponent<Rigidbody>();
					if (rb != null) return rb;
				}
				return null;
			}
		}

		// World-space axis-aligned box around the collider.
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		// Distance along the ray to where it enters the collider; false when it misses or starts inside.
		internal virtual bool RayEnter(Ray ray, out float t)
		{
			Bounds b = bounds;
			Vector3 o = ray.origin, d = ray.direction, lo = b.min, hi = b.max;
			float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				float oi = i == 0 ? o.x : i == 1 ? o.y : o.z;
				float di = i == 0 ? d.x : i == 1 ? d.y : d.z;
				float l = i == 0 ? lo.x : i == 1 ? lo.y : lo.z;
				float h = i == 0 ? hi.x : i == 1 ? hi.y : hi.z;
				if (di == 0f)
				{
					if (oi < l || oi > h) { t = 0f; return false; }
					continue;
				}
				float t1 = (l - oi) / di, t2 = (h - oi) / di;
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				if (t1 > enter) enter = t1;
				if (t2 < exit) exit = t2;
			}
			t = enter;
			return enter <= exit && enter >= 0f;
		}

		internal virtual bool Overlaps(Collider other)
		{
			SphereCollider s = other as SphereCollider;
			if (s != null) return s.Overlaps(this);
			return bounds.Intersects(other.bounds);
		}
	}
}
