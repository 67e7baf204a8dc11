using UnityEngine;

/// <summary>
/// Sound helpers shared by the mini-games and the connection check.
/// </summary>
public static class GameController
{
	// The one voice that interruptable sounds share; kept across loads.
	static AudioSource voice;

	public static void PlaySound(AudioClip clip)
	{
		if(clip == null)
			return;
		AudioSource.PlayClipAtPoint(clip, Vector3.zero);
	}

	/// <summary>
	/// Plays the clip on the shared voice, cutting off whatever it was saying.
	/// </summary>
	public static void PlaySoundInterruptable(AudioClip clip)
	{
		if(clip == null)
			return;
		if(voice == null)
		{
			GameObject go = new GameObject("GameControllerVoice");
			Object.DontDestroyOnLoad(go);
			voice = go.AddComponent<AudioSource>();
		}
		voice.Stop();
		voice.clip = clip;
		voice.Play();
	}

	public static void StopSound()
	{
		// During teardown the voice may already be gone; nothing is created here.
		if(voice != null)
			voice.Stop();
	}

	public static bool HasConnection()
	{
		return iPhoneSettings.internetReachability != iPhoneNetworkReachability.NotReachable;
	}
}
