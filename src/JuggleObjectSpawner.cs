/*
 * Throws a new porcelain piece from Pippi's hands on a timer, and also straight away whenever no
 * piece is left in play. PlayThrowAnimation starts a throw: it picks a piece type, shows that
 * type's sprite in the hand, plays the throw animation and a spoken line, and arms a short delay.
 * Update counts that delay down, and SpawnJuggleObject then instantiates the chosen prefab at the
 * hand, pushes it and sets the type back to 0. porsaLineType carries the choice between these
 * steps, and 0 means no piece is waiting.
 */
using UnityEngine;
using System.Collections;
//
public class JuggleObjectSpawner : MonoBehaviour 
{
	//
	// Localized porsalinen objects (inspector)
	public GameObject juggleObjectPorsalineMing;
	public GameObject juggleObjectPorsalineAngelica;
	public GameObject juggleObjectPorsalineUrn;
	public GameObject juggleObjectPorsalineVase;
	public GameObject juggleObjectPorsalinePot;
	public GameObject juggleObjectPorsalineOctupus;
	public GameObject juggleObjectPorsalinePlate;
	public GameObject juggleObjectPorsalineDish;
	//
	//
	//
	// Script references.
	private JuggleMain jm;
	//
	//
	// Pippi and his relatives gameObjects.
	private Animation pippiAnimation;
	private GameObject pippi;
	private GameObject positionOfPippiKruka;
	//
	//
	// Timer stuff...
	private float juggleObjectTimer = 3; 
	public float juggleObjectTimeInterval = 15f;
	private float aniTimer = 0.22f; // Copy this to VASE consistent value. 
	private bool langaKrukan;
	/// <summary>
	/// The values map as 1 Ming, 2 Urn, 3 Angelica, 4 Vase, 5 Pot, 6 Dish and 7 Octupus, and
	/// anything else gives Plate in SetupJuggleObject.
	/// </summary>
	private int porsaLineType = 0; // 0 = current state, no localized object. 
	private GeneralSoundPlayer gsp;
	private int checkerInt;
	// 
	void Start()
	{
		SetupScriptReferences(); 
	
	}
	//
	private void SetupScriptReferences()
	{
		//
		gsp = gameObject.AddComponent<GeneralSoundPlayer>();
		//
		jm = Camera.main.gameObject.GetComponent<JuggleMain>();
		// This overrides the field default of 3, so the first timed throw comes one full interval
		// after Start.
		juggleObjectTimer = juggleObjectTimeInterval;
		//
		pippi = GameObject.Find("Pippi").gameObject;
		pippiAnimation = pippi.transform.FindChild("Body").gameObject.animation;
		positionOfPippiKruka = pippi.transform.FindChild("Body").FindChild("Vase").gameObject;
	}
	//
	//
	private GameObject SpawnJuggleObject()
	{
		//
		GameObject localizedPorselainLine = SetupJuggleObject();
		gsp.Play(SFX.GetSFX("UnlocalizedSounds/Effects/VAS_swish"),1,1);
		AddForceToJuggleObject(localizedPorselainLine); 
		porsaLineType=0;
		return localizedPorselainLine;
	}
	//
	private GameObject SetupJuggleObject()
	{
		//
		GameObject j = null; // For niceness during return. (lol)
		//
		if(porsaLineType==1)
		{
			j = Instantiate(juggleObjectPorsalineMing) as GameObject;
		}
		//
		else if(porsaLineType==2)
		{
			j = Instantiate(juggleObjectPorsalineUrn) as GameObject;
		}
		//
		else if(porsaLineType==3)
		{
			j = Instantiate(juggleObjectPorsalineAngelica) as GameObject;	
		}
		//
		else if(porsaLineType==4)
		{
			j = Instantiate(juggleObjectPorsalineVase) as GameObject;
		}
		//
		else if(porsaLineType==5)
		{
			j = Instantiate(juggleObjectPorsalinePot) as GameObject; 
		}
		//
		else if(porsaLineType==6)
		{
			j = Instantiate(juggleObjectPorsalineDish) as GameObject;
		}
		//
		else if(porsaLineType==7)
		{
			j = Instantiate(juggleObjectPorsalineOctupus) as GameObject;
		}
		else
		{
			j = Instantiate(juggleObjectPorsalinePlate) as GameObject;	
		}
		//
		j.GetComponent<Collider>().enabled = false;
		// The piece sits at the hand with its collider off, and AddForceToJuggleObject turns the
		// collider back on after the push.
		j.transform.position = positionOfPippiKruka.transform.position; // GO TO PIPPI'S HANDS.
		//
		return j;
	}
	//
	private void AddForceToJuggleObject(GameObject j)
	{
		// RotationalSpin returns y 1 and an x between -1 and 0, so the push points up and to the
		// left by at most 45 degrees. It is scaled by an integer from 300000 to 399999.
		j.rigidbody.AddForce(RotationalSpin(j)*Random.Range(300000, 400000));
		j.GetComponent<Collider>().enabled = true;
	}
	private Vector3 RotationalSpin(GameObject j)
	{
		//
		Vector3 iVec = Vector3.up; // Standardvector.
		iVec.x = Random.Range(-1f,0f);
		j.GetComponent<JuggleObject>().rotationalFactor = Random.Range(-26f, 25f);
		//
		return iVec;
	}
	//
	private bool IsThereJuggleObjects()
	{
		//
		// Return a boolean for positive timeInterval. 
		bool returnState = false;
		//
		for(int i = 0 ; i < jm.juggleObjectHistory.Count; i++)
		{
			// Destroyed entries compare equal to null in Unity, so any live piece left in the
			// history makes this true.
			GameObject l = (GameObject)jm.juggleObjectHistory[i];
			//
			if(l!=null)
			{
				returnState = true;
			}
		}
		//
		return returnState;
	}
	//
	void FixedUpdate()
	{		
	}
	//
	void Update()
	{
		//
		// Timer for creating new juggleObjects.
		if(!Camera.main.gameObject.GetComponent<JuggleMain>().gameOver)
		{
			//
			//
			if(juggleObjectTimer<0)
			{
				// Once the countdown drops below zero, the interval is reloaded and a throw
				// starts. While the game is over the timer is held full instead.
				juggleObjectTimer = juggleObjectTimeInterval;
				//
				//
				PlayThrowAnimation();
				//
				//
			}
			else
			{
				juggleObjectTimer-=Time.deltaTime;
			}
		}
		else
		{
			juggleObjectTimer = juggleObjectTimeInterval;
		}
		//
		if(langaKrukan)
		{
			//
			if(aniTimer < 0)
			{
				// The spawn happens only after the delay has run out and a type is waiting; until
				// then langaKrukan stays set.
				if(porsaLineType!=0)
				{
					SpawnJuggleObject();
					langaKrukan = false;
				}
			}
			else
			{
				aniTimer -= Time.deltaTime;
			}
		}
		//
		//
		if(IsThereJuggleObjects() == false && !jm.gameOver)
		{
			// With no piece in play, a throw starts as soon as the body animation is idle. The
			// timer is reloaded on every such frame, so the regular countdown only resumes once a
			// piece exists.
			if(!pippiAnimation.isPlaying)
			{
				PlayThrowAnimation(); // Sköter automagiskt last requirement. 
			}
			//
			juggleObjectTimer = juggleObjectTimeInterval; // Sync'a tiden med funktionen ovan. 
		}// 
	}
	//
	private void PlayThrowAnimation()
	{
		//
		// Play'a JuggleObject'ets anim'råkel.
		exSpriteAnimation mouthAnimation = pippiAnimation.transform.FindChild("Head").FindChild("Mouth").gameObject.GetComponent<exSpriteAnimation>();
		mouthAnimation.Stop();
		//
		exSprite pippiSpr = positionOfPippiKruka.GetComponent<exSprite>(); 
		//
		if(Random.Range(1,150)==1)
		{
			// Random.Range(1,150) returns 1 to 149, so Dish comes up 1 time in 149.
			porsaLineType = 6; // Spegelvasen.
		}
		else
		{
			porsaLineType = Random.Range(1,9); // Att jag ens tänkt -> ja.		
			// Otherwise the type is 1 to 8, and 6 is remapped to 7. Dish is therefore reached only
			// through the branch above, and Octupus is twice as likely as each other type.
			if(porsaLineType == 6)
			{
				porsaLineType = 7;
			}
		}
		//
		int vaseIndex = pippiSpr.atlas.GetIndexByName("Vase" + porsaLineType);
		// The hand sprite is looked up by name; for example, type 4 shows atlas entry Vase4.
		pippiSpr.SetSprite(pippiSpr.atlas, vaseIndex, false);
		//
		//
		pippiAnimation.Play("throw");
		langaKrukan = true;
		aniTimer = 0.21f; // Copy this to VASE consistent value. // (maybe)
		//
		//
		AudioClip sound = null;
		int randomNr = UnityEngine.Random.Range(1,5);
		//
		//
		if(Camera.main.gameObject.GetComponent<JuggleMain>().GetYouReady())
		{
			// The first throw after the ready flag is set uses this clip and clears the flag.
			// Later throws pick one of four clips, since randomNr is 1 to 4.
			Camera.main.gameObject.GetComponent<JuggleMain>().SetAreYouReady(false);
			sound = Localizer.GetSound("021_01_2"); // Hej. 
		}
		else if(randomNr==1)
		{
			sound = Localizer.GetSound("021_01_1"); // Hej. 
		}
		else if(randomNr==2)
		{
			sound = Localizer.GetSound("021_01_2"); // Hej. 
		}
		else if(randomNr==3)
		{ 	
			sound = Localizer.GetSound("021_01_3"); // Hej. 
		}
		else
		{
			sound = Localizer.GetSound("021_01_4"); // Hej. 
		}
		//
		gsp.Play(sound, 1, 1); 
		StartCoroutine(PlayStopSpeakAnimation(sound.length , mouthAnimation));
	}
	private IEnumerator PlayStopSpeakAnimation(float s, exSpriteAnimation exa)
	{
		//
		yield return new WaitForSeconds(s); 
		exa.Stop();
	}
	//
	private void LateUpdate()
	{
	}
}
