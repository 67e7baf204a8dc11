// Stand-in for the Unity engine's ParticleSystem: settings kept as data, nothing is simulated.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public bool enableEmission { get; set; }
		// Unity's duration is read-only; settable here so a builder can give it.
		public float duration { get; set; }
		public Color startColor { get; set; }

		public ParticleSystem()
		{
			enableEmission = true;
			duration = 5f;
			startColor = new Color(1f, 1f, 1f, 1f);
		}

		public void Emit(int count)
		{
		}
	}
}
