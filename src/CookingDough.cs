/*
 * Controls the dough ball. Awake tints it with the recipe color when a CookingRecepie object
 * exists, records its starting position and scale, and moves it under the sibling named Bowl. Drop
 * lifts it back to its former parent and runs a four-step iTween landing that squashes it, bursts
 * flour and ends by enabling its collider. Shrink and Sack rescale it relative to the recorded
 * scale.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CookingDough : MonoBehaviour 
{

    Transform myTransform;
    GameObject myGameObject;
    Vector3 originalPosition;
    Vector3 originalScale;
    GameObject flourEffect;

    float shrinkSpeed = 0.2f;
    CookingRecepie cRecepie;

    GeneralSoundPlayer gsp;

    void Awake()
    {
        myTransform = transform;
        myGameObject = gameObject;
       
        
        if (GameObject.Find("CookingRecepie") != null)
        {
            cRecepie = GameObject.Find("CookingRecepie").GetComponent<CookingRecepie>();
            myTransform.GetChild(0).gameObject.renderer.material.color = cRecepie.currentDoughColor;
        }

        // Recorded, and the FlourEffect sibling found, before PutInsideOfBowl, because after
        // reparenting the parent is Bowl and the lookup would search the wrong object.
        originalPosition = myTransform.position;
        originalScale = myTransform.localScale;
        flourEffect = myTransform.parent.FindChild("FlourEffect").gameObject;

        flourEffect.GetComponent<ParticleSystem>().enableEmission = false;

        PutInsideOfBowl();

        gsp = myGameObject.AddComponent<GeneralSoundPlayer>();

    }

    public void PlaySound(int i, float pitch)
    {

        if (audios == null)
        {
            audios = new List<AudioSource>();

            AudioSource[] ass = myGameObject.GetComponentsInChildren<AudioSource>();

            foreach (AudioSource a in ass)
            {
                audios.Add(a);
            }
        }



        // A pitch of 1.1 is treated as a marker for a random pitch between 1 and 1.2; any other
        // value is used as given.
        if (pitch == 1.1f)
        {
            gsp.Play(Resources.Load("UnlocalizedSounds/Effects/Cooking/CookingDough" + i) as AudioClip, 1f, Random.Range(1f, 1.2f)); 
        }
        else
        {
            gsp.Play(Resources.Load("UnlocalizedSounds/Effects/Cooking/CookingDough" + i) as AudioClip, 1f, pitch); 
        }


        playingSound = true;
    }

    bool playingSound;
    List<AudioSource> audios;
    /// <summary>
    /// Once a sound has been played, clears the clip of every collected AudioSource that has
    /// stopped.
    /// </summary>
    void SoundLogic()
    {
        if (playingSound)
        {
            foreach (AudioSource a in audios)
            {
                if (!a.isPlaying)
                {
                    if (a.clip != null)
                    {
                        a.clip = null;
                    }
                }
            }
        }
    }

    void PutInsideOfBowl()
    {
        myTransform.parent = myTransform.parent.FindChild("Bowl");
        myTransform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// Removes 20% of the recorded scale per second, so shrinking from full size takes about 5
    /// seconds, and stops once the x scale is below zero.
    /// </summary>
    public void Shrink()
    {
        if (myTransform.localScale.x < 0)
        {
            return;
        }
        myTransform.localScale -= originalScale * (Time.deltaTime * shrinkSpeed);
    }

    /// <summary>
    /// Scale is originalScale times (7 - count) / 7: count 1 gives 6/7, count 4 gives 3/7 and count
    /// 7 gives zero.
    /// </summary>
    public void Sack(int count)
    {
        Vector3 newScale;
        float min = 1;
        float max = 7;
        float maxCount = 7;
        float currentCount = count;
        newScale = originalScale * (min / max * (maxCount - currentCount));
        iTween.ScaleTo(myGameObject, iTween.Hash("x", newScale.x, "y", newScale.y, "z", newScale.z, "time", 0.85f, "easetype", iTween.EaseType.easeOutSine));

    }

    public void ReSack()
    {
        Sack(1);
    }

    public void Drop()
    {
        // Undoes PutInsideOfBowl by returning to the parent the dough had before it moved under
        // Bowl.
        myTransform.parent = myTransform.parent.parent;
        DropAnimation1();
    }

    void DropAnimation1()
    {

        // Moves back to the world position recorded in Awake, before the dough entered the bowl.
        iTween.MoveTo(myGameObject, iTween.Hash("x", originalPosition.x, "y", originalPosition.y, "z", originalPosition.z, "time", 0.35f, "easetype", iTween.EaseType.linear, "onComplete", "DropAnimation2"));
        myTransform.rotation = Quaternion.Euler(Vector3.zero);

    }
    void DropAnimation2()
    {
        // An elastic settle in place plus a 20% y squash. The flour cloud emits for 0.05 s and the
        // landing sound plays.
        iTween.MoveTo(myGameObject, iTween.Hash("x", originalPosition.x, "y", originalPosition.y, "z", originalPosition.z, "time", 0.15f, "easetype", iTween.EaseType.easeInOutElastic));

        iTween.ScaleTo(myGameObject, iTween.Hash("x", originalScale.x, "y", originalScale.y * 0.8f, "z", originalScale.z, "time", 0.15f, "easetype", iTween.EaseType.easeOutSine, "onComplete", "DropAnimation3"));

        StartCoroutine(EmitFlourCloud(0.05f));

        gsp.Play(SFX.GetSFX("UnlocalizedSounds/Effects/Dough_land"), 1f, 0.85f);
    }
    void DropAnimation3()
    {
        iTween.ScaleTo(myGameObject, iTween.Hash("x", originalScale.x, "y", originalScale.y, "z", originalScale.z, "time", 0.85f, "easetype", iTween.EaseType.easeOutElastic, "onComplete", "DropAnimation4"));
    }

    void DropAnimation4()
    {
        iTween.ScaleTo(myGameObject, iTween.Hash("x", originalScale.x, "y", originalScale.y, "z", originalScale.z, "time", 0.35f, "easetype", iTween.EaseType.easeOutSine, "onComplete", "LandedOnTable"));
    }

    /// <summary>
    /// The collider is enabled only here, so the dough cannot be touched until the landing chain
    /// ends.
    /// </summary>
    void LandedOnTable()
    {
        myGameObject.GetComponentInChildren<Collider>().enabled = true;
    }
    
    IEnumerator EmitFlourCloud(float s)
    {
        flourEffect.GetComponent<ParticleSystem>().enableEmission = true;
        yield return new WaitForSeconds(s);
        flourEffect.GetComponent<ParticleSystem>().enableEmission = false;
    }
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    protected void OnDestroy()
    {
        Destroy(myGameObject);
    }
}
