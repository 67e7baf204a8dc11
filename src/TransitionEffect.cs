using UnityEngine;

/// <summary>
/// Plays the object's own sound and animation when a transition starts.
/// </summary>
public class TransitionEffect : MonoBehaviour
{
	public void PlayEffects()
	{
		if(audio != null)
			audio.Play();

		if(animation != null)
			animation.Play();
	}
}
