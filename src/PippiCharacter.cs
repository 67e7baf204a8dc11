using UnityEngine;

/// <summary>
/// Pippi in a room: says comments on her AudioSource and is busy while one plays.
/// </summary>
public class PippiCharacter : MonoBehaviour
{
	public bool IsBusy()
	{
		return audio.isPlaying;
	}

	public void Comment(AudioClip clip)
	{
		audio.clip = clip;
		audio.Play();
	}
}
