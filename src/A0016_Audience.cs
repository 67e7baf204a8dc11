using UnityEngine;

/// <summary>
/// The audience below the rope; plays one of its reaction sounds on its AudioSource.
/// </summary>
public class A0016_Audience : MonoBehaviour
{
	// Reaction n is extras[n - 1]; the only caller asks for reaction 1.
	public AudioClip[] extras;

	/// <summary>
	/// true plays reaction nr, replacing what the audience was playing; false stops it.
	/// </summary>
	public void Play_Extra(bool play, int nr)
	{
		if(!play)
		{
			audio.Stop();
			return;
		}

		audio.clip = extras[nr - 1];
		audio.Play();
	}
}
