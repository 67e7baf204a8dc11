// Stand-in for the Unity engine's legacy Animation: named clips, one playing at a time for its length in game time; logs each one played.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animation : Behaviour
	{
		List<string> names = new List<string>();
		List<AnimationClip> clips = new List<AnimationClip>();
		AnimationClip current;
		float startTime;

		// The default clip, played by Play().
		public AnimationClip clip { get; set; }

		public bool isPlaying
		{
			get { return current != null && Time.time < startTime + current.length; }
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			int i = names.IndexOf(newName);
			if (i >= 0) clips[i] = clip;
			else
			{
				names.Add(newName);
				clips.Add(clip);
			}
		}

		public AnimationClip GetClip(string name)
		{
			int i = names.IndexOf(name);
			return i >= 0 ? clips[i] : null;
		}

		public bool Play()
		{
			if (clip == null) return false;
			int i = clips.IndexOf(clip);
			Begin(i >= 0 ? names[i] : clip.name, clip);
			return true;
		}

		public bool Play(string animation)
		{
			AnimationClip c = GetClip(animation);
			if (c == null)
			{
				Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			Begin(animation, c);
			return true;
		}

		// Nothing is blended: the new clip simply takes over.
		public void CrossFade(string animation)
		{
			Play(animation);
		}

		public void Stop()
		{
			current = null;
		}

		void Begin(string name, AnimationClip c)
		{
			current = c;
			startTime = Time.time;
			EngineHost.Played.Add("anim " + name);
			EngineHost.Report("anim " + name);
		}

		internal override void AfterClone(Component original)
		{
			names = new List<string>(names);
			clips = new List<AnimationClip>(clips);
			current = null;
		}
	}
}
