/*
 * Drives one character in a keep-awake game. While awake, it spawns Z objects as its own children
 * in timed bursts. Each frame it derives a sleep level from how many Zs sit under its ZSvikt child
 * and switches body and eye animations to match. StayAwakeMain on the main camera is the shared
 * hub: it supplies the Z prefabs, the game clock, the Z lifetime history and sound playback.
 * SleepLevelMetaLogic shortens the wait between bursts as the clock advances, and shortens the
 * spawn gap when that history shows Zs living briefly. Once IncreaseSleepLevelProgress detaches
 * the character from its parent, it counts as asleep: Update stops spawning, clears Zs, triggers
 * commentary and loops snoring sounds.
 */
using UnityEngine;
using System.Collections;


public class StayAwakeCharacter : MonoBehaviour
{
    private GameObject myGameObject;
    private Transform myTransform;
    private GameObject zPrefab;
    private AudioSource audioSource;
    public int zClicks;
    public float timeBeforeZ;
    private CharacterTimer ct;

    /// <summary>
    /// The sleep level progress. This is the level progress to next sleep level.
    /// </summary>
    public int sleepLevelProgress;
    /// <summary>
    /// The sleep level.
    /// </summary>
    private int sleepLevel;
    /// <summary>
    /// Progress count at which IncreaseSleepLevelProgress wraps back to 0 and checks whether four
    /// Zs are flagged isInTop.
    /// </summary>
    private int maximumSleepLevelProgress = 4;

    /// <summary>
    /// Live countdowns for one character's burst cycle: Timer is the wait before a burst window,
    /// Relay is the window length, and Frequenzy is the gap between spawns inside it. The four
    /// characters start with waits of 5, 10, 15 and 20 seconds. Every later wait is reset from the
    /// matching StreamTime field instead.
    /// </summary>
    private float annikaStreamTimer = 5.0f;
    private float annikaStreamRelay = 2.0f;
    private float annikaStreamFrequenzy = 1.8f;

    private float tommyStreamTimer = 10.0f;
    private float tommyStreamRelay = 2.0f;
    private float tommyStreamFrequenzy = 1.8f;

    private float pippiStreamTimer = 15.0f;
    private float pippiStreamRelay = 2.0f;
    private float pippiStreamFrequenzy = 1.8f;

    private float herrNilssonStreamTimer = 20.0f;
    private float herrNilssonStreamRelay = 2.0f;
    private float herrNilssonStreamFrequenzy = 1.8f;

    /// <summary>
    /// Reset values for the countdowns above. SleepLevelMetaLogic rescales the StreamTime ones
    /// every frame, and ArangeFrequenzyIfPlayerIsQuick rescales the FrequenzyTime ones, so they
    /// change after Start.
    /// </summary>
    private float annikaStreamTime = 5.0f;
    private float annikaStreamRelayTime = 2.0f;
    private float annikaStreamFrequenzyTime = 1.8f;

    private float tommyStreamTime = 5.0f;
    private float tommyStreamRelayTime = 2.0f;
    private float tommyStreamFrequenzyTime = 1.8f;

    private float pippiStreamTime = 5.0f;
    private float pippiStreamRelayTime = 2.0f;
    private float pippiStreamFrequenzyTime = 1.8f;

    private float herrNilssonStreamTime = 5.0f;
    private float herrNilssonStreamRelayTime = 2.0f;
    private float herrNilssonStreamFrequenzyTime = 1.8f;

    private GameObject zSvikt;
    private GameObject animationObject;

    private string currentAnimation = string.Empty;
    private string lastAnimation = string.Empty;

    /// <summary>
    /// Becomes true once the character has lost its parent and is never set back to false in this
    /// class; it switches Update from spawning Zs to the sleeping branch.
    /// </summary>
    private bool aSleep = false;
    /// <summary>
    /// Clock value at which the burst wait scales down to zero; SleepLevelMetaLogic multiplies each
    /// base wait by (timeRelay - clock) / timeRelay.
    /// </summary>
    private float timeRelay = 12;

    private GeneralSoundPlayer gsp;
    /// <summary>
    /// Baseline copies of the stream and frequency reset values, taken in SetupStreamTimers. The
    /// scaling methods always multiply these starting values, so repeated frames do not compound on
    /// already-scaled ones.
    /// </summary>
    private float annikast;
    private float tommyst;
    private float pippist;
    private float herrnilssonst;

    private float annikasft;
    private float tommysft;
    private float pippisft;
    private float herrnilssonsft;


    void Awake()
    {
        // Added in Awake so the sound player exists before PlaySleepingSounds uses it.
        gsp = gameObject.AddComponent<GeneralSoundPlayer>();
    }


