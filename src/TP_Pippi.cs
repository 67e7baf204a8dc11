/*
 * A tea-party guest who reacts to drinks and baked items with animations and sounds, and speaks
 * localized lines while a mouth sprite animates. Reactions run as coroutines that set
 * consumerState to Reacting and back to Idle when their wait ends. After eating, she also voices a
 * comment chosen by ReactionaryComment. Speech routines are started by name so StopSpeaking can
 * stop all of them, silence the sound and reset the mouth whenever a drink or food is taken.
 */
using System.Collections;
using UnityEngine;

public class TP_Pippi : Consumer {
    // animations
    public static readonly string
        disgustingAnim = "Disgusting",
        deliciousAnim = "Delicious",
        happyAnim = "Happy",
        hotAnim = "Hot",
        speakAnim = "Speak",
        boredAnim = "Bored";
	
	// acceptable values
	public static readonly int
		MAX_ACCEPTABLE_SWEET = 65,
		MAX_ACCEPTABLE_SALT = 45,
		MAX_ACCEPTABLE_SPICY = 80,
		MAX_ACCEPTABLE_DISGUSTING = 80,
		MAX_ACCEPTABLE_VEGETABLE = 80,
		MAX_ACCEPTABLE_EXTREME =70;
	
    AudioClip[] spicyComments;
    AudioClip[] disgustingComments;
    AudioClip[] nailComments;
    AudioClip[] generalComments;
	AudioClip burntComment;
	AudioClip[] candyComments;
	AudioClip[] pancakeComments;
	
    protected override void Awake() {
        base.Awake();
        SetCommentSounds();
    }
    
    /// <summary>
    /// Checks run in a fixed priority: burnt, then spicy or disgusting above 70, then nails,
    /// pancake, candy, and lastly any other enjoyable item. Example: a burnt item with spicy 90
    /// still gets the burnt line. An unenjoyable item matching none of these gets null, meaning no
    /// comment.
    /// </summary>
    AudioClip ReactionaryComment(Consumable consumable) {
	    AudioClip retVal = null;
        if (consumable.IsBurnt()){
            retVal = burntComment;
		} else if (consumable.spicy > 70) {
            retVal = spicyComments[Random.Range(0, spicyComments.Length)];
        } else if (consumable.discusting > 70) {
            retVal = disgustingComments[Random.Range(0, disgustingComments.Length)];
        } else if (consumable.hasNails) {
            retVal = nailComments[Random.Range(0, nailComments.Length)];
        } else if (consumable.type == ConsumableType.pancake) {
			retVal = pancakeComments[Random.Range(0, pancakeComments.Length)];
		} else if (consumable.type == ConsumableType.candy) {
			retVal = candyComments[Random.Range(0, candyComments.Length)];
		} else if (IsEnjoyable(consumable)) {
			retVal = generalComments[Random.Range(0, generalComments.Length)];
		}
		return retVal;
    }
    
    /// <summary>
    /// Each array holds two alternatives that ReactionaryComment picks between at random; the burnt
    /// line is a single clip.
    /// </summary>
    protected void SetCommentSounds() {
        spicyComments = new AudioClip[]{
            Localizer.GetSound("019_07"),
            Localizer.GetSound("019_08")
        };
        disgustingComments = new AudioClip[]{
            Localizer.GetSound("019_09"),
            Localizer.GetSound("019_10")
        };
        nailComments = new AudioClip[]{
            Localizer.GetSound("019_11"),
            Localizer.GetSound("019_12")
        };
        generalComments = new AudioClip[] {
            Localizer.GetSound("019_13"),
            Localizer.GetSound("019_14")
        };
        burntComment = Localizer.GetSound("019_15");
		candyComments = new AudioClip[] {
			Localizer.GetSound("019_16"),
			Localizer.GetSound("019_17")
		};
		pancakeComments = new AudioClip[] {
			Localizer.GetSound("019_19"),
			Localizer.GetSound("019_18")
		};
    }

