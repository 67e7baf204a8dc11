/*
 * Drives one cookie through baking and serving. Awake shrinks it to 70% of its authored scale,
 * tints its base with the recipe's dough color and hides every child renderer except the base and
 * the paper. Grow enlarges it a step per call up to a target size, GrowIngredients assigns
 * CookingIngredientGrow components to topping slots, and FindIngredientAndGrowIt advances them one
 * at a time. Ingredient groups are children that have children of their own and whose name is a
 * key in the shared recipe. MoveToHere finally flies the cookie off, shrinks it and destroys it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class CookingCookie : MonoBehaviour 
{

    GameObject myGameObject;
    Transform myTransform;
    Vector3 originalSize;

    float growSpeed = 1.2f;
    CookingRecepie cRecepie;

    public bool stopGrowth = false;

    GeneralSoundPlayer gsp;

    void Awake()
    {
        myTransform = transform;
        myGameObject = gameObject;
        originalSize = myTransform.localScale;

        // originalSize is read before this line, so the growth targets in Grow are relative to the
        // authored scale, not this reduced one.
        myTransform.localScale *= 0.7f;

        cRecepie = GameObject.Find("CookingRecepie").gameObject.GetComponent<CookingRecepie>();
 
        GameObject back = myGameObject.transform.FindChild("back").gameObject;

        back.GetComponent<exSprite>().color = cRecepie.currentDoughColor;
        back.AddComponent<BoxCollider>();


        Renderer[] rs = myGameObject.GetComponentsInChildren<Renderer>();

        foreach (Renderer r in rs)
        {
            // Paper is not named back, so the first test turns it off and the second turns it back
            // on. Every other non-back renderer, including Frosting, stays hidden until code such
            // as SetFrosting enables it.
            if(!r.gameObject.name.Equals("back"))
            {
                r.enabled = false;
            }
            if(r.gameObject.name.Equals("Paper"))
            {
                r.enabled = true;
            }
        }

        ParticleSystem[] pss = myGameObject.GetComponentsInChildren<ParticleSystem>();

        foreach (ParticleSystem ps in pss)
        {
            ps.enableEmission = false;
        }

        gsp = myGameObject.AddComponent<GeneralSoundPlayer>();

    }
    List<AudioSource> audios;

    /// <summary>
    /// Picks a pitch range and a clip count from the ingredient name, then plays a random numbered
    /// clip. Unity's integer Random.Range excludes its upper bound, so maxNr 8 gives clips 1 to 7
    /// (e.g. CookingEffectGunpowder3) and maxNr 1 always gives clip 1. Names that match no branch
    /// use the default clip.
    /// </summary>
    public void PlaySound(string s)
    {
        float maxPitch = 1.1f;
        float minPitch = 0.9f;
        int maxNr = 1;

        if (s.Contains("Gunpowder"))
        {
            maxPitch = 1.0f;
            minPitch = 1.0f;
            maxNr = 8;
        }
        else if (s.Contains("Flowers"))
        {
            maxPitch = 1.1f;
            minPitch = 1.0f;
            maxNr = 1;
        }
        else if (s.Contains("Sprinkles"))
        {
            // maxNr keeps its starting value of 1 here.
            maxPitch = 1.3f;
            minPitch = 1.2f;

        }
        else if (s.Contains("Nails"))
        {
            maxPitch = 0.7f;
            minPitch = 0.6f;
            maxNr = 1;
        }
        else if (s.Contains("Froglegs"))
        {
            maxPitch = 0.8f;
            minPitch = 0.7f;
            maxNr = 1;
        }
        else
        {
            maxPitch = 0.8f;
            minPitch = 0.7f;
            maxNr = 0;
        }

        // The first call only collects the child AudioSources and plays. Later calls first skip
        // playback when any collected source holds a clip whose name contains this object's name.
        if (audios == null)
        {
            audios = new List<AudioSource>();

            AudioSource[] ass = myGameObject.GetComponentsInChildren<AudioSource>();

            foreach (AudioSource a in ass)
            {
                audios.Add(a);
            }

            if (maxNr == 0)
            {
                gsp.Play(Resources.Load("UnlocalizedSounds/Effects/Cooking/CookingEffectDefault") as AudioClip, 1f, Random.Range(minPitch, maxPitch));
            }
            else
            {
                gsp.Play(Resources.Load("UnlocalizedSounds/Effects/Cooking/CookingEffect" + s + "" + Random.Range(1, maxNr)) as AudioClip, 1f, Random.Range(minPitch, maxPitch));
            }
        }
        else
        {
            foreach (AudioSource a in audios)
            {
                if (a.clip != null)
                {
                    if (a.clip.name.Contains(myGameObject.name))
                    {
                        return;
                    }
                }
            }

            if (maxNr == 0)
            {
                gsp.Play(Resources.Load("UnlocalizedSounds/Effects/Cooking/CookingEffectDefault") as AudioClip, 1f, Random.Range(minPitch, maxPitch));
            }
            else
            {
                gsp.Play(Resources.Load("UnlocalizedSounds/Effects/Cooking/CookingEffect" + s + "" + Random.Range(1, maxNr)) as AudioClip, 1f, Random.Range(minPitch, maxPitch));
            }


        }
    }

    /// <summary>
    /// Called every frame while baking; returns true only on frames where it grew. Each call
    /// multiplies scale by (1 + smoothDeltaTime * 1.2), so growth is exponential. It stops when
    /// scale, rounded to one decimal, reaches or passes the target. Cookie06 targets 1x originalSize,
    /// others 1.3x: e.g. original 1 starts at 0.7 and stops at about 1.3.
    /// </summary>
    public bool Grow()
    {
        bool b = false;

        if (myGameObject.name.Contains("Cookie06"))
        {
            if (!stopGrowth)
            {
                // Magnitudes of the rounded vectors are compared, so the check is on overall size
                // rather than per axis.
                if (MATH.RoundToDecimals(myTransform.localScale, 1).magnitude < MATH.RoundToDecimals(originalSize * 1f, 1).magnitude)
                {


                    // Adding scale times smoothDeltaTime*1.2 makes each step proportional to the
                    // current size. The z position is then refit to the new bounds.
                    myTransform.localScale += myTransform.localScale * (Time.smoothDeltaTime * growSpeed);
                    b = true;

                    AdjustZOnTheFly();
                }
                else
                {

                    // DoughieEffect runs before stopGrowth is set because it does nothing once the
                    // flag is true. Swapping these lines would drop the final bounce.
                    DoughieEffect();
                    stopGrowth = true;

                }
            }
        }
        else
        {
            if (!stopGrowth)
            {
                if (MATH.RoundToDecimals(myTransform.localScale, 1).magnitude < MATH.RoundToDecimals(originalSize * 1.3f, 1).magnitude)
                {


                    myTransform.localScale += myTransform.localScale * (Time.smoothDeltaTime * growSpeed);

                    b = true;
                    AdjustZOnTheFly();
                }
                else
                {
                    DoughieEffect();
                    stopGrowth = true;
                }
            }
        }

        return b;
    }

    public void DoughieEffect()
    {
        if (!stopGrowth)
        {
            // A 10% elastic overshoot from the current scale.
            iTween.ScaleTo(myGameObject, iTween.Hash("x", myTransform.localScale.x * 1.1f, "y", myTransform.localScale.y * 1.1f, "z", myTransform.localScale.z * 1.1f,  "time", 0.85f, "easetype", iTween.EaseType.easeOutElastic));
        }
    }

    /// <summary>
    /// Maps the recipe ingredients present on this cookie to their recipe colors. Dictionary.Add
    /// throws if two qualifying children share a name.
    /// </summary>
    private Dictionary<string, Color> GetIngrediens() 
    {
        Dictionary<string, Color> ingred = new Dictionary<string,Color>();

        for (int i = 0; i < myTransform.GetChildCount(); i++)
        {
            Transform ct = myTransform.GetChild(i);

            if (ct.GetChildCount() != 0)
            {
                if (cRecepie.recepie.ContainsKey(ct.gameObject.name))
                {
                    ingred.Add(ct.gameObject.name, cRecepie.recepie[ct.gameObject.name]);
                }
            }
        }

        return ingred;
    }

  
    /// <summary>
    /// Uses the same filter as GetIngrediens and returns how many children matched, e.g. zero when
    /// no child group is in the recipe.
    /// </summary>
    public int GetIngredientCount()
    {
        Dictionary<string, Color> ingred = new Dictionary<string, Color>();

        for (int i = 0; i < myTransform.GetChildCount(); i++)
        {
            Transform ct = myTransform.GetChild(i);

            if (ct.GetChildCount() != 0)
            {
                if (cRecepie.recepie.ContainsKey(ct.gameObject.name))
                {
                    ingred.Add(ct.gameObject.name, cRecepie.recepie[ct.gameObject.name]);
                }
            }
        }

        return ingred.Count;
    }

    /// <summary>
    /// Moves entries out of ingred, emptying the caller's dictionary. Each pass adds the entry with
    /// the highest alpha, and ties keep the first one met. For alphas A 0.5 and B 0.9 the keys are
    /// added B, then A.
    /// </summary>
    private Dictionary<string, Color> GetSorted(Dictionary<string, Color> ingred) 
    {
        Dictionary<string, Color> sorted = new Dictionary<string, Color>();

        while (ingred.Keys.Count != 0)
        {
            float highestAlpha = 0;
            string key = string.Empty;

            foreach (KeyValuePair<string, Color> k in ingred)
            {
                if (highestAlpha < k.Value.a)
                {
                    highestAlpha = k.Value.a;
                    key = k.Key;
                }
            }

            sorted.Add(key, ingred[key]);

            ingred.Remove(key);
        }

        return sorted;
    }

    /// <summary>
    /// True when slot n of any ingredient group already has a CookingIngredientGrow, so a slot
    /// index is shared across groups. Every group must have more than n children or GetChild fails.
    /// </summary>
    private bool IsSpotTaken(int n)
    {
        for (int i = 0; i < myTransform.GetChildCount(); i++)
        {
            Transform ct = myTransform.GetChild(i);

            if (ct.GetChildCount() != 0)
            {
                Transform cst = ct.GetChild(n);

                if (cst.gameObject.GetComponent<CookingIngredientGrow>() != null)
                {
                    return true;
                }
            }
       
        }
        return false;
    }

    private List<string> PutSortedInList(Dictionary<string, Color> sorted)
    {
        List<string> list = new List<string>();

        foreach (KeyValuePair<string, Color> k in sorted)
        {
            list.Add(k.Key);
        }
        return list;
    }

    /// <summary>
    /// Fills slots until the last slot index of the highest-alpha group is taken. Each pass picks a
    /// random group and claims its lowest slot index that no group has claimed yet. With two groups
    /// of three slots, slots 0, 1 and 2 end up split randomly between the groups.
    /// </summary>
    public void GrowIngredients()
    {
        Dictionary<string, Color> sorted = GetSorted(GetIngrediens());
        List<string> names = PutSortedInList(sorted);
        int currentPrio = 0;
        if (names.Count != 0)
        {
            while (!IsSpotTaken(myTransform.FindChild(names[0]).GetChildCount() - 1))
            {
                Transform ct = myTransform.FindChild(names[Random.Range(0, names.Count)]);

                for (int i = 0; i < ct.GetChildCount(); i++)
                {
                    if (!IsSpotTaken(i))
                    {
                        ct.GetChild(i).gameObject.AddComponent<CookingIngredientGrow>();

                        currentPrio++;


                        if (currentPrio == names.Count)
                        {
                            currentPrio = 0;
                        }

                        break;
                    }
                }
            }
        }
    }

    public void SetPositionDependentOnScale()
    {
    
    
        AdjustZOnTheFly();

    }

    /// <summary>
    /// Sets depth from the first child's lower edge: a bounds min y of -50 gives z -250, so z
    /// follows the visible bottom as the cookie scales.
    /// </summary>
    void AdjustZOnTheFly()
    {
        float bottom = myTransform.GetChild(0).gameObject.renderer.bounds.min.y;
        Vector3 pos = myTransform.position;
        pos.z = bottom;
        pos.z -= 200;

        myTransform.position = pos;
    }

    /// <summary>
    /// The Frosting renderer was hidden in Awake; this shows it and tints its sprite.
    /// </summary>
    public void SetFrosting(Color color)
    {
        GameObject goFrosting = myTransform.FindChild("Frosting").gameObject;

        goFrosting.renderer.enabled = true;

        goFrosting.GetComponent<exSprite>().color = color;
    }

    /// <summary>
    /// Advances only the first CookingIngredientGrow found per call and returns false once the
    /// children hold none.
    /// </summary>
    public bool FindIngredientAndGrowIt()
    {
        bool b = false;

        CookingIngredientGrow[] cigs = myGameObject.GetComponentsInChildren<CookingIngredientGrow>();

        if (cigs.Length != 0)
        {
            cigs[0].GrowIngredient();
            b = true;
            
        }

        return b;
    }

    /// <summary>
    /// Two chained tweens. At delay-0.5 seconds the cookie snaps to the target's z over 0.02 s,
    /// keeping its x and y. Then, at delay, it moves to the target raised 5 units in y while
    /// scaling to 0.25. With delay 1 it leaves at 1 s, arrives at 1.85 s and is destroyed about 0.2
    /// s later.
    /// </summary>
    public void MoveToHere(Vector3 here, float delay)
    {

        Vector3 pos = myTransform.position;
        pos.z = here.z;

        // pos was copied above, so this offset only affects the second move.
        here.y = here.y + 5; 
        iTween.MoveTo(myGameObject, iTween.Hash("x", pos.x, "y", pos.y, "z", pos.z,"Delay",delay - 0.5f, "time", 0.02f, "easetype", iTween.EaseType.easeInOutSine));
        iTween.MoveTo(myGameObject, iTween.Hash("x", here.x, "y", here.y,"z",here.z, "Delay",delay,"time", 0.85f, "easetype", iTween.EaseType.easeInOutSine, "OnComplete", "GetRidOfMe"));
        iTween.ScaleTo(myGameObject, iTween.Hash("x", 0.25f, "y", 0.25f, "z", 0.25f, "Delay", delay, "time", 0.85f, "easetype", iTween.EaseType.easeInOutSine));
    }

    void GetRidOfMe()
    {
        StartCoroutine(WaitTheGetRid());
    }

    IEnumerator WaitTheGetRid()
    {
        yield return new WaitForSeconds(0.2f);
        Destroy(myGameObject);
    }



	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
}