    void Start()
    {
        myGameObject = gameObject;
        myTransform = transform;
        // Requires a StayAwakeMain on the main camera; the Z prefab is cached once here for
        // Znarka.
        zPrefab = Camera.main.gameObject.GetComponent<StayAwakeMain>().zPrefab;
        animationObject = myTransform.FindChild("Animation").gameObject;
        // ZSvikt must exist before SleepLevelLogic runs, because that method looks the child up by
        // name. The stream baselines must also be captured before SleepLevelMetaLogic first
        // rescales the reset values.
        AddZSvikt();
        SetupStreamTimers();
        SleepLevelLogic();
        // The ZBOX renderer is hidden only after AddZSvikt has read its bounds.
        SetupComponents();
    }

    private void SetupStreamTimers()
    {
        annikast = annikaStreamTime;
        tommyst = tommyStreamTime;
        pippist = pippiStreamTime;
        herrnilssonst = herrNilssonStreamTime;

        annikasft = annikaStreamFrequenzyTime;
        tommysft = tommyStreamFrequenzyTime;
        pippisft = pippiStreamFrequenzyTime;
        herrnilssonsft = herrNilssonStreamFrequenzyTime;
    }

    private void AddZSvikt()
    {
        zSvikt = (GameObject)Instantiate(Camera.main.gameObject.GetComponent<StayAwakeMain>().zSviktPrefab);
        var ZBox = myTransform.FindChild("ZBOX");
        // The pile goes at the ZBOX centre in x and z but on the top edge of its renderer bounds.
        // It is then parented, and the fixed name lets SleepLevelLogic find it with FindChild.
        var zSviktPosition = new Vector3(ZBox.position.x, ZBox.gameObject.renderer.bounds.max.y, ZBox.position.z);
        zSvikt.transform.position = zSviktPosition;
        zSvikt.transform.parent = myTransform;
        zSvikt.name = "ZSvikt";
    }

    private void SetupComponents()
    {
        // Disables the renderer of every descendant named ZBOX, so the box is not drawn.
        Renderer[] Ren = myGameObject.GetComponentsInChildren<Renderer>();
        foreach (Renderer re in Ren)
        {
            if (re.gameObject.name == "ZBOX")
            {
                re.enabled = false;
            }
        }
    }

    /// <summary>
    /// Burst cycle; the other three ZLogic methods are the same with their own fields. It counts
    /// down the wait, then for Relay seconds counts down the spawn gap and spawns a Z each time the
    /// gap runs out, then resets wait and window. With defaults, the 1.8 s gap reaches zero near
    /// the end of the 2 s window, so about one Z comes per window. The gap is not reset when a
    /// window ends, so leftover time carries into the next window.
    /// </summary>
    private void AnnikaZLogic()
    {
        if (annikaStreamTimer > 0)
        {
            annikaStreamTimer -= Time.deltaTime;
        }
        else
        {
            if (annikaStreamRelay > 0)
            {
                if (annikaStreamFrequenzy > 0)
                {
                    annikaStreamFrequenzy -= Time.deltaTime;
                }
                else
                {
                    // At four Zs anywhere under the character nothing spawns and the gap stays at
                    // or below zero. A Z then appears on the first frame the count drops below
                    // four while the window is still open.
                    if (AmountOfZas() != 4)
                    {
                        Znarka();
                        annikaStreamFrequenzy = annikaStreamFrequenzyTime;
                    }
                }
                annikaStreamRelay -= Time.deltaTime;
            }
            else
            {
                annikaStreamRelay = annikaStreamRelayTime;
                annikaStreamTimer = annikaStreamTime;
            }
        }
    }

    /// <summary>
    /// Same cycle as AnnikaZLogic, using the Tommy fields.
    /// </summary>
    private void TommyZLogic()
    {
        if (tommyStreamTimer > 0)
        {
            tommyStreamTimer -= Time.deltaTime;
        }
        else
        {
            if (tommyStreamRelay > 0)
            {
                if (tommyStreamFrequenzy > 0)
                {
                    tommyStreamFrequenzy -= Time.deltaTime;
                }
                else
                {
                    if (AmountOfZas() != 4)
                    {
                        Znarka();
                        tommyStreamFrequenzy = tommyStreamFrequenzyTime;
                    }
                }
                tommyStreamRelay -= Time.deltaTime;
            }
            else
            {
                tommyStreamRelay = tommyStreamRelayTime;
                tommyStreamTimer = tommyStreamTime;
            }
        }
    }

