/*
 * Lets a tea-party guest take pastries and drinks and react to them. Awake runs a fixed series of
 * virtual setup steps: find the animated body, compute where items fly to, add a box collider, and
 * load clip names and sounds. Subclasses can override any of these steps. Eat and Drink accept an
 * item only while consumerState is Idle and switch it to Consuming. They then start a coroutine
 * that animates the item and body and hands off to ReactToBakery or ReactToDrink, which go through
 * Reacting back to Idle.
 */
using UnityEngine;
using System.Collections;

public class Consumer : MonoBehaviour {

	public string[] eatAnims;
	public string drinkAnim;
	public AudioClip[] goodTasteSounds;
	public AudioClip[] badTasteSounds;
	public AudioClip[] happySounds;
	public AudioClip[] slurpEndSounds;
	public AudioClip chewSound;
	
	protected GameObject _gameObject;
	public GameObject animObject;
	public GameObject mouthObject;
	public Vector3 mouthPosition;
	public Vector3 drinkPosition;
	
	public ConsumerState consumerState = ConsumerState.Idle;
	protected AudioSource loopingAudioSource;
	
	protected virtual void Awake()
	{
		// Cached first, because each setup step below reads _gameObject.
		_gameObject = gameObject;
		SetAnimObject();
		CalculateMouthAndDrinkPositions();
		CreateCollider();
		SetAnimations();
		SetSounds();
	}
	
	protected virtual void SetAnimObject()
	{
		animObject = _gameObject.transform.FindChild("Body").gameObject;
	}
	
	protected virtual void SetSounds(){
		slurpEndSounds = new AudioClip[]{SFX.GetSFX("UnlocalizedSounds/Effects/Slurp_coffee_end"), SFX.GetSFX("UnlocalizedSounds/Effects/Slurp_coffee_end_2"), SFX.GetSFX("UnlocalizedSounds/Effects/Slurp_coffee_end_burp")};
		loopingAudioSource = _gameObject.AddComponent<AudioSource>();
		loopingAudioSource.loop = true;
		loopingAudioSource.clip = SFX.GetSFX("UnlocalizedSounds/Effects/Slurp_coffee");
	}
	
	protected virtual void CreateCollider()
	{
		//Size collision boxes based on animation size.
		if(_gameObject.collider != null)
			GameObject.Destroy(_gameObject.collider);
		
		// Any collider already on the object is destroyed first, then a fresh box is sized to the
		// sprite.
		BoxCollider boxCollider = _gameObject.AddComponent<BoxCollider>();
		boxCollider.size = new Vector3(130.0f, 130.0f, 1.0f);
		boxCollider.center = new Vector3(0.0f, 305.0f, 0.0f);
	}
	
	protected virtual void SetAnimations()
	{
		eatAnims = new string[]{"Eating1", "Eating2", "Eating3"};
		drinkAnim = "Drink";
	}
	
	protected virtual void CalculateMouthAndDrinkPositions()
	{
		//Calculate the mouth position by compensating for trimming of sprites.
		mouthObject = _gameObject.transform.FindChild("Body").FindChild("Head").FindChild("Mouth").gameObject;
		exSprite mouthSprite = mouthObject.GetComponent<exSprite>();
		exAtlas.Element element = mouthSprite.GetCurrentElement();
		// Trimming cuts transparent margins and shifts the visible centre. For originalWidth 100,
		// trim width 60 and trim x 10, offset.x is (100-60)*0.5-10 = 10; for originalHeight 80,
		// trim height 40 and trim y 5, offset.y is 15.
		Vector2 offset = new Vector2( (element.originalWidth - element.trimRect.width) * 0.5f - element.trimRect.x, (element.originalHeight - element.trimRect.height) * 0.5f - element.trimRect.y);
		// X subtracts the offset while Y adds it plus 8; z uses the depth given to released
		// objects.
		mouthPosition = new Vector3(mouthObject.transform.position.x - offset.x, mouthObject.transform.position.y + offset.y + 8.0f, Grabby.RELEASED_OBJECT_OFFSET);
		drinkPosition = mouthPosition + Vector3.down * 36.0f + Vector3.left * 10.0f;
	}
	
	private void OnDrawGizmos() {
		Gizmos.color = Color.red;
		Gizmos.DrawSphere(mouthPosition, 5.0f);
		Gizmos.color = Color.blue;
		Gizmos.DrawSphere(drinkPosition, 5.0f);
	}
	
	public virtual bool Eat(Grabby grabby, TeaPartyController tpc)
	{
		if(consumerState == ConsumerState.Idle) {
			
			if(grabby is BakeryGrabby) {
				grabby.state = GrabbyState.Inactive;
				consumerState = ConsumerState.Consuming;
				StartCoroutine(EatBakeryRoutine((BakeryGrabby)grabby, tpc));
				
			}
			// Any grabby offered while Idle returns true, but only a BakeryGrabby is taken and
			// eaten.
			return true;
		}
		return false;
	}
	
