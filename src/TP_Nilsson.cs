/*
 * Sets up a guest who keeps the base Body as animated object but places the mouth and drink points
 * relative to its HerrNHead child. It has its own collider, clips and sounds. Coffee draws the
 * disgusting reaction and other drinks the delicious one. Pastries are judged by IsEnjoyable, and
 * the plate count is reduced after the reaction clip ends.
 */
using System.Collections;
using UnityEngine;

public class TP_Nilsson : Consumer {

	public static readonly string disgustingAnim = "HerrNDisgusting";
	public static readonly string deliciousAnim = "HerrNDelicious";
	
	public static readonly int MAX_ACCEPTABLE_SALT = 0;
	public static readonly int MAX_ACCEPTABLE_SPICY = 0;
	public static readonly int MAX_ACCEPTABLE_DISGUSTING = 0;
	public static readonly int MAX_ACCEPTABLE_VEGETABLE = 0;
	public static readonly int MAX_ACCEPTABLE_EXTREME = 0;
	
	protected override void SetAnimations ()
	{
		eatAnims = new string[]{"HerrNEating"};
		drinkAnim = "HerrNDrinking";
	}

	protected override void CalculateMouthAndDrinkPositions ()
	{
		GameObject head = _gameObject.transform.FindChild("Body").FindChild("HerrNHead").gameObject;
		// For a head at (100, 200), the mouth is (112, 190) and the drink point is (133, 167).
		mouthPosition = new Vector3(head.transform.position.x + 12.0f, head.transform.position.y - 10.0f, Grabby.RELEASED_OBJECT_OFFSET);
		drinkPosition = mouthPosition + Vector3.down * 23.0f + Vector3.right * 21.0f;	
	}
	
	protected override void SetSounds(){
		base.SetSounds();
		
		goodTasteSounds = new AudioClip[]{Guttural.GetGuttural("UnlocalizedSounds/HerrN/HN1"), Guttural.GetGuttural("UnlocalizedSounds/HerrN/HN2"), Guttural.GetGuttural("UnlocalizedSounds/HerrN/HN3"), Guttural.GetGuttural("UnlocalizedSounds/HerrN/HN4"), Guttural.GetGuttural("UnlocalizedSounds/HerrN/HN5"), Guttural.GetGuttural("UnlocalizedSounds/HerrN/HN6")};
		badTasteSounds = new AudioClip[]{Guttural.GetGuttural("UnlocalizedSounds/HerrN/HNBesviken"), Guttural.GetGuttural("UnlocalizedSounds/HerrN/HNBesviken2")};
		// With a single happy clip, HappyReaction always plays the same sound, one also in the
		// good-taste set.
		happySounds = new AudioClip[]{Guttural.GetGuttural("UnlocalizedSounds/HerrN/HN5")};
		chewSound = Guttural.GetGuttural("UnlocalizedSounds/Pippi/Smask_4");
	}
	
	protected override void CreateCollider ()
	{
		//Size collision boxes based on animation size.
		BoxCollider boxCollider = _gameObject.AddComponent<BoxCollider>();
		// Unlike the base, any collider already present stays; this box is centred on the object's
		// origin.
		boxCollider.size = new Vector3(140.0f, 140.0f, 1.0f);
		boxCollider.center = new Vector3(0.0f, 0.0f, 0.0f);
	}
	
	public override IEnumerator ReactToDrink(LiquidType liquidType)
	{
		consumerState = ConsumerState.Reacting;
		
		
		//Find reaction based on liquid type
		string reactionAnim = null;
		AudioClip reactionSound = null;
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
		// Reacting lasts the returned clip length, after which DrinkCoroutine sets Idle again.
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
			reactionSound = RandomGoodTastingSound();
			reactionAnim = deliciousAnim;
		}
		else {
			reactionAnim = disgustingAnim;
			reactionSound = RandomBadTastingSound();
		}
		
		//Play back the reaction
		GameController.PlaySound(reactionSound);
		yield return new WaitForSeconds(PlayAnimation(reactionAnim));
		// Idle is restored before the plate count is reduced.
		consumerState = ConsumerState.Idle;
		tpc.ReducePlateContentCount(grabby);
		
	}
	
	public bool IsEnjoyable(Consumable consumable)
	{
		// Candy and unburned pancakes pass outright. Any other pastry needs fruits of at least 40,
		// while spicy, salty, extreme and disgusting stay at 0 or below.
		if(consumable.type == ConsumableType.candy || (consumable.type == ConsumableType.pancake && consumable.pancakeQuality != PancakeQuality.burned))
			return true;
		// Sweet and vegetable are not checked, so a pastry with sweet 90, fruits 40 and the other
		// four stats at 0 passes; fruits 39 fails.
		return 	consumable.fruits >= 40 &&
				consumable.spicy <= MAX_ACCEPTABLE_SPICY && 
				consumable.salty <= MAX_ACCEPTABLE_SALT &&
				consumable.extreme <= MAX_ACCEPTABLE_EXTREME &&
				consumable.discusting <= MAX_ACCEPTABLE_DISGUSTING;
	}
	
	public override void HappyReaction ()
	{
		// Plays the delicious clip instead of the base's Happy clip name.
		PlayAnimation(deliciousAnim);
		GameController.PlaySound(RandomHappySound());
	}
}