    /// <summary>
    /// Same cycle as AnnikaZLogic, using the Pippi fields.
    /// </summary>
    private void PippiZLogic()
    {
        if (pippiStreamTimer > 0)
        {
            pippiStreamTimer -= Time.deltaTime;
        }
        else
        {
            if (pippiStreamRelay > 0)
            {
                if (pippiStreamFrequenzy > 0)
                {
                    pippiStreamFrequenzy -= Time.deltaTime;
                }
                else
                {
                    if (AmountOfZas() != 4)
                    {
                        Znarka();
                        pippiStreamFrequenzy = pippiStreamFrequenzyTime;
                    }
                }
                pippiStreamRelay -= Time.deltaTime;
            }
            else
            {
                pippiStreamRelay = pippiStreamRelayTime;
                pippiStreamTimer = pippiStreamTime;
            }
        }
    }

    /// <summary>
    /// Same cycle as AnnikaZLogic, using the HerrNilsson fields.
    /// </summary>
    private void HerrNilssonZLogic()
    {
        if (herrNilssonStreamTimer > 0)
        {
            herrNilssonStreamTimer -= Time.deltaTime;
        }
        else
        {
            if (herrNilssonStreamRelay > 0)
            {
                if (herrNilssonStreamFrequenzy > 0)
                {
                    herrNilssonStreamFrequenzy -= Time.deltaTime;
                }
                else
                {
                    if (AmountOfZas() != 4)
                    {
                        Znarka();
                        herrNilssonStreamFrequenzy = herrNilssonStreamFrequenzyTime;
                    }
                }
                herrNilssonStreamRelay -= Time.deltaTime;
            }
            else
            {
                herrNilssonStreamRelay = herrNilssonStreamRelayTime;
                herrNilssonStreamTimer = herrNilssonStreamTime;
            }
        }
    }

    /// <summary>
    /// Call to increse Z clicks.
    /// And also decrease the sleeplevel progress.
    /// </summary>
    public void IncreaseZClick()
    {
        zClicks++;
        DecreaseSleepLevel();
    }

    /// <summary>
    /// Decreases the sleep level if there are sleep progress.
    /// </summary>
    private void DecreaseSleepLevel()
    {
        // Zero progress is left as is. The level drops only on the call that brings progress from
        // 1 to 0, and never goes below 0.
        if (sleepLevelProgress > 0)
        {
            sleepLevelProgress--;
            if (sleepLevelProgress == 0 && sleepLevel != 0)
            {
                // SleepLevelLogic recomputes sleepLevel from the ZSvikt pile on every non-sleeping
                // pass, so this decrement lasts only until the next Update.
                sleepLevel--;
            }
        }
    }

    /// <summary>
    /// Gets the queue number. 
    /// This is a number between 0-3 that represents which place in the queue a specific Z-animation has.
    /// </summary>
    /// <returns>The my queue number.</returns>
    /// <param name="me">Me.</param>
    public int GetMyQueueNumber(GameObject me)
    {
        int retVal = 0;
        // Only direct children are gathered, so Zs that sit under ZSvikt or deeper are not ranked.
        ArrayList zCharacterChildren = new ArrayList();

        for (int i = 0; i < myTransform.GetChildCount(); i++)
        {
            GameObject child = myTransform.GetChild(i).gameObject;
            if (child.GetComponent<StayAwakeZScript>() != null)
            {
                zCharacterChildren.Add(child);
            }
        }

        StayAwakeZScript[] zCharacten = new StayAwakeZScript[zCharacterChildren.Count];
        for (int q = 0; q < zCharacterChildren.Count; q++)
        {
            var t = (GameObject)zCharacterChildren[q];
            zCharacten[q] = t.GetComponent<StayAwakeZScript>();
        }
        // Bubble sort ascending by lifetime; each pass scans one fewer pair because the largest
        // remaining value has settled at the end. Example: in the first pass lifetimes 3, 1, 2
        // become 1, 3, 2 and then 1, 2, 3. The second pass swaps nothing and ends the loop, so the
        // Z with lifetime 3 gets number 2.
        bool swapped = true;
        int longest = 0;

        while (swapped)
        {
            swapped = false;
            longest++;
            for (int j = 0; j < zCharacten.Length - (longest); ++j)
            {
                if (zCharacten[j].lifetime > zCharacten[j + 1].lifetime)
                {

                    var temp = zCharacten[j];
                    zCharacten[j] = zCharacten[j + 1];
                    zCharacten[j + 1] = temp;
                    swapped = true;

                }
            }
        }
        
        // If me is not among the ranked Zs, the result stays 0, the same as first place.
        for (int i = 0; i < zCharacten.Length; i++)
        {
            if (zCharacten[i].gameObject.Equals(me))
            {
                retVal = i;
            }
        }
        return retVal;
    }

    /// <summary>
    /// Amounts the of zas.
    /// </summary>
    /// <returns>The of zas.</returns>
    public int AmountOfZas()
    {
        int retVal = 0;
        // GetComponentsInChildren searches the whole hierarchy, so Zs in the ZSvikt pile count
        // too; the result equals ZScripts.Length.
        StayAwakeZScript[] ZScripts = myGameObject.GetComponentsInChildren<StayAwakeZScript>();
        for (int i = 0; i < ZScripts.Length; i++)
        {
            retVal++;
        }
        return retVal;
    }

