/*
 * Runs the character's talking mouth. StartAnim picks a random localized voice clip for the
 * requested event and plays it. It then starts the MouthAnim coroutine, which toggles a child
 * sprite animation for as long as the audio source keeps playing. After that, ResetFrames puts the
 * material back on the neutral frame. The other public methods reparent, hide or destroy the mouth
 * when the character switches between physics, falling and win states.
 */
using UnityEngine;
using System.Collections;

public class A0016_MouthAnim : MonoBehaviour {

	
	public Texture2D[] frames;
	public float[] frameTime;
	public AudioClip[] winSounds;
	public AudioClip[] looseSounds;
	public AudioClip[] fallingSounds;
	public AudioClip[] almostFallSounds;
	public AudioClip[] highScoreSounds;
	public bool animating = false;
	public int currentFrame;
	public int neutralFrame;
	Quaternion original;
	Transform parentObject;
	bool falling = false;

	void Start ()
	{
		// When this object's own renderer starts disabled, the first matching child mouth
		// (NewMouth2 before NewMouth) is hidden as well.
		if(!gameObject.renderer.enabled)
		{
			if(transform.FindChild("NewMouth2")!=null)
				transform.FindChild("NewMouth2").gameObject.renderer.enabled = false;
			else if(transform.FindChild("NewMouth")!=null)
				transform.FindChild("NewMouth").gameObject.renderer.enabled = false;
		}
		// This stored local rotation is reapplied by SetMouth_ToPhys after reparenting.
		original = transform.localRotation;
	}

	void Update()
	{
		if(falling)
		{
			gameObject.renderer.enabled = false;
			Debug.Log("no show!");
		}
	}


	/// <summary>
	/// FallingSound assigns no clip, so the audio source replays whatever clip it already holds.
	/// </summary>
	public void StartAnim(A0016_SoundTypes soundType)
	{
		switch (soundType)
		{
		case A0016_SoundTypes.WinSound:
			// The integer Random.Range excludes its upper bound, so 1..3 gives three equally
			// likely clips. The same holds below: 1..8 gives eight clips and 1..6 gives six.
			int nr = Random.Range(1,4);
			if(nr == 1)
				audio.clip = Localizer.GetSound("022_05_1");
			else if(nr == 2)
				audio.clip = Localizer.GetSound("022_05_2");
			else
				audio.clip = Localizer.GetSound("022_05_3");
			break;
		case A0016_SoundTypes.FallingSound:
			break;
		case A0016_SoundTypes.AlmostFallSound:
			nr = Random.Range(1,9);
			if(nr == 1)
				audio.clip = Localizer.GetSound("022_04_1");
			else if(nr == 2)
				audio.clip = Localizer.GetSound("022_04_2");
			else if(nr == 3)
				audio.clip = Localizer.GetSound("022_04_3");
			else if(nr == 4)
				audio.clip = Localizer.GetSound("022_04_4");
			else if(nr == 5)
				audio.clip = Localizer.GetSound("022_04_5");
			else if(nr == 6)
				audio.clip = Localizer.GetSound("022_04_6");
			else if(nr == 7)
				audio.clip = Localizer.GetSound("022_04_7");
			else
				audio.clip = Localizer.GetSound("022_04_8");
			break;
		case A0016_SoundTypes.LooseSound:
			nr = Random.Range(1,7);
			if(nr == 1)
				audio.clip = Localizer.GetSound("022_03_1");
			else if(nr == 2)
				audio.clip = Localizer.GetSound("022_03_2");
			else if(nr == 3)
				audio.clip = Localizer.GetSound("022_03_3");
			else if(nr == 4)
				audio.clip = Localizer.GetSound("022_03_4");
			else if(nr == 5)
				audio.clip = Localizer.GetSound("022_03_5");
			else
				audio.clip = Localizer.GetSound("022_03_6");
			break;
		case A0016_SoundTypes.HighScoreSound:
			nr = Random.Range(1,4);
			if(nr == 1)
				audio.clip = Localizer.GetSound("022_01_1");
			else if(nr == 2)
				audio.clip = Localizer.GetSound("022_01_2");
			else
				audio.clip = Localizer.GetSound("022_01_3");
			break;
		}
		audio.Play();
		StartCoroutine("MouthAnim");
	}

	/// <summary>
	/// Each pass shows the speak sprite for 0.5 seconds and then stops it. A clip lasting 1.2
	/// seconds therefore runs three passes, because isPlaying is only checked between them.
	/// </summary>
	IEnumerator MouthAnim()
	{
		animating = true;
		
		while(audio.isPlaying)
		{
			
			gameObject.GetComponentInChildren<exSpriteAnimation>().renderer.enabled = true;
			// Only a hierarchy whose root name contains "Win" uses the second speak sprite.
			if(transform.root.gameObject.name.Contains("Win"))
			{
				gameObject.GetComponentInChildren<exSpriteAnimation>().Play("SpeakSprite2");
			}else{
				gameObject.GetComponentInChildren<exSpriteAnimation>().Play("SpeakSprite1");
			}
			yield return new WaitForSeconds(0.5f);
			gameObject.GetComponentInChildren<exSpriteAnimation>().Stop();
			gameObject.GetComponentInChildren<exSpriteAnimation>().renderer.enabled = false;
			
		}
		ResetFrames();
		
		animating = false;
	}

	void ResetFrames()
	{
		// neutralFrame must index into frames, or this throws.
		renderer.material.SetTexture("_MainTex" ,frames[neutralFrame]);
	}

	public void SetMouth_ToWin(bool boolean)
	{
		// The argument is ignored, and the mouth is always destroyed.
		Destroy(gameObject);
	}

	public void SetMouth_ToPhys()
	{
		// The mouth is reattached to the head by its full scene path; the lookup fails if that
		// hierarchy is renamed.
		transform.parent = GameObject.Find("Pippi_Pivot/Pippi_Body/Body_Pivot/Head_Pivot/Pippi_Head").transform;
		transform.localRotation = original;
	}
	public void SetMouth_ToFalling()
	{
		falling = true;
		gameObject.renderer.enabled = false;
		gameObject.GetComponentInChildren<exSpriteAnimation>().renderer.enabled = false;
		Destroy(gameObject);
	}

	public void StopSpeaking()
	{
		audio.Stop();
	}

}
