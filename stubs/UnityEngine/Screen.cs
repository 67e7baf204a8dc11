// Stand-in for the Unity engine's Screen: 1024x768 unless set.
namespace UnityEngine
{
	public sealed class Screen
	{
		public static int width { get; private set; } = 1024;
		public static int height { get; private set; } = 768;

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}
}