    public int CallReColorOnAll()
    {
        // Calls ReColor on every Z under the character, pile included; the return value is always
        // 0.
        StayAwakeZScript[] ZScripts = myGameObject.GetComponentsInChildren<StayAwakeZScript>();
        foreach (StayAwakeZScript z in ZScripts)
        {
            z.gameObject.GetComponent<StayAwakeZScript>().ReColor();
        }

        return 0;
    }

    /// <summary>
    /// Increases the sleep level progress.
    /// </summary>
    public void IncreaseSleepLevelProgress()
    {
        // Example: progress 3 becomes 4 and wraps to 0. If exactly four Zs are flagged isInTop,
        // each is eased out and unparented. Detaching the character from its own parent is what
        // SleepLevelLogic later reads as falling asleep. With any other number of top Zs the
        // progress still wraps, but nothing else happens.
        sleepLevelProgress++;
        if (sleepLevelProgress == maximumSleepLevelProgress)
        {
            sleepLevelProgress = 0;
            if (GetInTopZas().Count == 4)
            {
                ArrayList allZ = GetInTopZas();
                if (allZ != null || allZ.Count != 0)
                {
                    for (int i = 0; i < allZ.Count; i++)
                    {
                        var topZ = (GameObject)allZ[i];
                        topZ.GetComponent<StayAwakeZScript>().RemoveWithEase();
                        // Once unparented, the Z no longer counts in AmountOfZas, GetInTopZas or
                        // CleanAllZas for this character while it eases out.
                        topZ.transform.parent = null;
                        myTransform.parent = null;

                    }
                }
            }
        }
    }

    /// <summary>
    /// Sleeps the level logic.
    /// Sets which animation to play depending on the sleeplevel.
    /// </summary>
    private void SleepLevelLogic()
    {
        // No parent means IncreaseSleepLevelProgress has put the character to sleep. The end
        // animation plays only once because aSleep stays true.
        if (myTransform.parent == null)
        {
            if (!aSleep)
            {
                aSleep = true;
                currentAnimation = "aSleep";
                if (myGameObject.name.Contains("Pippi"))
                {
                    myTransform.FindChild("Animation").gameObject.animation.Play(myGameObject.name + "End");
                    // Because aSleep is already true, PlayBodySpriteAnimation plays the EndSprite
                    // clip whatever frame it is given. Pippi uses the ArmR sprite; the others use
                    // the Body sprite.
                    PlayBodySpriteAnimation(4, myTransform.FindChild("Animation").FindChild("ArmR").gameObject);
                }
                else
                {
                    myTransform.FindChild("Animation").gameObject.animation.Play(myGameObject.name + "End");
                    PlayBodySpriteAnimation(4, myTransform.FindChild("Animation").FindChild("Body").gameObject);
                }
            }

        }
        else
        {
            // The level is the number of Zs in the ZSvikt pile, so it follows the pile and not
            // sleepLevelProgress.
            StayAwakeZScript[] pileZs = myTransform.FindChild("ZSvikt").gameObject.GetComponentsInChildren<StayAwakeZScript>();
            if (pileZs != null)
            {
                sleepLevel = pileZs.Length;
            }
            else
            {
                sleepLevel = 0;
            }

            // Level 0 switches to Start only when no Z is flagged isInTop; while top Zs exist, the
            // current animation is kept.
            if (sleepLevel == 0 && GetInTopZas().Count == 0)
            {
                // animationObject's parent is this transform, so clip names are the character's
                // own name plus Start or the level digit.
                if (currentAnimation != animationObject.transform.parent.gameObject.name + "Start")
                {
                    currentAnimation = animationObject.transform.parent.gameObject.name + "Start";
                    BodyAnimation(sleepLevel);
                    EyeAnimation(sleepLevel);
                }
            }
            else if (sleepLevel == 1)
            {
                // lastAnimation holds the previous pass's choice, so a level can only replace a
                // lower one. Once the name ends in 3, levels 1 and 2 are skipped until level 0
                // with no top Zs resets it to Start. Example: a pile of 3 that shrinks to 1 keeps
                // the level 3 animation.
                if (currentAnimation != animationObject.transform.parent.gameObject.name + 1 && !lastAnimation.Contains("" + 2) && !lastAnimation.Contains("" + 3) && !lastAnimation.Contains("" + 4))
                {
                    currentAnimation = animationObject.transform.parent.gameObject.name + 1;
                    BodyAnimation(sleepLevel);
                    EyeAnimation(sleepLevel);
                }
            }
            else if (sleepLevel == 2)
            {
                if (currentAnimation != animationObject.transform.parent.gameObject.name + 2 && !lastAnimation.Contains("" + 3) && !lastAnimation.Contains("" + 4))
                {
                    currentAnimation = animationObject.transform.parent.gameObject.name + 2;
                    BodyAnimation(sleepLevel);
                    EyeAnimation(sleepLevel);
                }
            }
            else if (sleepLevel == 3)
            {
                if (currentAnimation != animationObject.transform.parent.gameObject.name + 3 && !lastAnimation.Contains("" + 4))
                {
                    currentAnimation = animationObject.transform.parent.gameObject.name + 3;
                    BodyAnimation(sleepLevel);
                    EyeAnimation(sleepLevel);
                }
            }
            else if (sleepLevel == 4)
            {
                if (currentAnimation != animationObject.transform.parent.gameObject.name + 4)
                {
                    currentAnimation = animationObject.transform.parent.gameObject.name + 4;
                    BodyAnimation(sleepLevel);
                    EyeAnimation(sleepLevel);
                }
            }
            // Levels above 4 match no branch and leave the current animation as it is.
            // lastAnimation is updated on every non-sleeping pass either way.
            lastAnimation = currentAnimation;

        }
    }