	private IEnumerator EatBakeryRoutine(BakeryGrabby grabby, TeaPartyController tpc)
	{
		// Shrinking and moving run together over 0.6 seconds, so the pastry vanishes at the mouth.
		iTween.ScaleTo(grabby._gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.6f));
		iTween.MoveTo(grabby._gameObject, iTween.Hash("position", mouthPosition, "time", 0.6f));
		
		float animTime = PlayAnimation(RandomEatAnimationString());
		// The chew is heard 0.5 seconds in and the second wait covers the rest, so the total
		// equals the clip length; for a 1.5-second clip the second wait is 1.0.
		float delaySound = 0.5f;
		yield return new WaitForSeconds (delaySound);
		GameController.PlaySound(chewSound);
		yield return new WaitForSeconds(animTime - delaySound);
		animObject.animation.Stop();
		
		// ReactToBakery is what returns consumerState to Idle for pastries; this routine never
		// does.
		yield return StartCoroutine(ReactToBakery(grabby, tpc));
	}
	
	public virtual bool Drink(ContainerGrabby grabby)
	{
		// A cup at or below the empty level, or with no liquid, is refused.
		if(consumerState == ConsumerState.Idle && grabby.LiquidType != LiquidType.Empty && grabby.currentLiquidLevel > ContainerGrabby.MIN_LIQUID) {
			grabby.state = GrabbyState.Inactive;
			consumerState = ConsumerState.Consuming;
			StartCoroutine(DrinkCoroutine(grabby));
			return true;
		}
		return false;
	}
	
	private IEnumerator DrinkCoroutine(ContainerGrabby grabby)
	{
		iTween.MoveTo(grabby._gameObject, iTween.Hash("position", drinkPosition, "time", 0.6f));
		loopingAudioSource.Play();
		float time = PlayAnimation(drinkAnim);
		// The level falls by dist over exactly the drink clip's length. With a level 0.5 above
		// MIN_LIQUID and a 2-second clip, speed is 0.25 per second. Max keeps dist at least
		// MIN_LIQUID.
		float dist = Mathf.Max(grabby.currentLiquidLevel - ContainerGrabby.MIN_LIQUID, ContainerGrabby.MIN_LIQUID);
		
		float speed = dist / time;
		while(time > 0.0f) {
			// The clamp stops frame overshoot from pushing the level below empty or above full.
			grabby.currentLiquidLevel = Mathf.Clamp(grabby.currentLiquidLevel - speed * Time.deltaTime, ContainerGrabby.MIN_LIQUID, ContainerGrabby.MAX_LIQUID);
			grabby.UpdateLiquidLevel(grabby.currentLiquidLevel);
			time -= Time.deltaTime;
			yield return null;
		}
		// Read before ResetStates and ReleaseObject, so the reaction gets the type that was drunk,
		// whatever those calls change.
		LiquidType consumedLiquidType = grabby.LiquidType;
		grabby.state = GrabbyState.Idle;
		grabby.ResetStates();
		grabby.ReleaseObject();
		loopingAudioSource.Stop();

		yield return StartCoroutine(ReactToDrink(consumedLiquidType));
		// Set again after the reaction so the guest ends Idle even if an override leaves another
		// state.
		consumerState = ConsumerState.Idle;
	}
	
	public virtual IEnumerator ReactToDrink(LiquidType liquidType)
	{
		consumerState = ConsumerState.Reacting;
		yield return null;
		consumerState = ConsumerState.Idle;
	}
	
	public virtual IEnumerator ReactToBakery(BakeryGrabby grabby, TeaPartyController tpc)
	{
		consumerState = ConsumerState.Reacting;
		yield return null;
		consumerState = ConsumerState.Idle;
	}
	
	public float PlayAnimation(string name) {
		animObject.animation.Play(name);
		// Returns the clip length in seconds; callers wait on it so reactions end when the clip
		// does.
		return animObject.animation.GetClip(name).length;
	}
	
	private string RandomEatAnimationString() {
		// Int Random.Range excludes the upper bound, so each entry is equally likely, here and in
		// the sound pickers; the array must not be empty.
		return eatAnims[Random.Range(0, eatAnims.Length)];
	}
	
	protected virtual AudioClip RandomGoodTastingSound() {
		return goodTasteSounds[Random.Range(0, goodTasteSounds.Length)];
	}
	
	protected virtual AudioClip RandomBadTastingSound() {
		return badTasteSounds[Random.Range(0, badTasteSounds.Length)];
	}
	
	protected virtual AudioClip RandomHappySound() {
		return happySounds[Random.Range(0, happySounds.Length)];
	}
	
	protected virtual AudioClip RandomSlurpEndSound() {
		return slurpEndSounds[Random.Range(0, slurpEndSounds.Length)];
	}
	
	public virtual void HappyReaction() {
		PlayAnimation("Happy");
		GameController.PlaySound(RandomHappySound());
	}
}
