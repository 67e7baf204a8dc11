// Stand-in for the Unity engine's Application and RuntimePlatform.
namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, WindowsWebPlayer = 5, WindowsEditor = 7,
		IPhonePlayer = 8, Android = 11
	}

	public sealed class Application
	{
		public static RuntimePlatform platform { get { return EngineHost.Platform; } }

		public static bool isEditor { get { return platform == RuntimePlatform.WindowsEditor || platform == RuntimePlatform.OSXEditor; } }

		public static bool isWebPlayer { get { return platform == RuntimePlatform.WindowsWebPlayer || platform == RuntimePlatform.OSXWebPlayer; } }

		public static string loadedLevelName { get; internal set; } = "";

		// The scene's place in the host's registration order (-1 for a scene nobody registered).
		public static int loadedLevel { get; internal set; } = -1;

		// Takes effect at the end of the frame.
		public static void LoadLevel(string name)
		{
			EngineHost.pendingLevel = name;
		}

		public static void LoadLevel(int index)
		{
			LoadLevel(EngineHost.sceneNames[index]);
		}
	}
}