    /// <summary>
    /// Level seen in the previous EyeAnimation call. It starts at 0, so the first call, from Start,
    /// plays no sound.
    /// </summary>
    private int lastSleepLevel;

    /// <summary>
    /// Eyes the animation.
    /// </summary>
    /// <param name="sleepLevel">Sleep level.</param>
    private void EyeAnimation(int sleepLevel)
    {
        // Takes the first descendant named Eyes, and falls back to the character itself if none is
        // found.
        Component[] componentArray = myGameObject.GetComponentsInChildren<Component>();
        GameObject eyeObject = myGameObject;
        foreach (Component comp in componentArray)
        {
            if (comp.gameObject.name.Equals("Eyes"))
            {
                eyeObject = comp.gameObject;
                break;
            }
        }

        // A sound plays only when the level returns to 0 from a higher one. Random.Range with int
        // bounds excludes the upper bound, so rand is 0 or 1.
        if (sleepLevel == 0 && lastSleepLevel != sleepLevel)
        {
            if (myGameObject.name.Contains("Annika"))
            {

                int rand = Random.Range(0, 2);
                if (rand == 0)
                {
                    Camera.main.GetComponent<StayAwakeMain>().PlaySound(Guttural.GetGuttural("UnlocalizedSounds/Annika/Flamt_0"));
                }
                else
                {
                    Camera.main.GetComponent<StayAwakeMain>().PlaySound(Guttural.GetGuttural("UnlocalizedSounds/Annika/Flamt_1"));
                }
            }
            else if (myGameObject.name.Contains("Pippi"))
            {
                Camera.main.GetComponent<StayAwakeMain>().PlaySound(Guttural.GetGuttural("UnlocalizedSounds/Pippi/Smask_5"));
            }
            else if (myGameObject.name.Contains("Tommy"))
            {
                int rand = Random.Range(0, 2);
                if (rand == 0)
                {
                    Camera.main.GetComponent<StayAwakeMain>().PlaySound(Guttural.GetGuttural("UnlocalizedSounds/Tommy/Huh_0"));
                }
                else
                {
                    Camera.main.GetComponent<StayAwakeMain>().PlaySound(Guttural.GetGuttural("UnlocalizedSounds/Tommy/Huh_1"));
                }
            }
            else
            {
                int rand = Random.Range(0, 2);
                if (rand == 0)
                {
                    Camera.main.GetComponent<StayAwakeMain>().PlaySound(Guttural.GetGuttural("UnlocalizedSounds/HerrN/HN4"));
                }
                else
                {
                    Camera.main.GetComponent<StayAwakeMain>().PlaySound(Guttural.GetGuttural("UnlocalizedSounds/HerrN/HNBesviken2"));
                }
            }


        }

        // Names containing Annika use eye clip 1 for levels 0 and 1, 2 for levels 2 and 3, and 3
        // for level 4. Other names use 1 for levels 0 and 1 and the level number for levels 2 to
        // 4.
        if (myGameObject.name.Contains("Annika"))
        {


            if (sleepLevel == 0)
            {
                eyeObject.GetComponent<exSpriteAnimation>().Play(myGameObject.name + "Eyes" + 1 + "Sprite");
            }
            else if (sleepLevel == 1)
            {

                eyeObject.GetComponent<exSpriteAnimation>().Play(myGameObject.name + "Eyes" + 1 + "Sprite");
            }
            else if (sleepLevel == 2)
            {

                eyeObject.GetComponent<exSpriteAnimation>().Play(myGameObject.name + "Eyes" + 2 + "Sprite");
            }
            else if (sleepLevel == 3)
            {
                eyeObject.GetComponent<exSpriteAnimation>().Play(myGameObject.name + "Eyes" + 2 + "Sprite");
            }
            else if (sleepLevel == 4)
            {
                eyeObject.GetComponent<exSpriteAnimation>().Play(myGameObject.name + "Eyes" + 3 + "Sprite");
            }
        }
        else
        {
            if (sleepLevel == 0)
            {
                eyeObject.GetComponent<exSpriteAnimation>().Play(myGameObject.name + "Eyes" + 1 + "Sprite");
            }
            else if (sleepLevel == 1)
            {

                eyeObject.GetComponent<exSpriteAnimation>().Play(myGameObject.name + "Eyes" + 1 + "Sprite");
            }
            else if (sleepLevel == 2)
            {

                eyeObject.GetComponent<exSpriteAnimation>().Play(myGameObject.name + "Eyes" + 2 + "Sprite");
            }
            else if (sleepLevel == 3)
            {
                eyeObject.GetComponent<exSpriteAnimation>().Play(myGameObject.name + "Eyes" + 3 + "Sprite");
            }
            else if (sleepLevel == 4)
            {
                eyeObject.GetComponent<exSpriteAnimation>().Play(myGameObject.name + "Eyes" + 4 + "Sprite");
            }
        }
        // Recorded after the sound check so the next call can detect a return to level 0.
        lastSleepLevel = sleepLevel;


    }

