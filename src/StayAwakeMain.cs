using UnityEngine;
using System.Collections;

/// <summary>
/// On the main camera of the stay-awake scene: holds the Z prefabs and the sound player, keeps the
/// game clock and the lifetimes of the tapped Zs, and lets Pippi speak.
/// </summary>
public class StayAwakeMain : MonoBehaviour
{
    public GameObject zPrefab;
    public GameObject zSviktPrefab;
    public GeneralSoundPlayer gsp;
    public bool pippiIsAsleep;

    private float gameClock;
    private ArrayList zLifeTimeHistory = new ArrayList();

    void Awake()
    {
        gsp = gameObject.AddComponent<GeneralSoundPlayer>();
    }

    void Update()
    {
        // Seconds since the scene started; the characters shorten their waits as it grows.
        gameClock += Time.deltaTime;
    }

    public void PlaySound(AudioClip clip)
    {
        gsp.Play(clip, 1.0f, 1.0f);
    }

    /// <summary>
    /// Pippi's mouth plays its speaking clip for t seconds.
    /// </summary>
    public IEnumerator PlayPippiSpeak(float t)
    {
        // Her mouth is "Mouth" beside her other parts under "Animation"; its clip is named
        // "SpeakSprite1" as the rope walking's speaking sprite.
        exSpriteAnimation mouth = GameObject.Find("Pippi/Animation/Mouth").GetComponent<exSpriteAnimation>();
        mouth.Play("SpeakSprite1");
        yield return new WaitForSeconds(t);
        mouth.Stop();
    }

    public float GetGameClockTime()
    {
        return gameClock;
    }

    /// <summary>
    /// The lifetimes (float seconds) of the Zs tapped so far; each Z adds its own.
    /// </summary>
    public ArrayList GetZLifeTimeHistory()
    {
        return zLifeTimeHistory;
    }

    public float GetAverageZLifeTimeHistory()
    {
        float sum = 0;
        foreach (float f in zLifeTimeHistory)
        {
            sum += f;
        }
        // With no lifetime yet this is 0/0, NaN, which the characters treat as no change.
        return sum / zLifeTimeHistory.Count;
    }
}
