// Stand-in for the Unity engine's Time: a fixed step of 0.02 s per frame.
namespace UnityEngine
{
	public sealed class Time
	{
		// Game time since the start, at the frame being run.
		public static float time { get { return (float)EngineHost.time; } }
		public static float deltaTime { get { return 0.02f; } }
		public static float smoothDeltaTime { get { return 0.02f; } }
		public static float fixedDeltaTime { get { return 0.02f; } }
	}
}