    /// <summary>
    /// Body animation.
    /// </summary>
    /// <param name="frame">Frame.</param>
    private void BodyAnimation(int frame)
    {
        // For Pippi only the Animation object is crossfaded. For the others the Body sprite is
        // also set, and its clip depends on aSleep rather than on frame.
        if (myGameObject.name.Contains("Pippi"))
        {
            PlayBodyAnimation(frame, myTransform.FindChild("Animation").gameObject);
        }
        else
        {
            PlayBodySpriteAnimation(frame, myTransform.FindChild("Animation").FindChild("Body").gameObject);
            PlayBodyAnimation(frame, myTransform.FindChild("Animation").gameObject);
        }
    }

    /// <summary>
    /// Plays the body animation.
    /// </summary>
    /// <param name="frame">Frame.</param>
    /// <param name="g">The game object to animate.</param>
    private void PlayBodyAnimation(int frame, GameObject g)
    {
        // Frame 0 maps to the Start clip. Levels 1 to 4 map to the name followed by the digit, so
        // a character named X at level 2 crossfades to X2.
        if (frame == 0)
        {
            g.animation.CrossFade(myGameObject.name + "Start");
        }
        else
        {
            g.animation.CrossFade(myGameObject.name + "" + frame);
        }
    }

    /// <summary>
    /// Plays the body sprite animation.
    /// </summary>
    /// <param name="frame">Frame.</param>
    /// <param name="g">The game object to animate.</param>
    private void PlayBodySpriteAnimation(int frame, GameObject g)
    {
        // The clip depends only on aSleep: EndSprite once asleep, StartSprite before.
        if (aSleep)
        {
            g.GetComponent<exSpriteAnimation>().Play(myGameObject.name + "EndSprite");
        }
        else
        {
            g.GetComponent<exSpriteAnimation>().Play(myGameObject.name + "StartSprite");
        }

    }

    /// <summary>
    /// Znarka this instance.
    /// </summary>
    public void Znarka()
    {
        // The Z is parented before StayAwakeZScript is added, so the script's Awake, which Unity
        // runs inside AddComponent, already sees the character as its parent. As a direct child,
        // the Z is ranked by GetMyQueueNumber.
        GameObject z = (GameObject)Instantiate(zPrefab);
        z.transform.parent = myTransform;
        z.AddComponent<StayAwakeZScript>();
    }

    /// <summary>
    /// Sleeps the level meta logic.
    /// Logic for the sleeping level.
    /// </summary>
    private void SleepLevelMetaLogic()
    {
        var sam = Camera.main.gameObject.GetComponent<StayAwakeMain>();
        if (sam.GetGameClockTime() > 0)
        {
            // While the clock is positive, each burst wait becomes (12 - clock) / 12 of its
            // baseline. Example: clock 6 gives 0.5 × 5 = 2.5 s. The new value takes effect only
            // when a ZLogic method next resets its timer.
            annikaStreamTime = ((timeRelay - sam.GetGameClockTime()) / timeRelay) * annikast;
            tommyStreamTime = ((timeRelay - sam.GetGameClockTime()) / timeRelay) * tommyst;
            pippiStreamTime = ((timeRelay - sam.GetGameClockTime()) / timeRelay) * pippist;
            herrNilssonStreamTime = ((timeRelay - sam.GetGameClockTime()) / timeRelay) * herrnilssonst;
        }
        ArangeFrequenzyIfPlayerIsQuick(sam);
    }

