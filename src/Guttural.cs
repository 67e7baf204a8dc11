using UnityEngine;

/// <summary>
/// Loads an unlocalized voice sound (laughs, sighs) from Resources.
/// </summary>
public static class Guttural
{
	public static AudioClip GetGuttural(string path)
	{
		AudioClip clip = Resources.Load(path) as AudioClip;

		if(clip == null)
			Debug.LogError("Guttural.GetGuttural(): SoundFile is NULL! path: " + path);

		return clip;
	}
}
