// Stand-in for the Unity engine's LayerMask.
namespace UnityEngine
{
	public struct LayerMask
	{
		public int value { get; set; }
	}
}
