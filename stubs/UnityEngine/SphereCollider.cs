// Stand-in for the Unity engine's SphereCollider.
namespace UnityEngine
{
	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		internal Vector3 worldCenter { get { return transform.TransformPoint(center); } }

		// The radius grows with the largest scale axis, as in Unity.
		internal float worldRadius
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
			}
		}

		public override Bounds bounds
		{
			get
			{
				float r = worldRadius;
				return new Bounds(worldCenter, new Vector3(r, r, r) * 2f);
			}
		}

		internal override bool RayEnter(Ray ray, out float t)
		{
			Vector3 oc = ray.origin - worldCenter;
			float r = worldRadius;
			float b = Vector3.Dot(oc, ray.direction);
			float c = oc.sqrMagnitude - r * r;
			float disc = b * b - c;
			t = -b - (float)System.Math.Sqrt(disc);
			return c > 0f && disc >= 0f && t >= 0f;
		}

		/// <summary>
		/// Any collider other than a sphere is tested as its world bounds box, so a rotated box
		/// overlaps over more space than Unity's exact shape test.
		/// </summary>
		internal override bool Overlaps(Collider other)
		{
			Vector3 p = worldCenter;
			float r = worldRadius;
			SphereCollider s = other as SphereCollider;
			if (s != null)
			{
				float rr = r + s.worldRadius;
				return (s.worldCenter - p).sqrMagnitude <= rr * rr;
			}
			// Nearest point of the other's box to the centre.
			Bounds b = other.bounds;
			Vector3 lo = b.min, hi = b.max;
			Vector3 q = new Vector3(Mathf.Clamp(p.x, lo.x, hi.x), Mathf.Clamp(p.y, lo.y, hi.y), Mathf.Clamp(p.z, lo.z, hi.z));
			return (q - p).sqrMagnitude <= r * r;
		}
	}
}