    /// <summary>
    /// Arange frequency deppending on kick level. 
    /// </summary>
    private void ArangeFrequenzyIfPlayerIsQuick(StayAwakeMain sam)
    {
        /*
         * Bra värden just nu. 
         * Kan behöva ändras.
         * 
         */
        float q = 1.0f;
        float bare = 0.1f;
        float en = 0.15f;
        float to = 0.2f;
        float tre = 0.25f;
        // Applies only after more than 20 recorded Z lifetimes. q is a tenth of the average
        // lifetime, then raised by an amount that depends on its band, so a short average shortens
        // the spawn gap. Examples: average 0.5 gives q = 0.05 + 0.3 = 0.35 and a gap of 1.8 × 0.35
        // = 0.63 s. Average 1.8 gives 0.18 + 0.8 = 0.98, and average 3 gives 1.
        if (sam.GetZLifeTimeHistory().Count > 20)
        {
            q = sam.GetAverageZLifeTimeHistory() / 10.0f;
            if (q < bare)
            {
                q += (bare + bare + bare);
            }
            else if (q > bare && q < en)
            {
                q += (en + en + en);
            }
            else if (q > en && q < to)
            {
                q += (to + to + to + to);
            }
            else if (q > tre)
            {
                q = 1.0f;
            }
            else
            {
                q = 1.0f;
            }
            // Values exactly 0.1 or 0.15, and any value from 0.2 up, end as 1. This cap keeps q at
            // most 1, so the gap never exceeds its baseline.
            if (q > 1)
            {
                q = 1;
            }
            else if (q.ToString().Equals("NaN"))
            {
                q = 1;
            }
            // Applied to the baseline copies, so repeated frames do not compound. A new gap takes
            // effect the next time a ZLogic method resets its countdown after a spawn.
            annikaStreamFrequenzyTime = annikasft * q;
            tommyStreamFrequenzyTime = tommysft * q;
            pippiStreamFrequenzyTime = pippisft * q;
            herrNilssonStreamFrequenzyTime = herrnilssonsft * q;

        }
    }

    private bool commented = false;

    /// <summary>
    /// Plays the pippi commentary once.
    /// </summary>
    private void PlayPippiCommentaryOnce()
    {
        // The commented flag makes this run once per character. For Tommy and Annika, every
        // AudioSource under the camera is stopped and cleared before the line plays. For Pippi, it
        // only sets pippiIsAsleep, which stops Update calling this on any character while it stays
        // true. Other names just set the flag.
        if (!commented)
        {
            commented = true;
            if (myGameObject.name.Contains("Tommy"))
            {
                foreach (AudioSource au in Camera.main.gameObject.GetComponentsInChildren<AudioSource>())
                {
                    au.Stop();
                    au.clip = null;
                }
                AudioClip Tommy = Localizer.GetSound("015_02");
                Camera.main.gameObject.GetComponent<StayAwakeMain>().gsp.Play(Tommy, 1.0f, 1.0f);
                // The coroutine runs on this component, so it stops if this object is destroyed or
                // disabled.
                StartCoroutine(Camera.main.gameObject.GetComponent<StayAwakeMain>().PlayPippiSpeak(Tommy.length));
            }
            else if (myGameObject.name.Contains("Annika"))
            {
                foreach (AudioSource au in Camera.main.gameObject.GetComponentsInChildren<AudioSource>())
                {
                    au.Stop();
                    au.clip = null;
                }
                AudioClip Annika = Localizer.GetSound("015_01");
                Camera.main.gameObject.GetComponent<StayAwakeMain>().gsp.Play(Annika, 1.0f, 1.0f);
                StartCoroutine(Camera.main.gameObject.GetComponent<StayAwakeMain>().PlayPippiSpeak(Annika.length));
            }
            else if (myGameObject.name.Contains("Pippi"))
            {
                Camera.main.gameObject.GetComponent<StayAwakeMain>().pippiIsAsleep = true;
            }
        }
    }

    /// <summary>
    /// Update this instance.
    /// </summary>

    void Update()
    {
        // A substring of the name picks the burst logic. The checks run in this order and the
        // first match wins; a name that matches none spawns nothing.
        if (!aSleep)//Vaken
        {
            if (myGameObject.name.Contains("Tommy"))
            {
                TommyZLogic();
            }
            else if (myGameObject.name.Contains("Annika"))
            {
                AnnikaZLogic();
            }
            else if (myGameObject.name.Contains("HerrNilsson"))
            {
                HerrNilssonZLogic();
            }
            else if (myGameObject.name.Contains("Pippi"))
            {
                PippiZLogic();
            }
        }
        else //Sover
        {
            if (audioSource == null)
            {
                // Any Zs still under the sleeping character are destroyed, pile included.
                CleanAllZas();
            }
            if (!Camera.main.gameObject.GetComponent<StayAwakeMain>().pippiIsAsleep)
            {
                PlayPippiCommentaryOnce();
            }
            // onceleane keeps the self-restarting snore loop from being started more than once.
            if (!onceleane)
            {
                StartCoroutine(PlaySleepingSounds());
                onceleane = true;
            }

        }
        // Both run every frame, whether the character is awake or asleep.
        SleepLevelLogic();
        SleepLevelMetaLogic();
    }

