/*
 * Spawns ragdoll characters by prefab name from Resources under "RaggDolls/", places them at the
 * SpawnPoint child, and gives each the first matching child of the scene object "EnterPositions"
 * as its target. After half a second each character is tweened in with its own duration and sound.
 * SpawnCharacterDeppendingOnLevel picks the characters from VisitMain's current level, and Update
 * spawns single characters from keys. visitorMemory makes each named visitor's localized line play
 * only on its first arrival. Start must have run before any spawn, because it creates the list,
 * the sound player and the spawn point reference.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class VisitRiggidBodySpawner : MonoBehaviour
{
	private GameObject myGameObject;
	private Transform myTransform;
	private Transform spawnPoint;
	/// <summary>
	/// Added at Start rather than found, so the spawner owns its own GeneralSoundPlayer for the
	/// gutturals played on arrival.
	/// </summary>
	private GeneralSoundPlayer gsp;
	/// <summary>
	/// Holds spawned characters once their entry starts. VisitRigidBoddyCharacter.LoseWeight also
	/// adds its weight object here.
	/// </summary>
	public List<GameObject> liveObjects;
	
	/// <summary>
	/// Names are appended one after another, and membership is a substring test, e.g. "Tjuv2" then
	/// "Adolf" gives "Tjuv2Adolf".
	/// </summary>
	private string visitorMemory;

    /// <summary>
    /// Set to the current level plus one after a level spawn, e.g. level 2 gives 3.
    /// </summary>
    public int nextLevel;
	
	private void Start ()
	{
		SetupScriptReferences();
	}
	
	private void SetupScriptReferences ()
	{
		visitorMemory = string.Empty;
		liveObjects = new List<GameObject>();
		myGameObject = gameObject;
		myTransform = transform;
		gsp = myGameObject.AddComponent<GeneralSoundPlayer>();
		// The spawn position is read from this child every time SpawnCharacter runs, so the child
		// must exist under this object.
		spawnPoint = myTransform.FindChild("SpawnPoint");
	}
	
	/// <summary>
	/// The enter position is the first child of EnterPositions whose name contains prefabStr. For
	/// example, "Polis1" would not match a child named only "Polis2".
	/// </summary>
	public void SpawnCharacter (string prefabStr)
	{
		GameObject liveGameObject = Instantiate(Resources.Load("RaggDolls/"+prefabStr)) as GameObject;
		liveGameObject.transform.position = spawnPoint.transform.position;
		
		Transform allEnterPositions = GameObject.Find("EnterPositions").transform;
		for (int i = 0; i < allEnterPositions.GetChildCount(); i++)
		{
			if (allEnterPositions.GetChild(i).gameObject.name.Contains(prefabStr))
			{
				liveGameObject.GetComponent<VisitRigidBoddyCharacter>().enterTransform = allEnterPositions.GetChild(i);
				break;
			}
		}
		StartCoroutine(EnterHouseTween(liveGameObject));
	}
	/// <summary>
	/// Stops and clears every AudioSource under the spawner first, so earlier arrival sounds do not
	/// overlap the new one.
	/// </summary>
	private IEnumerator EnterHouseTween (GameObject liveGameObject)
	{
		AudioSource[] asrcs = myGameObject.GetComponentsInChildren<AudioSource>();
		foreach (AudioSource asrc in asrcs)
		{
			asrc.Stop();
			asrc.clip = null;
		}
		
		yield return new WaitForSeconds(0.5f);
			// Instantiate gives names such as "Prus(Clone)", so Contains is used. Each branch
			// renames the object to the bare name so later name checks and visitorMemory see a
			// clean key.
			if (liveGameObject.name.Contains("GalnaTjuren"))
			{
				liveGameObject.GetComponent<VisitRigidBoddyCharacter>().EnterVillaVilleKulla(0.85f);
				liveGameObject.name = "GalnaTjuren";
				
				// Only the first arrival of this name plays the localized line through VisitMain,
				// and SpeakForThisLong runs alongside it for the clip.
				if( !visitorMemory.Contains( liveGameObject.name ) )
				{
					visitorMemory += liveGameObject.name;
					AudioClip ac = Localizer.GetSound("011_01");
					Camera.main.gameObject.GetComponent<VisitMain>().PlayInGsp( ac );
					StartCoroutine(Camera.main.gameObject.GetComponent<VisitMain>().SpeakForThisLong( ac ));
				}
				gsp.Play(Guttural.GetGuttural("UnlocalizedSounds/GalnaTjuren"));
			}else if(liveGameObject.name.Contains("Polis1")){
				liveGameObject.GetComponent<VisitRigidBoddyCharacter>().EnterVillaVilleKulla(1.1f);
				liveGameObject.name = "Polis1";
				
				if( !visitorMemory.Contains( liveGameObject.name ) )
				{
					visitorMemory += liveGameObject.name;
					AudioClip ac = Localizer.GetSound("011_02");
					Camera.main.gameObject.GetComponent<VisitMain>().PlayInGsp( ac );
					StartCoroutine(Camera.main.gameObject.GetComponent<VisitMain>().SpeakForThisLong( ac ));
				}
			}else if(liveGameObject.name.Contains("Polis2")){
				liveGameObject.GetComponent<VisitRigidBoddyCharacter>().EnterVillaVilleKulla(1.4f);
				liveGameObject.name = "Polis2";
			}else if(liveGameObject.name.Contains("Prus")){
				liveGameObject.GetComponent<VisitRigidBoddyCharacter>().EnterVillaVilleKulla(1.7f);
				liveGameObject.name = "Prus";
				
				// The integer Range excludes its upper bound, so this gives 0 to 3, one value for
				// each of the four clips.
				int rand = Random.Range(0,4);
				if(rand == 0)
				{
					gsp.Play(Guttural.GetGuttural("UnlocalizedSounds/Prussiluskan/Chockad_1"));
				}
				else if(rand == 1)
				{
					gsp.Play(Guttural.GetGuttural("UnlocalizedSounds/Prussiluskan/Chockad_2"));
				}
				else if(rand == 2)
				{
					gsp.Play(Guttural.GetGuttural("UnlocalizedSounds/Prussiluskan/Chockad_3"));
				}
				else
				{
					gsp.Play(Guttural.GetGuttural("UnlocalizedSounds/Prussiluskan/Chockad_4"));
				}
			}else if(liveGameObject.name.Contains("Tjuv1")){
				liveGameObject.GetComponent<VisitRigidBoddyCharacter>().EnterVillaVilleKulla(1.7f);
				liveGameObject.name = "Tjuv1";
			}else if(liveGameObject.name.Contains("Tjuv2")){
				liveGameObject.GetComponent<VisitRigidBoddyCharacter>().EnterVillaVilleKulla(1.3f);
				liveGameObject.name = "Tjuv2";
				
				if( !visitorMemory.Contains( liveGameObject.name ) )
				{
					visitorMemory += liveGameObject.name;
					AudioClip ac = Localizer.GetSound("011_04");
					Camera.main.gameObject.GetComponent<VisitMain>().PlayInGsp( ac );
					StartCoroutine(Camera.main.gameObject.GetComponent<VisitMain>().SpeakForThisLong( ac ));
				}
			}else if(liveGameObject.name.Contains("Adolf")){
				gsp.Play(Guttural.GetGuttural("UnlocalizedSounds/StarkeAdolf/SAouff7"));
				liveGameObject.GetComponent<VisitRigidBoddyCharacter>().EnterVillaVilleKulla(1.1f);
				liveGameObject.name = "Adolf";
				
				if( !visitorMemory.Contains( liveGameObject.name ) )
				{
					visitorMemory += liveGameObject.name;
					AudioClip ac = Localizer.GetSound("011_03");
					Camera.main.gameObject.GetComponent<VisitMain>().PlayInGsp( ac );
					StartCoroutine(Camera.main.gameObject.GetComponent<VisitMain>().SpeakForThisLong( ac ));
				}
			}
		// This runs after the half-second wait, so for that time the new character is not yet in
		// liveObjects.
		AddGameObjectToLiveObject(liveGameObject);
	}
	public void AddGameObjectToLiveObject (GameObject g)
	{
		liveObjects.Add(g);
	}
	public void RemoveObject (GameObject g)
	{
		liveObjects.Remove(g);
	}
	
	/// <summary>
	/// Unused assets are unloaded both before and after spawning. Level 0 spawns two thieves, level
	/// 1 one, and level 2 three. Any other value, including negative ones, spawns Adolf.
	/// </summary>
	public void SpawnCharacterDeppendingOnLevel()
	{
		Resources.UnloadUnusedAssets();
		int currentLevel = Camera.main.gameObject.GetComponent<VisitMain>().GetCurrentLevel();
        if (currentLevel == 0)
		{
			SpawnCharacter("Tjuv1");
			SpawnCharacter("Tjuv2");
		}
		else if (currentLevel == 1)
		{
			SpawnCharacter("GalnaTjuren");
		}
		else if (currentLevel == 2)
		{
			SpawnCharacter("Polis1");
			SpawnCharacter("Polis2");
			SpawnCharacter("Prus");
		}
		else
		{
			SpawnCharacter("Adolf");
		}
        nextLevel = currentLevel + 1;
		Resources.UnloadUnusedAssets();
	}
	
	/// <summary>
	/// Each key spawns one character directly and ignores the current level.
	/// </summary>
	private void Update ()
	{
		if( Input.GetKeyDown(KeyCode.G) )
		{
			SpawnCharacter("GalnaTjuren");
		}
		if( Input.GetKeyDown(KeyCode.P) )
		{
			SpawnCharacter("Polis1");
		}
		if( Input.GetKeyDown(KeyCode.O) )
		{
			SpawnCharacter("Polis2");
		}
		if( Input.GetKeyDown(KeyCode.I) )
		{
			SpawnCharacter("Prus");
		}
		if( Input.GetKeyDown(KeyCode.T) )
		{
			SpawnCharacter("Tjuv1");
		}
		if( Input.GetKeyDown(KeyCode.Y) )
		{
			SpawnCharacter("Tjuv2");
		}
		if( Input.GetKeyDown(KeyCode.A) )
		{
			SpawnCharacter("Adolf");
		}
	}
}
