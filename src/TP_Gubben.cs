/*
 * Sets up a guest whose body is the LillaGCharacter child, with fixed mouth and drink points, its
 * own collider and its own clip and sound names. Its reactions follow the shared pattern: coffee
 * gets the bad reaction and other drinks the good one. Pastries are judged by IsEnjoyable before
 * the plate count is reduced.
 */
using System.Collections;
using UnityEngine;

public class TP_Gubben : Consumer {

	public static readonly string disgustingAnim = "LillaGIdle";
	public static readonly string deliciousAnim = "LillaGSinging";
	
	public static readonly int MAX_ACCEPTABLE_SWEET = 10;
	public static readonly int MAX_ACCEPTABLE_SALT = 10;
	public static readonly int MAX_ACCEPTABLE_SPICY = 0;
	public static readonly int MAX_ACCEPTABLE_DISGUSTING = 0;
	public static readonly int MAX_ACCEPTABLE_VEGETABLE = 100;
	public static readonly int MAX_ACCEPTABLE_EXTREME = 0;
	
	protected override void SetAnimations ()
	{
		eatAnims = new string[]{"LillaGEating"};
		drinkAnim = "LillaGDrinking";
	}

	protected override void CalculateMouthAndDrinkPositions ()
	{
		// mouthObject is still looked up, but both target points are fixed world coordinates, not
		// derived from the sprite. Moving the character in the scene does not move them.
		mouthObject = _gameObject.transform.FindChild("LillaGCharacter").FindChild("HeadPivot").gameObject;
		mouthPosition = new Vector3(-250.0f, 287.0f, Grabby.RELEASED_OBJECT_OFFSET);
		drinkPosition = new Vector3(-230.0f, 243.0f, Grabby.RELEASED_OBJECT_OFFSET);	
	}

	protected override void SetSounds(){
		base.SetSounds();
		goodTasteSounds = new AudioClip[]{Guttural.GetGuttural("UnlocalizedSounds/LillaG/LGifonstret"), Guttural.GetGuttural("UnlocalizedSounds/LillaG/LGifonstret(grym)")};
		badTasteSounds = new AudioClip[]{Guttural.GetGuttural("UnlocalizedSounds/LillaG/LG2"), Guttural.GetGuttural("UnlocalizedSounds/LillaG/LG4")};
		// HappyReaction picks from this single clip, so it always plays the same sound.
		happySounds = new AudioClip[]{Guttural.GetGuttural("UnlocalizedSounds/LillaG/LGifonstret")};
		chewSound = Guttural.GetGuttural("UnlocalizedSounds/LillaG/LGsvalj");
	}
	
	protected override void SetAnimObject ()
	{
		animObject = _gameObject.transform.FindChild("LillaGCharacter").gameObject;
	}
	
	protected override void CreateCollider ()
	{
		//Size collision boxes based on animation size.
		BoxCollider boxCollider = _gameObject.AddComponent<BoxCollider>();
		boxCollider.size = new Vector3(190.0f, 180.0f, 1.0f);
		boxCollider.center = new Vector3(-76.0f, 54.0f, 0.0f);
	}
	
	public override IEnumerator ReactToDrink(LiquidType liquidType)
	{
		consumerState = ConsumerState.Reacting;
		
		
		//Find reaction based on liquid type
		AudioClip reactionSound = null;
		string reactionAnim = null;
		Debug.Log(liquidType);
		if(liquidType == LiquidType.Coffee) {
			reactionSound = RandomBadTastingSound();
			reactionAnim = disgustingAnim;
		}
		else {
			reactionSound = RandomGoodTastingSound();
			reactionAnim = deliciousAnim;
		}
		
		//Play back the reaction
		GameController.PlaySound(reactionSound);
		yield return new WaitForSeconds(PlayAnimation(reactionAnim));
		consumerState = ConsumerState.Idle;
	}
	
	
	public override IEnumerator ReactToBakery (BakeryGrabby grabby, TeaPartyController tpc)
	{
		consumerState = ConsumerState.Reacting;
		Debug.Log("eating: " + grabby.consumable + "\nrecepie: " + grabby.recepie);
		//Find reaction based on consumed pastry stats
		AudioClip reactionSound = null;
		string reactionAnim = null;
		if(IsEnjoyable(grabby.consumable)){
			reactionSound = RandomGoodTastingSound();
			reactionAnim = deliciousAnim;
		}
		else{
			reactionAnim = disgustingAnim;
			reactionSound = RandomBadTastingSound();
		}
			
		//Play back the reaction
		GameController.PlaySound(reactionSound);
		// The plate count is reduced only once the reaction clip has ended and the guest is Idle.
		yield return new WaitForSeconds(PlayAnimation(reactionAnim));
		consumerState = ConsumerState.Idle;
		tpc.ReducePlateContentCount(grabby);
		
	}
	
	public bool IsEnjoyable(Consumable consumable)
	{
		// Candy and any pancake that is not burned pass outright. Everything else needs vegetable
		// between 70 and 100 inclusive, spicy at 0, and salt and sweet at most 10.
		if(consumable.type == ConsumableType.candy || (consumable.type == ConsumableType.pancake && consumable.pancakeQuality != PancakeQuality.burned))
			return true;
		// Example: vegetable 80, sweet 10, salty 10 and all other stats 0 passes; vegetable 69 or
		// spicy 1 fails.
		return consumable.vegetable >= 70 &&
				consumable.spicy <= MAX_ACCEPTABLE_SPICY && 
				consumable.salty <= MAX_ACCEPTABLE_SALT && 
				consumable.sweet <= MAX_ACCEPTABLE_SWEET && 
				consumable.extreme <= MAX_ACCEPTABLE_EXTREME && 
				consumable.discusting <= MAX_ACCEPTABLE_DISGUSTING &&
				consumable.vegetable <= MAX_ACCEPTABLE_VEGETABLE;
	}
	
	public override void HappyReaction ()
	{
		// Uses the singing clip in place of the base's Happy clip name.
		PlayAnimation(deliciousAnim);
		GameController.PlaySound(RandomHappySound());
	}
}
