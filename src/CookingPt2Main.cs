/*
 * Runs the second cooking scene. It hides the oven scenery, fades in and plays the intro lines,
 * and once StartOven is called it silences this object's audio, plays the oven line and adds
 * CookingOven. Tommy, Pippi and Annika each get a GeneralSoundPlayer in Awake, and the comment
 * methods pick a random reaction clip and animate a mouth under that character for the clip's
 * length. The static CookingMain.SAYINTRO flag gates the intro lines and is set back to true when
 * the back button is clicked.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CookingPt2Main : MonoBehaviour
{
	private GameObject fade;
	private GeneralSoundPlayer gsp;
	private bool isInOvenMode;
	private GameObject pippiMouth;
	private GameBackButton gbb;
	
	private GeneralSoundPlayer asp;
	private GeneralSoundPlayer tsp;
	private GeneralSoundPlayer psp;
	
	
	void Awake()
	{
		gsp = gameObject.AddComponent<GeneralSoundPlayer>();
		gbb = GameObject.Find("GameBackButton").gameObject.GetComponent<GameBackButton>();
		
		tsp = GameObject.Find("OvenSceneBg").transform.FindChild("Tommy").gameObject.AddComponent<GeneralSoundPlayer>();
		psp = GameObject.Find("OvenSceneBg").transform.FindChild("Pippi").gameObject.AddComponent<GeneralSoundPlayer>();
		asp = GameObject.Find("OvenSceneBg").transform.FindChild("Annika").gameObject.AddComponent<GeneralSoundPlayer>();
		
		pippiMouth = GameObject.Find("OvenSceneBg").transform.FindChild("Pippi").FindChild("Body").FindChild("Head").FindChild("Mouth").gameObject;
		GameObject ovenSceneBg = GameObject.Find("OvenSceneBg").gameObject;
		// Hides the oven scenery at load; no method here turns these renderers back on.
		Renderer[] renderers = ovenSceneBg.GetComponentsInChildren<Renderer>();
		foreach(Renderer ren in renderers)
		{
			ren.enabled = false;
		}
		
		fade = GameObject.Find("CookingFade").gameObject;
		// Keeps the fade's x and y but puts it 1 unit along z from the camera, so a camera at z
		// -10 gives z -9, then fades in over 2 seconds.
		fade.transform.position = new Vector3(fade.transform.position.x, fade.transform.position.y, Camera.main.transform.position.z + 1f);
		fade.renderer.enabled = true;
		fade.GetComponent<CookingFade>().FadeIn(2f);
	}
	
	public void StartOven()
	{
		isInOvenMode = true;
		// Stops and clears every AudioSource on or under this object; setting isInOvenMode first
		// also keeps PlayIntroSound3 from starting 014_02 later.
		AudioSource[] audiosources = gameObject.GetComponentsInChildren<AudioSource>();
		foreach(AudioSource aso in audiosources)
		{
			aso.Stop();
			aso.clip = null;
		}
		if (CookingMain.SAYINTRO) StartCoroutine(PlayIntroSound4());
		gameObject.AddComponent<CookingOven>();
	}
	
	
	void Start()
	{
		if (CookingMain.SAYINTRO) StartCoroutine(PlayIntroSound2());
	}
	
	public void PlayAnnikaComment()
	{
		// Returns early while any AudioSource under Annika that has a clip is still playing, so a
		// new comment does not start over one still sounding there.
		AudioSource[] audioz = asp.gameObject.GetComponentsInChildren<AudioSource>();
		foreach(AudioSource au in audioz)
		{
			if (au.clip != null)
			{
				if (au.isPlaying) return;
			}
		}
		
		// Only half of the calls comment at all, since Range(0, 2) yields 0 or 1.
		if (UnityEngine.Random.Range(0, 2) == 0)
		{
		
			// Range(0, 18) yields 0 to 17; 0 to 16 map to the branches below and 17 falls to the
			// last else.
			int rand = UnityEngine.Random.Range(0, 18);
			AudioClip ac  = null;
			if (rand == 0)
			{
				ac = Guttural.GetGuttural("UnlocalizedSounds/Annika/Aaah");
				asp.Play(ac, 1f, 1f);
			}
			else if (rand == 1)
			{
				ac = Guttural.GetGuttural("UnlocalizedSounds/Annika/Aha");
				asp.Play(ac, 1f, 1f);
			}
			else if (rand == 2)
			{
				ac = Guttural.GetGuttural("UnlocalizedSounds/Annika/Flamt_0");
				asp.Play(ac, 1f, 1f);
			}
			else if (rand == 3)
			{
				ac = Guttural.GetGuttural("UnlocalizedSounds/Annika/Flamt_1");
				asp.Play(ac, 1f, 1f);
			}
			else if (rand == 4)
			{
				ac = Guttural.GetGuttural("UnlocalizedSounds/Annika/Fniss_0");
				asp.Play(ac, 1f, 1f);
			}
			else if (rand == 5)
			{
				ac = Guttural.GetGuttural("UnlocalizedSounds/Annika/Fniss_1");
				asp.Play(ac, 1f, 1f);
			}
			else if (rand == 6)
			{
				ac = Guttural.GetGuttural("UnlocalizedSounds/Annika/Fniss_2");
				asp.Play(ac, 1f, 1f);
			}
			else if (rand == 7)
			{
				ac = Guttural.GetGuttural("UnlocalizedSounds/Annika/Fniss_3");
				asp.Play(ac, 1f, 1f);
			}
			else if (rand == 8)
			{
				ac = Guttural.GetGuttural("UnlocalizedSounds/Annika/Fnitter");
				asp.Play(ac, 1f, 1f);
			}
			else if (rand == 9)
			{
				ac = Guttural.GetGuttural("UnlocalizedSounds/Annika/Haha");
				asp.Play(ac, 1f, 1f);
			}
			else if (rand == 10)
			{
				ac = Guttural.GetGuttural("UnlocalizedSounds/Annika/Oj");
				asp.Play(ac, 1f, 1f);
			}
			else if (rand == 11)
			{
				ac = Guttural.GetGuttural("UnlocalizedSounds/Annika/Oooh_0");
				asp.Play(ac, 1f, 1f);
			}
			else if (rand == 12)
			{
				ac = Guttural.GetGuttural("UnlocalizedSounds/Annika/Oooh_1");
				asp.Play(ac, 1f, 1f);
			}
			else if (rand == 13)
			{
				ac = Guttural.GetGuttural("UnlocalizedSounds/Annika/Skratt_0");
				asp.Play(ac, 1f, 1f);
			}
			else if (rand == 14)
			{
				ac = Guttural.GetGuttural("UnlocalizedSounds/Annika/Skratt_1");
				asp.Play(ac, 1f, 1f);
			}
			else if (rand == 15)
			{
				ac = Guttural.GetGuttural("UnlocalizedSounds/Annika/Skratt_2");
				asp.Play(ac, 1f, 1f);
			}
			else if (rand == 16)
			{
				ac = Guttural.GetGuttural("UnlocalizedSounds/Annika/Wow_0");
				asp.Play(ac, 1f, 1f);
			}
			else 
			{
				ac = Guttural.GetGuttural("UnlocalizedSounds/Annika/Wow_1");
				asp.Play(ac, 1f, 1f);
			}
		
			// ac is always set here because every branch assigns it, so the mouth moves for
			// exactly the chosen clip's length.
			StartCoroutine(SpeakWithThis(ac, asp.transform.FindChild("Body").FindChild("Head").FindChild("Mouth").gameObject));
		}
	}
	
	
	public void PlayPippiComment()
	{
		// Unlike the other two, the busy check and playback use gsp on this object, while the
		// mouth animated below is the one under psp.
		AudioSource[] audioz = gsp.gameObject.GetComponentsInChildren<AudioSource>();
		foreach(AudioSource au in audioz)
		{
			if (au.clip != null)
			{
				if (au.isPlaying) return;
			}
		}
		
		if (UnityEngine.Random.Range(0, 2) == 0)
		{
		
			// Eight clips: 0 to 6 pick a branch and 7 falls to the else.
			int rand = UnityEngine.Random.Range(0, 8);
			AudioClip ac  = null;
			if (rand == 0)
			{
				ac = Guttural.GetGuttural("UnlocalizedSounds/Pippi/Aha");
				gsp.Play(ac, 1f, 1f);
			}
			else if (rand == 1)
			{
				ac = Guttural.GetGuttural("UnlocalizedSounds/Pippi/hahaa_0");
				gsp.Play(ac, 1f, 1f);
			}
			else if (rand == 2)
			{
				ac = Guttural.GetGuttural("UnlocalizedSounds/Pippi/hahaa_1");
				gsp.Play(ac, 1f, 1f);
			}
			else if (rand == 3)
			{
				ac = Guttural.GetGuttural("UnlocalizedSounds/Pippi/Hurra_0");
				gsp.Play(ac, 1f, 1f);
			}
			else if (rand == 4)
			{
				ac = Guttural.GetGuttural("UnlocalizedSounds/Pippi/Hurra_1");
				gsp.Play(ac, 1f, 1f);
			}
			else if (rand == 5)
			{
				ac = Guttural.GetGuttural("UnlocalizedSounds/Pippi/Jippie");
				gsp.Play(ac, 1f, 1f);
			}
			else if (rand == 6)
			{
				ac = Guttural.GetGuttural("UnlocalizedSounds/Pippi/Tjohoo");
				gsp.Play(ac, 1f, 1f);
			}
			else 
			{
				ac = Guttural.GetGuttural("UnlocalizedSounds/Pippi/Wow");
				gsp.Play(ac, 1f, 1f);
			}
			
			StartCoroutine(SpeakWithThis(ac, psp.transform.FindChild("Body").FindChild("Head").FindChild("Mouth").gameObject));
		}
	}
	
	public void PlayTommyComment()
	{
		AudioSource[] audioz = tsp.gameObject.GetComponentsInChildren<AudioSource>();
		foreach(AudioSource au in audioz)
		{
			if (au.clip != null)
			{
				if (au.isPlaying) return;
			}
		}
		
		if (UnityEngine.Random.Range(0, 2) == 0)
		{
		
			int rand = UnityEngine.Random.Range(0, 8);
			AudioClip ac  = null;
			if (rand == 0)
			{
				ac = Guttural.GetGuttural("UnlocalizedSounds/Tommy/Aah");
				tsp.Play(ac, 1f, 1f);
			}
			else if (rand == 1)
			{
				ac = Guttural.GetGuttural("UnlocalizedSounds/Tommy/Aha");
				tsp.Play(ac, 1f, 1f);
			}
			else if (rand == 2)
			{
				ac = Guttural.GetGuttural("UnlocalizedSounds/Tommy/Wow_0");
				tsp.Play(ac, 1f, 1f);
			}
			else if (rand == 3)
			{
				ac = Guttural.GetGuttural("UnlocalizedSounds/Tommy/Wow_1");
				tsp.Play(ac, 1f, 1f);
			}
			else if (rand == 4)
			{
				ac = Guttural.GetGuttural("UnlocalizedSounds/Tommy/Oooh");
				tsp.Play(ac, 1f, 1f);
			}
			else if (rand == 5)
			{
				ac = Guttural.GetGuttural("UnlocalizedSounds/Tommy/Wow_2");
				tsp.Play(ac, 1f, 1f);
			}
			else if (rand == 6)
			{
				ac = Guttural.GetGuttural("UnlocalizedSounds/Tommy/Wow_4");
				tsp.Play(ac, 1f, 1f);
			}
			else 
			{
				ac = Guttural.GetGuttural("UnlocalizedSounds/Tommy/Skratt_3");
				tsp.Play(ac, 1f, 1f);
			}
			
			StartCoroutine(SpeakWithThis(ac, tsp.transform.FindChild("Body").FindChild("Head").FindChild("Mouth").gameObject));
		}
	}
	
	
	void LateUpdate()
	{
		
		if (gbb.HasBeenClicked())
		{
			// Sets the flag that Start and StartOven read before playing their intro lines.
			CookingMain.SAYINTRO = true;
		}
	}
	
	IEnumerator SpeakWithThis(AudioClip ac, GameObject mouth)
	{
		// Needs an exSpriteAnimation with a SpeakSprite clip on the mouth; the mouth talks for the
		// audio clip's length, then stops.
		mouth.GetComponent<exSpriteAnimation>().Play("SpeakSprite");
		yield return new WaitForSeconds(ac.length);
		mouth.GetComponent<exSpriteAnimation>().Stop();
	}
	
	IEnumerator PlayIntroSound4()
	{
		yield return new WaitForEndOfFrame();
		
		AudioClip ac = Localizer.GetSound("014_03");
		gsp.Play(ac, 1f, 1f);
		StartCoroutine(Speak(ac.length));
	}
	
	/// <summary>
	/// Same timing as SpeakWithThis, but it always drives the Pippi mouth found in Awake.
	/// </summary>
	IEnumerator Speak(float s)
	{
		pippiMouth.GetComponent<exSpriteAnimation>().Play("SpeakSprite");
		yield return new WaitForSeconds(s);
		pippiMouth.GetComponent<exSpriteAnimation>().Stop();
	}
	
	IEnumerator PlayIntroSound2()
	{
		
		// The clip is fetched before the end-of-frame wait and played after it; its length then
		// times the follow-up line.
		AudioClip ac = Localizer.GetSound("014_01");
		
		yield return new WaitForEndOfFrame();
		gsp.Play(ac, 1f, 1f);
		StartCoroutine(PlayIntroSound3(ac.length));
	}
	
	IEnumerator PlayIntroSound3(float s)
	{
		// Waits out the first line plus 1.5 s, so a 4 s clip puts 014_02 about 5.5 s after the
		// first line began, and plays it only if StartOven has not run meanwhile.
		yield return new WaitForSeconds(s);
		yield return new WaitForSeconds(1.5f);
		if (!isInOvenMode)
		{
			gsp.Play(Localizer.GetSound("014_02"), 1f, 1f);
		}
	}
	


	void Update()
	{
	}
}
