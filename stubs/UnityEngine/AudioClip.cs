// Stand-in for the Unity engine's AudioClip: a name and a length, no samples.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; private set; }

		internal AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
		{
			return new AudioClip(name, (float)lengthSamples / frequency);
		}
	}
}
