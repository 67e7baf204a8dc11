// Stand-in for the Unity engine's JointSpring.
namespace UnityEngine
{
	public struct JointSpring
	{
		public float spring;
		public float damper;
		public float targetPosition;
	}
}
