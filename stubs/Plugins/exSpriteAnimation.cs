// Stand-in for the ex2D sprite animation player: named frame-by-frame clips (stand-in data: frame count and length) played over time.
using System.Collections.Generic;
using UnityEngine;

public class exSpriteAnimClip
{
	public string name;
	public int frames = 1;
	public float length;
	public bool loop;
}

public class exSpriteAnimation : MonoBehaviour
{
	// Added by the scene builder.
	public List<exSpriteAnimClip> animations = new List<exSpriteAnimClip>();
	// The frame shown of the current clip, and whether it is running.
	public int frame;
	public bool playing;
	exSpriteAnimClip current;
	float timer;

	/// <summary>Starts the named clip from its first frame, logged as "anim NAME" like legacy animations; an unknown name does nothing.</summary>
	public void Play(string name)
	{
		exSpriteAnimClip clip = Find(name);
		if (clip == null)
			return;
		current = clip;
		frame = 0;
		timer = 0f;
		playing = true;
		EngineHost.Played.Add("anim " + name);
		EngineHost.Report("anim " + name);
	}

	/// <summary>Stops and goes back to the first frame.</summary>
	public void Stop()
	{
		playing = false;
		frame = 0;
		timer = 0f;
	}

	/// <summary>Shows one frame of the named clip without playing it.</summary>
	public void SetFrame(string name, int frame)
	{
		current = Find(name);
		this.frame = frame;
		playing = false;
	}

	exSpriteAnimClip Find(string name)
	{
		foreach (exSpriteAnimClip clip in animations)
			if (clip.name == name)
				return clip;
		return null;
	}

	internal override void AfterClone(Component original)
	{
		animations = new List<exSpriteAnimClip>(animations);
	}

	void Update()
	{
		if (!playing)
			return;
		timer += Time.deltaTime;
		if (timer >= current.length && !current.loop)
		{
			frame = current.frames - 1;
			playing = false;
			return;
		}
		if (current.length > 0f)
			frame = (int)(timer % current.length / current.length * current.frames);
	}
}
