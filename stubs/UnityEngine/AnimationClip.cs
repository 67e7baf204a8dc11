// Stand-in for the Unity engine's AnimationClip: a name and a length, no curves.
namespace UnityEngine
{
	public class AnimationClip : Object
	{
		// Unity's length is read-only; settable here so a builder can give it.
		public float length { get; set; }
	}
}
