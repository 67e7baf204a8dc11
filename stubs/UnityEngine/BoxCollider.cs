// Stand-in for the Unity engine's BoxCollider.
namespace UnityEngine
{
	public class BoxCollider : Collider
	{
		Vector3 m_Center;
		Vector3 m_Size = Vector3.one;
		bool m_Fitted;

		public Vector3 center { get { return m_Center; } set { m_Center = value; m_Fitted = true; } }
		public Vector3 size { get { return m_Size; } set { m_Size = value; m_Fitted = true; } }

		// Unity fits a box added to an object to that object's renderer (the renderer's world box
		// brought back into local units). One whose size or centre was already given keeps them.
		void Awake()
		{
			if (m_Fitted) return;
			m_Fitted = true;
			Renderer r = GetComponent<Renderer>();
			if (r == null) return;
			Bounds b = r.bounds;
			Vector3 s = transform.lossyScale;
			// An axis scaled to zero has lost its extent; it keeps Unity's default of 1.
			m_Size = new Vector3(s.x != 0f ? b.size.x / Mathf.Abs(s.x) : 1f, s.y != 0f ? b.size.y / Mathf.Abs(s.y) : 1f, s.z != 0f ? b.size.z / Mathf.Abs(s.z) : 1f);
			m_Center = Vector3.zero;
		}

		public override Bounds bounds
		{
			get
			{
				Vector3 s = Vector3.Scale(m_Size, transform.lossyScale);
				return new Bounds(transform.TransformPoint(m_Center), new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)));
			}
		}
	}
}
