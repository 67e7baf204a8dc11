/*
 * Plays eating reactions for Tommy, Annika or Pippi, with sounds played through a
 * GeneralSoundPlayer it adds to itself. PlayEatingAnimation picks a branch by whether the name
 * contains "Tommy" or "Annika", and anything else is treated as Pippi. The eater's body plays
 * Eating1 to Eating3 and the others play Happy. For Tommy and Annika a coroutine later loops the
 * body's Happy animation and plays a laugh, while Pippi's eating animation is stopped near its end
 * instead.
 */
using UnityEngine;
using System.Collections;
//
public class KrumelurAnimationManager : MonoBehaviour
{
	//
	// REFER
	public GameObject tommyBody; // Appoint inspector.
	public GameObject annikaBody;
	public GameObject pippiBody;
	//
	private GeneralSoundPlayer gsp;
	//
	void Awake()
	{
		gsp =gameObject.AddComponent<GeneralSoundPlayer>();
	}
	//
	void Update ()
	{
	}
	//
	IEnumerator PlayHappyAnimationAfterThis(GameObject g)
	{
		//
		yield return new WaitForSeconds(1);
		// After a one second wait, HappyForEver replays Happy every clip length with no exit of
		// its own. The laugh depends on the name of g's parent.
		StartCoroutine(HappyForEver(g));
		//
		if(g.transform.parent.gameObject.name.Contains("Tommy"))
		{
			// laugh is 0 to 5, so values 4 and 5 both play Skratt_4, which comes up twice as often
			// as each other laugh.
			int laugh = UnityEngine.Random.Range(0,6);
			//// 
			if(laugh==0)
			{
				gsp.Play(Guttural.GetGuttural("UnlocalizedSounds/Tommy/Skratt_0"), 1, 1);
			}
			else if(laugh==1)
			{
				gsp.Play(Guttural.GetGuttural("UnlocalizedSounds/Tommy/Skratt_1"), 1, 1);
			}
			else if(laugh==2)
			{
				gsp.Play(Guttural.GetGuttural("UnlocalizedSounds/Tommy/Skratt_2"), 1, 1);
			}
			else if(laugh==3)
			{
				gsp.Play(Guttural.GetGuttural("UnlocalizedSounds/Tommy/Skratt_3"), 1, 1);
			}
			else
			{
				gsp.Play(Guttural.GetGuttural("UnlocalizedSounds/Tommy/Skratt_4"), 1, 1);
			}
		}
		else if(g.transform.parent.gameObject.name.Contains("Annika"))
		{
			gsp.Play(Guttural.GetGuttural("UnlocalizedSounds/Annika/Skratt_0"), 1, 1);
		}
	}
	//
	IEnumerator HappyForEver(GameObject g)
	{
		//
		// Play'a happyz animation.
		g.animation.Play("Happy");
		//
		// Meditate for da animation to be done. 
		yield return new WaitForSeconds( g.animation.clip.length);
		//
		// Now starty again muhahaha!;
		StartCoroutine(HappyForEver(g));
	}
	//
	public void PlayEatingAnimation(string s) // Use it or not, bitch. 
	{
		if(s.Contains("Tommy"))
		{
			// Body.
			tommyBody.animation.Play("Eating" + UnityEngine.Random.Range(1,4));
			StartCoroutine(PlayHappyAnimationAfterThis(tommyBody));
			//
			// Face (not Body)
			annikaBody.animation.Play("Happy");
			//
			//
			int smack = UnityEngine.Random.Range(0,5);
			// smack is 0 to 4, one value for each Tommy clip.
			if(smack==0)
			{
				gsp.Play(Guttural.GetGuttural("UnlocalizedSounds/Tommy/Smask_0"), 1, 1);
			}
			else if(smack==1)
			{
				gsp.Play(Guttural.GetGuttural("UnlocalizedSounds/Tommy/Smask_1"), 1, 1);
			}
			else if(smack==2)
			{
				gsp.Play(Guttural.GetGuttural("UnlocalizedSounds/Tommy/Smask_2"), 1, 1);
			}
			else if(smack==3)
			{
				gsp.Play(Guttural.GetGuttural("UnlocalizedSounds/Tommy/Smask_3"), 1, 1);
			}
			else
			{
				gsp.Play(Guttural.GetGuttural("UnlocalizedSounds/Tommy/Smask_4"), 1, 1);
			}
		}
		else if(s.Contains("Annika"))
		{
			// Body.
			annikaBody.animation.Play("Eating" + UnityEngine.Random.Range(1,4));
			StartCoroutine(PlayHappyAnimationAfterThis(annikaBody));
			//
			// Face (not Body)
			tommyBody.animation.Play("Happy");
			//
			//
			int smack = UnityEngine.Random.Range(0,7);
			// smack is 0 to 6, one value for each listed Annika clip.
			if(smack==0)
			{
				gsp.Play(Guttural.GetGuttural("UnlocalizedSounds/Annika/Smask_0"), 1, 1);
			}
			else if(smack==1)
			{
				gsp.Play(Guttural.GetGuttural("UnlocalizedSounds/Annika/Smask_2"), 1, 1);
			}
			else if(smack==2)
			{
				gsp.Play(Guttural.GetGuttural("UnlocalizedSounds/Annika/Smask_3"), 1, 1);
			}
			else if(smack==3)
			{
				gsp.Play(Guttural.GetGuttural("UnlocalizedSounds/Annika/Smask_4"), 1, 1);
			}
			else if(smack==4)
			{
				gsp.Play(Guttural.GetGuttural("UnlocalizedSounds/Annika/Smask_5"), 1, 1);
			}
			else if(smack==5)
			{
				gsp.Play(Guttural.GetGuttural("UnlocalizedSounds/Annika/Smask_6"), 1, 1);
			}
			else
			{
				gsp.Play(Guttural.GetGuttural("UnlocalizedSounds/Annika/Smask_7"), 1, 1);
			}
		}
		else // When pippi haff. 
		{
			// Pippi's branch first silences KrumelurMain's sounds and starts no Happy loop.
			Camera.main.gameObject.GetComponent<KrumelurMain>().KillSounds();  //
			//
			// Pippi.
			pippiBody.animation.Play("Eating" + UnityEngine.Random.Range(1,4));
			gsp.Play(Guttural.GetGuttural("UnlocalizedSounds/Pippi/Smask_0"), 1, 1);
			//
			// Faces.
			tommyBody.animation.Play("Happy");
			annikaBody.animation.Play("Happy");
			//
			StartCoroutine(StopThisAnimationAfterItsDone(pippiBody));
		}
	}
	//
	private IEnumerator StopThisAnimationAfterItsDone(GameObject g)
	{
		// Waits 90% of the length of pippiBody's default clip, then stops its animation.
		yield return new WaitForSeconds(pippiBody.animation.clip.length*0.9f);
		pippiBody.animation.Stop();
	}
}
