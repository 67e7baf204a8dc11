/*
 * Plays clips through a pool of AudioSources created in Start, used in turn so sounds can overlap;
 * Play needs Start to have run first.
 */
using UnityEngine;

public class GeneralSoundPlayer : MonoBehaviour {

	AudioSource[] audioSourceArray;
	int nextSource = 0;
	public int numberOfSources = 4;

	// Use this for initialization
	void Start () {
		// Arrays
		audioSourceArray = new AudioSource[numberOfSources];

		// Create the sources
		for(int i=0;i<numberOfSources;i++)
		{
			audioSourceArray[i] = gameObject.AddComponent<AudioSource>();
		}
	}
	
	public float Play(AudioClip _audioClip, float _volume = 1.0f, float _pitch = 1.0f)
	{
		AudioSource a = audioSourceArray[this.nextSource];
		nextSource++;
		// With 4 sources, successive calls use sources 0,1,2,3,0, reusing the oldest.
		if(nextSource>=numberOfSources)
		{
			nextSource=0;
		}
		a.clip = _audioClip;
		a.volume = _volume;
		a.pitch = _pitch;
		a.Play();

		return _audioClip.length;
	}
}
