/*
 * Drives one spawned ragdoll. On Awake it hides non-sprite renderers, turns off colliders and
 * makes rigidbodies kinematic without gravity, and attaches VisitBodyCollisionLogic to parts named
 * with "Body". EnterVillaVilleKulla tweens it to enterTransform and then switches physics on
 * through iTween's onComplete message. When BodyLogicAction is called, the "Animation" sprite
 * shows for 0.85 seconds, counted down in Update, and a random clip chosen by object name plays if
 * nothing is already playing.
 */
using UnityEngine;
using System.Collections;

public class VisitRigidBoddyCharacter : MonoBehaviour
{	
	private GameObject myGameObject;
	public Transform enterTransform;
	/// <summary>
	/// Seconds left before the hit animation sprite is hidden again. BodyLogicAction resets it.
	/// </summary>
	private float animationTimer = 0.85f;
	private GameObject animationObject;
	/// <summary>
	/// The "Animation2" sprite child, or null when there is none. When it is set, LoseWeight swaps
	/// it for a physics object.
	/// </summary>
	private GameObject adolfWeight;
	
	//SFX
	private AudioSource asrc;
	/// <summary>
	/// The last clip chosen by PlaySFX, replaced each time a new sound starts.
	/// </summary>
	public AudioClip myClip;
	
	private void Awake ()
	{
		SetupScriptReferences();
	}

	/// <summary>
	/// Returns the first child with an exSprite whose name is exactly str, or null if there is
	/// none.
	/// </summary>
	private GameObject FindAnimationObject (string str)
	{
		GameObject animObject = null;
		exSprite[] allExSprites = myGameObject.GetComponentsInChildren<exSprite>();
		foreach (exSprite anExSprite in allExSprites)
		{
			if (anExSprite.gameObject.name.Equals (str))
			{
				animObject = anExSprite.gameObject;
				break;
			}
		}
		return animObject;
	}
	
	private void SetupScriptReferences ()
	{
		myGameObject = gameObject;
		// Physics is switched off before the entry tween so the parts move as one piece and do not
		// fall during it.
		TurnRendersOnRigidBodys(false);
		TurnColidersAndRigidbodys(false);
		AddBodyCollisionLogicTo("Body");
		
		animationObject = FindAnimationObject("Animation");
		adolfWeight = FindAnimationObject("Animation2");
		
		// Each character gets its own source, so the isPlaying check in PlaySFX only limits this
		// character's sounds.
		asrc = myGameObject.AddComponent<AudioSource>();
	}
	
	private void GetCorrectAudioClip ()
	{
		
	}
	
	/// <summary>
	/// Matching uses Contains, e.g. "Body" also matches "UpperBody". Each match gets this script in
	/// its vrbc field.
	/// </summary>
	private void AddBodyCollisionLogicTo (string str)
	{
		Rigidbody[] bodys = myGameObject.GetComponentsInChildren<Rigidbody>();
		foreach (Rigidbody r in bodys)
		{
			if (r.gameObject.name.Contains(str))
			{
				r.gameObject.AddComponent<VisitBodyCollisionLogic>().vrbc = this;
			}
		}
	}
	/// <summary>
	/// Objects carrying an exSprite are skipped, so their visibility stays under the sprite logic
	/// in BodyLogicAction and Update.
	/// </summary>
	private void TurnRendersOnRigidBodys (bool boolean)
	{
		Renderer[] bodyRenderers = myGameObject.GetComponentsInChildren<Renderer>();
		foreach (Renderer r in bodyRenderers)
		{
			if (r.gameObject.GetComponent<exSprite>() == null)
			{
				r.enabled = boolean;
			}
		}
	}
	/// <summary>
	/// With false, colliders are off and rigidbodies are kinematic without gravity. With true, both
	/// are reversed.
	/// </summary>
	private void TurnColidersAndRigidbodys (bool boolean)
	{
		Collider[] bodyColliders = myGameObject.GetComponentsInChildren<Collider>();
		foreach (Collider c in bodyColliders)
		{
			c.enabled = boolean;
			if (c.gameObject.GetComponent<Rigidbody>() != null)
			{
				c.gameObject.GetComponent<Rigidbody>().useGravity = boolean;
				c.gameObject.GetComponent<Rigidbody>().isKinematic = !boolean;
			}
		}
	}
	/// <summary>
	/// t is the tween time in seconds. The onComplete value must match
	/// ActivateAllRigidbodysAndColliders by name, so renaming that method stops physics from
	/// turning on.
	/// </summary>
	public void EnterVillaVilleKulla (float t)
	{
		iTween.MoveTo(
			myGameObject, 
			iTween.Hash(
				"x",	enterTransform.position.x,
				"y",	enterTransform.position.y,
				"z",	enterTransform.position.z,
				"time",	t,
				"easetype",	iTween.EaseType.easeOutExpo,
				"onComplete", "ActivateAllRigidbodysAndColliders"
			)
		);
		
		if (adolfWeight != null)
		{
			StartCoroutine(LoseWeight(t));
		}
	}
	
