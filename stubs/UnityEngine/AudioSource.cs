// Stand-in for the Unity engine's AudioSource: logs each sound played and is "playing" for the clip's length in game time.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		bool playing;
		float startTime;

		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public float volume { get; set; }
		public float pitch { get; set; }

		public AudioSource()
		{
			volume = 1f;
			pitch = 1f;
		}

		public bool isPlaying
		{
			get { return playing && clip != null && (loop || Time.time < startTime + clip.length / pitch); }
		}

		public void Play()
		{
			if (clip == null) return;
			playing = true;
			startTime = Time.time;
			EngineHost.Played.Add("sound " + clip.name);
			EngineHost.Report("sound " + clip.name);
		}

		public void Stop()
		{
			playing = false;
		}

		// As Unity does it: a temporary object playing the clip, destroyed after the clip's length.
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			GameObject go = new GameObject("One shot audio");
			go.transform.position = position;
			AudioSource source = go.AddComponent<AudioSource>();
			source.clip = clip;
			source.Play();
			Object.Destroy(go, clip.length);
		}

		internal override void AfterClone(Component original)
		{
			playing = false;
		}
	}
}