    protected override void SetSounds()
    {
    	base.SetSounds();
        goodTasteSounds = new AudioClip[]{
            Guttural.GetGuttural("UnlocalizedSounds/Pippi/Smask_0"),
            Guttural.GetGuttural("UnlocalizedSounds/Pippi/Smask_1"),
            Guttural.GetGuttural("UnlocalizedSounds/Pippi/Smask_2"),
            Guttural.GetGuttural("UnlocalizedSounds/Pippi/Smask_3"),
            Guttural.GetGuttural("UnlocalizedSounds/Pippi/Smask_5")
		};

        badTasteSounds = new AudioClip[]{
            Guttural.GetGuttural("UnlocalizedSounds/Pippi/Smask_Fel_0"),
            Guttural.GetGuttural("UnlocalizedSounds/Pippi/Smask_Fel_1"),
            Guttural.GetGuttural("UnlocalizedSounds/Pippi/Smask_Fel_2")
		};

        happySounds = new AudioClip[]{
            Guttural.GetGuttural("UnlocalizedSounds/Pippi/Hurra_0"),
            Guttural.GetGuttural("UnlocalizedSounds/Pippi/Hurra_0"),
            Guttural.GetGuttural("UnlocalizedSounds/Pippi/Jippie")
		};
	
        chewSound = Guttural.GetGuttural("UnlocalizedSounds/Pippi/Smask_4");
    }

	/// <summary>
	/// Returns the base result unchanged, and stopping speech afterwards cuts off any line in
	/// progress.
	/// </summary>
	public override bool Drink(ContainerGrabby grabby) {
		bool foundMatch = base.Drink(grabby);
		StopSpeaking();
		return foundMatch;
	}

	/// <summary>
	/// Both drinks please her: coffee plays the delicious animation and anything else plays happy,
	/// with a good-taste sound either way. Idle returns after the length that PlayAnimation
	/// reports.
	/// </summary>
	public override IEnumerator ReactToDrink(LiquidType liquidType) {
		consumerState = ConsumerState.Reacting;
		
		string reactionAnim = null;
		AudioClip reactionSound = null;
		Debug.Log(liquidType);
		
		if (liquidType == LiquidType.Coffee) {
			reactionAnim = deliciousAnim;
		} else {
			reactionAnim = happyAnim;
		}
		reactionSound = RandomGoodTastingSound();
		
		GameController.PlaySound(reactionSound);
		
		yield return new WaitForSeconds(PlayAnimation(reactionAnim));
		consumerState = ConsumerState.Idle;
	}

	public override bool Eat(Grabby grabby, TeaPartyController tpc) {
		bool foundMatch = base.Eat(grabby, tpc);
		StopSpeaking();
		return foundMatch;
	}
    
    /// <summary>
    /// An unenjoyable item with spicy above 80 gets the hot animation, otherwise disgusting. The
    /// comment routine is started without being awaited, so Idle is set and the plate count reduced
    /// while the comment may still be playing.
    /// </summary>
    public override IEnumerator ReactToBakery(BakeryGrabby grabby, TeaPartyController tpc) {
        consumerState = ConsumerState.Reacting;
        Debug.Log("eating: " + grabby.consumable + "\nrecepie: " + grabby.recepie);
        string reactionAnim = null;
        AudioClip reactionSound = null;
        if (IsEnjoyable(grabby.consumable)) {
            reactionAnim = RandomEnjoyAnimationString();
            reactionSound = RandomGoodTastingSound();
        } else {
            if (grabby.consumable.spicy > MAX_ACCEPTABLE_SPICY) {
                reactionAnim = hotAnim;
            } else {
                reactionAnim = disgustingAnim;
            }
            reactionSound = RandomBadTastingSound();
        }
        
        
        GameController.PlaySound(reactionSound);
        yield return new WaitForSeconds(PlayAnimation(reactionAnim));
        StartCoroutine("PippiReactionCommentRoutine", grabby.consumable);
        consumerState = ConsumerState.Idle;
        tpc.ReducePlateContentCount(grabby); 
    }
    
    /// <summary>
    /// When no comment applies, it waits one frame before setting Idle.
    /// </summary>
    IEnumerator PippiReactionCommentRoutine(Consumable consumable) {
        AudioClip clip = ReactionaryComment(consumable);
        if (clip != null)
            yield return new WaitForSeconds(PlayClip(clip));
        else
            yield return null;
        consumerState = ConsumerState.Idle;        
    }

    string RandomEnjoyAnimationString() {
        return Random.Range(0,2) > 0 ? happyAnim : deliciousAnim;
    }
    
