using UnityEngine;
using System.Collections;

/// <summary>
/// On the main camera of the visitors scene: plays the visitors' intro lines, lets Pippi speak them,
/// and has the spawner bring the visitors of the current level.
/// </summary>
public class VisitMain : MonoBehaviour
{
	private GeneralSoundPlayer gsp;

	private void Awake ()
	{
		gsp = gameObject.AddComponent<GeneralSoundPlayer>();
	}

	private void Start ()
	{
		StartCoroutine(SpawnVisitors());
	}

	private IEnumerator SpawnVisitors ()
	{
		// One frame later, so the spawner's Start has made its list and found its spawn point.
		yield return null;
		VisitRiggidBodySpawner spawner = GameObject.Find("RiggidBodySpawner").GetComponent<VisitRiggidBodySpawner>();
		spawner.SpawnCharacterDeppendingOnLevel();
		// The spawner's nextLevel is the level of the next visit.
		PlayerPrefs.SetInt("VisitLevel", spawner.nextLevel);
	}

	public void PlayInGsp (AudioClip ac)
	{
		gsp.Play(ac, 1.0f, 1.0f);
	}

	/// <summary>
	/// Pippi's mouth plays its speaking clip for as long as the line lasts.
	/// </summary>
	public IEnumerator SpeakForThisLong (AudioClip ac)
	{
		// Her mouth is the child "Mouth" of "Pippi"; its clip is named "SpeakSprite1" as the rope
		// walking's speaking sprite.
		exSpriteAnimation mouth = GameObject.Find("Pippi/Mouth").GetComponent<exSpriteAnimation>();
		mouth.Play("SpeakSprite1");
		yield return new WaitForSeconds(ac.length);
		mouth.Stop();
	}

	public int GetCurrentLevel ()
	{
		// The level is the saved number "VisitLevel" (0 when never saved).
		return PlayerPrefs.GetInt("VisitLevel");
	}
}
