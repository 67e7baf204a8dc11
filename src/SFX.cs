using UnityEngine;

/// <summary>
/// Loads an unlocalized sound effect from Resources.
/// </summary>
public static class SFX
{
	public static AudioClip GetSFX(string path)
	{
		AudioClip clip = Resources.Load(path) as AudioClip;

		if(clip == null)
			Debug.LogError("SFX.GetSFX(): SoundFile is NULL! path: " + path);

		return clip;
	}
}