	/// <summary>
	/// Waits the same t as the tween, then drops the AdolfWeight prefab at the enter x position
	/// with y 200 and z -590. It registers the prefab with the object named "RiggidBodySpawner" and
	/// removes the sprite placeholder.
	/// </summary>
	private IEnumerator LoseWeight (float t)
	{
		yield return new WaitForSeconds(t);
		GameObject realAdolfWeight = (GameObject)Instantiate(Resources.Load("RaggDolls/AdolfWeight"));
		Vector3 adolfWeightSpawn = enterTransform.position;
		adolfWeightSpawn.y = 200;
		adolfWeightSpawn.z = -590;
		realAdolfWeight.transform.position = adolfWeightSpawn;
		GameObject.Find("RiggidBodySpawner").gameObject.GetComponent<VisitRiggidBodySpawner>().AddGameObjectToLiveObject(realAdolfWeight);
		Destroy(adolfWeight);
	}
	
	private void ActivateAllRigidbodysAndColliders ()
	{
		TurnColidersAndRigidbodys (true);
	}
	/// <summary>
	/// The sprite is looked up again because Update clears animationObject once the timer runs out.
	/// Resetting the timer makes repeated hits keep it visible.
	/// </summary>
	public void BodyLogicAction()
	{
		animationObject = FindAnimationObject("Animation");
		if (animationObject != null)
		{
			animationObject.renderer.enabled = true;
			animationTimer = 0.85f;
		}
		
		PlaySFX();
	}
	