    private bool onceleane = false;
    /// <summary>
    /// Picks a clip for the character's name, with a fresh random pick each round, plays it, waits
    /// for its length and starts itself again. It therefore loops for as long as this component
    /// runs coroutines. Random.Range(0, 5) yields 0 to 4 and Random.Range(0, 4) yields 0 to 3, so
    /// each final else covers one value.
    /// </summary>
    private IEnumerator PlaySleepingSounds()
    {
        AudioClip sleepSound;
        if (myGameObject.name.Contains("Tommy"))
        {
            sleepSound = Guttural.GetGuttural("UnlocalizedSounds/Pippi/Snark_long");
        }
        else if (myGameObject.name.Contains("Annika"))
        {
            int ran = Random.Range(0, 5);
            if (ran == 0)
            {
                sleepSound = Guttural.GetGuttural("UnlocalizedSounds/Annika/Snark_0");
            }
            else if (ran == 1)
            {
                sleepSound = Guttural.GetGuttural("UnlocalizedSounds/Annika/Snark_1");
            }
            else if (ran == 2)
            {
                sleepSound = Guttural.GetGuttural("UnlocalizedSounds/Annika/Snark_2");
            }
            else if (ran == 3)
            {
                sleepSound = Guttural.GetGuttural("UnlocalizedSounds/Annika/Snark_3");
            }
            else
            {
                sleepSound = Guttural.GetGuttural("UnlocalizedSounds/Annika/Snark_4");
            }
        }
        else if (myGameObject.name.Contains("Pippi"))
        {
            int ran = Random.Range(0, 4);
            if (ran == 0)
            {
                sleepSound = Guttural.GetGuttural("UnlocalizedSounds/Pippi/Snark_0");
            }
            else if (ran == 1)
            {
                sleepSound = Guttural.GetGuttural("UnlocalizedSounds/Pippi/Snark_1");
            }
            else if (ran == 2)
            {
                sleepSound = Guttural.GetGuttural("UnlocalizedSounds/Pippi/Snark_2");
            }
            else
            {
                sleepSound = Guttural.GetGuttural("UnlocalizedSounds/Pippi/Snark_long");
            }
        }
        else
        {
            int ran = Random.Range(0, 4);
            if (ran == 0)
            {
                sleepSound = Guttural.GetGuttural("UnlocalizedSounds/HerrN/HN_sleep_1");
            }
            else if (ran == 1)
            {
                sleepSound = Guttural.GetGuttural("UnlocalizedSounds/HerrN/HN_sleep_2");
            }
            else if (ran == 2)
            {
                sleepSound = Guttural.GetGuttural("UnlocalizedSounds/HerrN/HN_sleep_3");
            }
            else
            {
                sleepSound = Guttural.GetGuttural("UnlocalizedSounds/HerrN/HN_sleep_4");
            }
        }
        gsp.Play(sleepSound, 1.0f, 1.0f);
        yield return new WaitForSeconds(sleepSound.length);
        StartCoroutine(PlaySleepingSounds());

    }

    /// <summary>
    /// Cleans all Z's.
    /// </summary>
    private void CleanAllZas()
    {
        // Unity defers Destroy to the end of the frame, so these Zs still appear in counts made
        // later in the same frame.
        StayAwakeZScript[] ZScripts = myGameObject.GetComponentsInChildren<StayAwakeZScript>();
        foreach (StayAwakeZScript z in ZScripts)
        {
            Destroy(z.gameObject);
        }
    }

    /// <summary>
    /// Gets all in top zas.
    /// </summary>
    /// <returns>The in top zas.</returns>
    private ArrayList GetInTopZas()
    {
        // Searches the whole hierarchy, so Zs in the ZSvikt pile are included if flagged isInTop;
        // an empty list means none are flagged.
        ArrayList retVal = new ArrayList();
        StayAwakeZScript[] ZScripts = myGameObject.GetComponentsInChildren<StayAwakeZScript>();
        foreach (StayAwakeZScript z in ZScripts)
        {
            if (z.gameObject.GetComponent<StayAwakeZScript>().isInTop)
            {

                retVal.Add(z.gameObject);
            }
        }
        return retVal;

    }
}
