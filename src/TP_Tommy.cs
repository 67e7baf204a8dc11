/*
 * A second tea-party guest with pickier tastes: coffee disgusts him, while other drinks please
 * him. Food counts as enjoyable only if it is candy, a creamy unburnt pancake, or sweet enough and
 * not too disgusting or extreme. Each reaction plays a sound and an animation, holds consumerState
 * at Reacting for the animation's length, then returns to Idle. After food it also reduces the
 * plate count. Unlike Pippi, he makes no spoken comments.
 */
using System.Collections;
using UnityEngine;

public class TP_Tommy : Consumer {
    // animations
    public static readonly string
        disgustingAnim = "Disgusting",
        deliciousAnim = "Delicious",
        happyAnim = "Happy",
        hotAnim = "Hot",
        speakAnim = "Speak";
        
	// acceptable values
	public static readonly int
		MAX_ACCEPTABLE_SPICY = 35,
		MAX_ACCEPTABLE_DISGUSTING = 40,
		MAX_ACCEPTABLE_EXTREME = 10;

    protected override void SetSounds()
    {
    	base.SetSounds();

        goodTasteSounds = new AudioClip[]{
            Guttural.GetGuttural("UnlocalizedSounds/Tommy/Smask_0"),
            Guttural.GetGuttural("UnlocalizedSounds/Tommy/Smask_2"),
            Guttural.GetGuttural("UnlocalizedSounds/Tommy/Smask_3"),
            Guttural.GetGuttural("UnlocalizedSounds/Tommy/Smask_4")
		};

        badTasteSounds = new AudioClip[]{
            Guttural.GetGuttural("UnlocalizedSounds/Tommy/Smask_Fel_0"),
            Guttural.GetGuttural("UnlocalizedSounds/Tommy/Smask_Fel_1"),
            Guttural.GetGuttural("UnlocalizedSounds/Tommy/Smask_Fel_2")
		};

        happySounds = new AudioClip[]{
            Guttural.GetGuttural("UnlocalizedSounds/Tommy/Skratt_0"),
            Guttural.GetGuttural("UnlocalizedSounds/Tommy/Skratt_1"),
            Guttural.GetGuttural("UnlocalizedSounds/Tommy/Skratt_2"),
            Guttural.GetGuttural("UnlocalizedSounds/Tommy/Skratt_3"),
            Guttural.GetGuttural("UnlocalizedSounds/Tommy/Skratt_4")
		};
		
        chewSound = Guttural.GetGuttural("UnlocalizedSounds/Pippi/Smask_4");
    }
    
    public override IEnumerator ReactToDrink(LiquidType liquidType) {
    	consumerState = ConsumerState.Reacting;
    	string reactionAnim = null;
    	AudioClip reactionSound = null;
    	
    	if (liquidType == LiquidType.Coffee) {
    		reactionAnim = disgustingAnim;
    		reactionSound = RandomBadTastingSound();
    	} else {
    		reactionAnim = deliciousAnim;
    		reactionSound = RandomGoodTastingSound();
    	}
    	
    	GameController.PlaySound(reactionSound);
    	yield return new WaitForSeconds(PlayAnimation(reactionAnim));
    	consumerState = ConsumerState.Idle;
    }

    public override IEnumerator ReactToBakery(BakeryGrabby grabby, TeaPartyController tpc) {
        consumerState = ConsumerState.Reacting;
        Debug.Log("eating: " + grabby.consumable + "\nrecepie: " + grabby.recepie);
        string reactionAnim = null;
        AudioClip reactionSound = null;
        if (IsEnjoyable(grabby.consumable)) {
            reactionAnim = RandomEnjoyAnimationString();
            reactionSound = RandomGoodTastingSound();
        } else {
            // For an unenjoyable item, spicy above 35 chooses the hot animation; anything else
            // gets disgusting.
            if (grabby.consumable.spicy > MAX_ACCEPTABLE_SPICY) {
                reactionAnim = hotAnim;
            } else {
                reactionAnim = disgustingAnim;
            }
            reactionSound = RandomBadTastingSound();
        }
        GameController.PlaySound(reactionSound);
        yield return new WaitForSeconds(PlayAnimation(reactionAnim));
        consumerState = ConsumerState.Idle;
        tpc.ReducePlateContentCount(grabby); 
    }

    string RandomEnjoyAnimationString() {
        return Random.Range(0,2) > 0 ? happyAnim : deliciousAnim;
    }

    /// <summary>
    /// Example: a pancake with cream and ok quality is enjoyed. A burnt one with cream, or a
    /// perfect one without cream, is not enjoyed unless its flavour values pass. Sweet 50,
    /// disgusting 30 and extreme 5 passes; extreme 15 fails.
    /// </summary>
    public bool IsEnjoyable(Consumable consumable) {
        return (consumable.type == ConsumableType.candy ||
		   (consumable.type == ConsumableType.pancake && consumable.pancakeQuality != PancakeQuality.burned && consumable.hasCream)) ||
		   (consumable.sweet >= 40 && 
    		consumable.discusting <= MAX_ACCEPTABLE_DISGUSTING && 
    		consumable.extreme <= MAX_ACCEPTABLE_EXTREME);
    }
}