	private void PlaySFX()
	{
		if(myClip == null)
		{
			GetCorrectAudioClip();
		}
		// A new clip starts only when the source is idle, so rapid hits do not cut off a sound
		// that is still playing.
		if(!asrc.isPlaying)
		{
			// Branches test the name in order. A name matching none of them falls back to the
			// Prussiluskan clips.
			if(myGameObject.name.Contains("Prus"))
			{
				int rand = Random.Range(0,4);
				
				if(rand == 0)
				{
					myClip = Guttural.GetGuttural("UnlocalizedSounds/Prussiluskan/Chockad_1");
				}
				else if(rand == 1)
				{
					myClip = Guttural.GetGuttural("UnlocalizedSounds/Prussiluskan/Chockad_2");
				}
				else if(rand == 2)
				{
					myClip = Guttural.GetGuttural("UnlocalizedSounds/Prussiluskan/Chockad_3");
				}
				else
				{
					myClip = Guttural.GetGuttural("UnlocalizedSounds/Prussiluskan/Chockad_4");
				}
			}
			else if (myGameObject.name.Contains("Tjuv"))
			{
				// Range(0,7) gives 0 to 6, one value for each of the seven clips.
				int rand = Random.Range(0,7);
				
				if(rand == 0)
				{
					myClip = Guttural.GetGuttural("UnlocalizedSounds/Tjuv/Tjuv1");
				}
				else if(rand == 1)
				{
					myClip = Guttural.GetGuttural("UnlocalizedSounds/Tjuv/Tjuv2");
				}
				else if(rand == 2)
				{
					myClip = Guttural.GetGuttural("UnlocalizedSounds/Tjuv/Tjuv3");
				}
				else if(rand == 3)
				{
					myClip = Guttural.GetGuttural("UnlocalizedSounds/Tjuv/Tjuv4");
				}
				else if(rand == 4)
				{
					myClip = Guttural.GetGuttural("UnlocalizedSounds/Tjuv/Tjuv5");
				}
				else if(rand == 5)
				{
					myClip = Guttural.GetGuttural("UnlocalizedSounds/Tjuv/Tjuv6");
				}
				else
				{
					myClip = Guttural.GetGuttural("UnlocalizedSounds/Tjuv/Tjuv7");
				}
			}
			else if (myGameObject.name.Contains("Polis"))
			{
				int rand = Random.Range(0,6);
				
				if(rand == 0)
				{
					myClip = Guttural.GetGuttural("UnlocalizedSounds/Polis/Polisouff1");
				}
				else if(rand == 1)
				{
					myClip = Guttural.GetGuttural("UnlocalizedSounds/Polis/Polisouff2");
				}
				else if(rand == 2)
				{
					myClip = Guttural.GetGuttural("UnlocalizedSounds/Polis/Polisouff3");
				}
				else if(rand == 3)
				{
					myClip = Guttural.GetGuttural("UnlocalizedSounds/Polis/Polisouff4");
				}
				else if(rand == 4)
				{
					myClip = Guttural.GetGuttural("UnlocalizedSounds/Polis/Polisouff5");
				}
				else
				{
					myClip = Guttural.GetGuttural("UnlocalizedSounds/Polis/Polisouff6");
				}
			}
			else if (myGameObject.name.Contains("Tjur"))
			{
				int rand = Random.Range(0,4);
				myClip = Guttural.GetGuttural("UnlocalizedSounds/GalnaTjuren");
			}
			else if (myGameObject.name.Contains("Adolf"))
			{
				int rand = Random.Range(0,6);
				
				if(rand == 0)
				{
					myClip = Guttural.GetGuttural("UnlocalizedSounds/StarkeAdolf/SAouff1");
				}
				else if(rand == 1)
				{
					myClip = Guttural.GetGuttural("UnlocalizedSounds/StarkeAdolf/SAouff2");
				}
				else if(rand == 2)
				{
					myClip = Guttural.GetGuttural("UnlocalizedSounds/StarkeAdolf/SAouff3");
				}
				else if(rand == 3)
				{
					myClip = Guttural.GetGuttural("UnlocalizedSounds/StarkeAdolf/SAouff4");
				}
				else if(rand == 4)
				{
					myClip = Guttural.GetGuttural("UnlocalizedSounds/StarkeAdolf/SAouff5");
				}
				else
				{
					myClip = Guttural.GetGuttural("UnlocalizedSounds/StarkeAdolf/SAouff6");
				}
			}
			else
			{
				int rand = Random.Range(0,4);
				
				if(rand == 0)
				{
					myClip = Guttural.GetGuttural("UnlocalizedSounds/Prussiluskan/Chockad_1");
				}
				else if(rand == 1)
				{
					myClip = Guttural.GetGuttural("UnlocalizedSounds/Prussiluskan/Chockad_2");
				}
				else if(rand == 2)
				{
					myClip = Guttural.GetGuttural("UnlocalizedSounds/Prussiluskan/Chockad_3");
				}
				else
				{
					myClip = Guttural.GetGuttural("UnlocalizedSounds/Prussiluskan/Chockad_4");
				}
			}
			if(myClip != null)
			{
				asrc.clip = myClip;
				// A random pitch of 0.88 to 0.94 and volume of 0.4 to 0.6 keep repeated clips from
				// sounding the same.
				asrc.pitch = Random.Range(0.88f, 0.94f );
				asrc.volume = Random.Range(0.4f, 0.6f);
				asrc.Play();
			}
		}
	}
	/// <summary>
	/// At 60 frames per second, 0.85 seconds drops below zero after about 52 frames. The sprite is
	/// then hidden and the reference cleared, which stops the countdown.
	/// </summary>
	private void Update ()
	{
		if (animationObject != null)
		{
			if (animationTimer < 0)
			{
				animationObject.renderer.enabled = false;
				animationObject = null;
			}else{
				animationTimer -= Time.deltaTime;
			}
		}
	}
}
