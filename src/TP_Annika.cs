/*
 * Gives one guest her own tastes by loading her sound sets on top of the base setup. She treats
 * coffee as bad and every other drink as good, and judges a pastry with IsEnjoyable. Each reaction
 * plays a good or bad sound, waits out the chosen clip and returns to Idle. A pastry reaction then
 * tells the TeaPartyController to reduce the plate count.
 */
using System.Collections;
using UnityEngine;

public class TP_Annika : Consumer {

	public static readonly string disgustingAnim = "Disgusting";
	public static readonly string deliciousAnim = "Delicious";
	public static readonly string happyAnim = "Happy";
	public static readonly string hotAnim = "Hot";
	public static readonly string speakAnim = "Speak";
	
	/// <summary>
	/// These are inclusive ceilings checked by IsEnjoyable, so a stat equal to its limit still
	/// passes.
	/// </summary>
	public static readonly int MAX_ACCEPTABLE_SWEET = 35;
	public static readonly int MAX_ACCEPTABLE_SALT = 10;
	public static readonly int MAX_ACCEPTABLE_SPICY = 10;
	public static readonly int MAX_ACCEPTABLE_DISGUSTING = 0;
	public static readonly int MAX_ACCEPTABLE_VEGETABLE = 100;
	public static readonly int MAX_ACCEPTABLE_EXTREME = 0;

	protected override void SetSounds(){
		base.SetSounds();

		goodTasteSounds = new AudioClip[]{ Guttural.GetGuttural("UnlocalizedSounds/Annika/Smask_0"), Guttural.GetGuttural("UnlocalizedSounds/Annika/Smask_1"), Guttural.GetGuttural("UnlocalizedSounds/Annika/Smask_2"), Guttural.GetGuttural("UnlocalizedSounds/Annika/Smask_4"), Guttural.GetGuttural("UnlocalizedSounds/Annika/Smask_5"), Guttural.GetGuttural("UnlocalizedSounds/Annika/Smask_6"), Guttural.GetGuttural("UnlocalizedSounds/Annika/Smask_7") };
		badTasteSounds = new AudioClip[]{ Guttural.GetGuttural("UnlocalizedSounds/Annika/Smask_Fel_0"), Guttural.GetGuttural("UnlocalizedSounds/Annika/Smask_Fel_1"), Guttural.GetGuttural("UnlocalizedSounds/Annika/Smask_Fel_2"), Guttural.GetGuttural("UnlocalizedSounds/Annika/Smask_Fel_3"), Guttural.GetGuttural("UnlocalizedSounds/Annika/Smask_Fel_4") };
		happySounds = new AudioClip[]{ Guttural.GetGuttural("UnlocalizedSounds/Annika/Fniss_0"), Guttural.GetGuttural("UnlocalizedSounds/Annika/Fniss_1"), Guttural.GetGuttural("UnlocalizedSounds/Annika/Fniss_2") };
		chewSound = Guttural.GetGuttural("UnlocalizedSounds/Pippi/Smask_4");

	}
	
	public override IEnumerator ReactToDrink(LiquidType liquidType)
	{
		consumerState = ConsumerState.Reacting;
		
		//Find reaction based on liquid type
		string reactionAnim = null;
		AudioClip reactionSound = null;
		// Only coffee is rejected; any other liquid type gets the delicious reaction.
		if(liquidType == LiquidType.Coffee) {
			reactionAnim = disgustingAnim;
			reactionSound = RandomBadTastingSound();
		}
		else {
			reactionAnim = deliciousAnim;
			reactionSound = RandomGoodTastingSound();
		}
		GameController.PlaySound(reactionSound);
		// The wait equals the clip length PlayAnimation returns, so Reacting lasts exactly as long
		// as the animation.
		yield return new WaitForSeconds(PlayAnimation(reactionAnim));
		
		consumerState = ConsumerState.Idle;
	}
	
	public override IEnumerator ReactToBakery (BakeryGrabby grabby, TeaPartyController tpc)
	{
		consumerState = ConsumerState.Reacting;
		Debug.Log("eating: " + grabby.consumable + "\nrecepie: " + grabby.recepie);
		//Find reaction based on consumed pastry stats
		string reactionAnim = null;
		AudioClip reactionSound = null;
		if(IsEnjoyable(grabby.consumable)){
			reactionAnim = RandomEnjoyAnimationString();
			reactionSound = RandomGoodTastingSound();
		}
		else {
			
			// Hot is chosen only after the pastry has failed IsEnjoyable. A dish failing on
			// sweetness but with spicy 20 gets Hot, while a candy with spicy 20 is enjoyed.
			if(grabby.consumable.spicy > MAX_ACCEPTABLE_SPICY) 
				reactionAnim = hotAnim;
			else
				reactionAnim = disgustingAnim;

			reactionSound = RandomBadTastingSound();
		}
		
		//Play back the reaction
		GameController.PlaySound(reactionSound);
		yield return new WaitForSeconds(PlayAnimation(reactionAnim));
		consumerState = ConsumerState.Idle;

		// The plate count drops only after the reaction clip has finished and the guest is Idle
		// again.
		tpc.ReducePlateContentCount(grabby);
		
	}
	
	private string RandomEnjoyAnimationString() {
		// Range(0,2) returns 0 or 1, giving Happy or Delicious with equal chance.
		return Random.Range(0,2) > 0 ? happyAnim: deliciousAnim;
	}
	
	public bool IsEnjoyable(Consumable consumable)
	{
		// Candy and perfect pancakes pass regardless of stats. Any other pastry must meet every
		// limit: sweet 35 with salty 10 passes, while sweet 36 fails.
		if(consumable.type == ConsumableType.candy || (consumable.type == ConsumableType.pancake && consumable.pancakeQuality == PancakeQuality.perfect))
			return true;
		return consumable.spicy <= MAX_ACCEPTABLE_SPICY && 
				consumable.salty <= MAX_ACCEPTABLE_SALT && 
				consumable.sweet <= MAX_ACCEPTABLE_SWEET &&
				consumable.extreme <= MAX_ACCEPTABLE_EXTREME && 
				consumable.discusting <= MAX_ACCEPTABLE_DISGUSTING &&
				consumable.vegetable <= MAX_ACCEPTABLE_VEGETABLE;
	}
}
