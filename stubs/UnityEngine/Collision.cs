// Stand-in for the Unity engine's Collision.
namespace UnityEngine
{
	public class Collision
	{
		internal Collider m_Collider;

		public Collider collider { get { return m_Collider; } }
	}
}
