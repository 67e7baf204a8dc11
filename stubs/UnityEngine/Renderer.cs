// Stand-in for the Unity engine's Renderer: rendering data only (nothing is drawn).
namespace UnityEngine
{
	public class Renderer : Component
	{
		Material instance;
		Vector3 size;

		public bool enabled { get; set; }

		public Renderer()
		{
			enabled = true;
		}

		// Each renderer has its own material instance, as Unity makes on first use of .material.
		public Material material
		{
			get
			{
				if (instance == null) instance = new Material();
				return instance;
			}
			set { instance = value; }
		}

		// World-space box: the size given by the builder, scaled by the transform chain, centred on the position.
		public Bounds bounds
		{
			get
			{
				Vector3 s = size;
				for (Transform t = transform; t != null; t = t.parent)
				{
					Vector3 l = t.localScale;
					s = new Vector3(s.x * l.x, s.y * l.y, s.z * l.z);
				}
				return new Bounds(transform.position, new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)));
			}
		}

		// Stand-in call (not Unity API): the unscaled size of what this renderer would draw.
		public void SetSize(Vector3 size)
		{
			this.size = size;
		}

		internal override void AfterClone(Component original)
		{
			if (instance != null) instance = new Material(instance);
		}
	}
}