    /// <summary>
    /// Candy and pancakes are always enjoyed, whatever their values. Example: spicy 60, salty 50
    /// and everything else low fails, because salty exceeds 45.
    /// </summary>
    public bool IsEnjoyable(Consumable consumable) {
		return (consumable.type == ConsumableType.candy ||
		    	consumable.type == ConsumableType.pancake) ||
		    	(consumable.spicy <= MAX_ACCEPTABLE_SPICY &&
		    	consumable.salty <= MAX_ACCEPTABLE_SALT &&
		    	consumable.sweet <= MAX_ACCEPTABLE_SWEET &&
		    	consumable.extreme <= MAX_ACCEPTABLE_EXTREME &&
		    	consumable.discusting <= MAX_ACCEPTABLE_DISGUSTING &&
		    	consumable.vegetable <= MAX_ACCEPTABLE_VEGETABLE);
    }
    
    public void OutOfStuffSpeech() {
		StartCoroutine("OutOfStuffSpeechRoutine");
    }
    
    IEnumerator OutOfStuffSpeechRoutine() {
        yield return new WaitForSeconds(PlayClip(Localizer.GetSound("019_04")));
		consumerState = ConsumerState.Idle;
    }
    
    public void StartIntro(TeaPartyController tpc) {
        StartCoroutine("IntroRoutine", tpc);
    }
    
    /// <summary>
    /// Stops every named speech routine, including TalkRoutine so the mouth is not left animating,
    /// then shows frame 0 of SpeakSprite and sets Idle. StopCoroutine with a string only stops
    /// coroutines started with that same string.
    /// </summary>
    public void StopSpeaking() {
        GameController.StopSound();
        StopCoroutine("IntroRoutine");
        StopCoroutine("TalkRoutine");
        StopCoroutine("InstructingRoutine");
        StopCoroutine("PippiReactionCommentRoutine");
        StopCoroutine("EmptyPlateSpeechRoutine");
        StopCoroutine("OutOfStuffSpeechRoutine");
        mouthObject.GetComponent<exSpriteAnimation>().Stop();
        mouthObject.GetComponent<exSpriteAnimation>().SetFrame("SpeakSprite",0);
        consumerState = ConsumerState.Idle;
    }
    
    public void StartIntructing() {
        StartCoroutine("InstructingRoutine");   
    }
    
    IEnumerator InstructingRoutine() {
        yield return new WaitForSeconds(PlayClip(Localizer.GetSound("019_03")));
        consumerState = ConsumerState.Idle;
    }
    
    public void StartEmptyPlateSpeech() {
        StartCoroutine("EmptyPlateSpeechRoutine");
    }
    
    /// <summary>
    /// The half-second pause comes before the same line that OutOfStuffSpeechRoutine plays.
    /// </summary>
    IEnumerator EmptyPlateSpeechRoutine() {
        yield return new WaitForSeconds(0.5f);
        yield return new WaitForSeconds(PlayClip(Localizer.GetSound("019_04")));
        consumerState = ConsumerState.Idle;
    }
    
    /// <summary>
    /// Waits 1.5 s, then plays one of three greetings chosen by the Settings date checks, with
    /// Christmas taking precedence over birthday. The regular greeting's wait is cut by 1 s, so the
    /// cover opens before that line ends.
    /// </summary>
    private IEnumerator IntroRoutine(TeaPartyController tpc) {
        yield return new WaitForSeconds(1.5f);
        if (Settings.IsChristmasDay()) {
		    yield return new WaitForSeconds(PlayClip(Localizer.GetSound("019_01")));
        } else if (Settings.IsBirthday()) {
    		yield return new WaitForSeconds(PlayClip(Localizer.GetSound("019_02")));
        } else {
   			yield return new WaitForSeconds(PlayClip(Localizer.GetSound("019_00")) - 1f);
        }

        consumerState = ConsumerState.Idle;
        tpc.OpenCover();
    }
    
    private IEnumerator TalkRoutine(float waitTime) {
        mouthObject.GetComponent<exSpriteAnimation>().Play("SpeakSprite");
        yield return new WaitForSeconds(waitTime);
        mouthObject.GetComponent<exSpriteAnimation>().Stop();
        mouthObject.GetComponent<exSpriteAnimation>().SetFrame("SpeakSprite",0);
    }
    
    /// <summary>
    /// Plays the clip, animates the mouth for exactly its length and returns that length so callers
    /// can wait on it.
    /// </summary>
    public float PlayClip(AudioClip clip) {
        GameController.PlaySoundInterruptable (clip);
        StartCoroutine("TalkRoutine", clip.length);
        return clip.length;
    }
    
    private void OnDestroy() {
        GameController.StopSound();
    }
}
