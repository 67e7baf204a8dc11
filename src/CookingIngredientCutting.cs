/*
 * Handles one ingredient that the player moves to a cutting spot and slices with a swipe.
 * FixedUpdate reads the string state: "chooseAble" waits for a press on the ingredient,
 * "inBetweeneStates" ignores input while it tweens into place, and "choosen" tracks a swipe. A
 * swipe runs from a point on the ingredient to the moment the pointer leaves it. TryCut turns that
 * swipe into a direction and strength, and Cut breaks the children into physics pieces pushed
 * apart by force. Every state change is recorded in CookingMain's ingredients table. Once no
 * children are left, the object removes itself and asks CookingMain to create a fresh ingredient
 * with the same name and colour.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CookingIngredientCutting : MonoBehaviour {
	//---------------------------------------------------------
	GameObject myGameObject;

	Transform myTransform;
	//---------------------------------------------------------
	Transform bowlIngredientTransform;

	CookingMain cookingMain;
	//---------------------------------------------------------
	public string state = "chooseAble";
	//---------------------------------------------------------
	Vector3 originalPosition;

	Vector3 originalRotation;
	
	Vector3 originalLocalScale;

	public Vector3 ingredientBowlRotation;

	public Vector3 ingredientPourRotation;
	//---------------------------------------------------------
	Vector3 startCut;

	Vector3 endCut;

	/// <summary>
	/// Sentinel meaning no cut point has been recorded; startCut and endCut are reset to it after
	/// every swipe attempt.
	/// </summary>
	Vector3 outrageousNumbers = new Vector3(123456, 123456, 123456);
	//---------------------------------------------------------
	//Is inside gameObject
	ParticleSystem[] ps;
	public Color iColor;

	/// <summary>
	/// Together with firstTouch, this keeps the release that ends the picking press from sending
	/// the ingredient straight back home. Tracing it: picking sets both flags true, the first
	/// release leaves firstTouch true and clears this flag, and only the next press clears
	/// firstTouch.
	/// </summary>
	private bool firstTimeInThisLogic = true;
	
	private GeneralSoundPlayer gsp;
	private List<AudioSource> audios;
	bool playingSound = false;
	//---------------------------------------------------------
	Vector3 ogSize;

	Vector3 lastInput  = Vector3.zero;

	//---------------------------------------------------------
	void Awake(){

		myTransform		= transform;

		myGameObject 	= gameObject;
		
		if(gameObject.GetComponentInChildren<ParticleSystem>() != null){
			
			ps = myGameObject.GetComponentsInChildren<ParticleSystem>();
			
			TurnParticleSystem(false);
		}

	}

	void Start () {

		SetupScriptReference();

	}

	void SetupScriptReference(){

		SetOriginalVector3s();

		cookingMain 	= Camera.main.gameObject.GetComponent<CookingMain>();
		
		bowlIngredientTransform = cookingMain.GetBowlIngridientPosition();

		// Dictionary.Add registers this object once with its starting state; later changes go
		// through SendState.
		cookingMain.ingredients.Add(myGameObject, state);

		AddBoxCollidersToChildren();

		startCut 		= outrageousNumbers;
		endCut 			= outrageousNumbers;
		
		if(gameObject.GetComponentInChildren<ParticleSystem>() != null){
			
			ps = myGameObject.GetComponentsInChildren<ParticleSystem>();
			
			TurnParticleSystem(false);
		}

		gsp = GameObject.Find("CuttingSounds").gameObject.GetComponent<GeneralSoundPlayer>();

	}

	bool chooseablelean = false;

	bool firstTouch;
	
	void PlaySound(int i){
		if(audios == null){
			audios = new List<AudioSource>();
			
			AudioSource[] temp = gsp.gameObject.GetComponentsInChildren<AudioSource>();
			foreach(AudioSource a in temp){
				audios.Add(a);
			}
		}

		gsp.Play (Resources.Load("UnlocalizedSounds/Effects/Cooking/CookingCutting") as AudioClip, 1.0f, Random.Range(.9f,1.1f));

	}

    void TurnParticleSystem(bool boolean) {

		if(gameObject.GetComponentInChildren<ParticleSystem>() != null){

			foreach(ParticleSystem p in ps){
				p.enableEmission = boolean;
			}
		}
	}

	void SetOriginalVector3s(){

		originalPosition 	= myTransform.position;

		originalRotation 	= myTransform.rotation.eulerAngles;

		originalLocalScale	= myTransform.localScale;

	}

	void AddBoxCollidersToChildren(){

		for (int i = 0; i < myTransform.GetChildCount(); i++) {

			// Each child gets a trigger box 1.2 times taller and 100 times deeper than its default
			// size. This lets swipe rays hit the piece easily without physical contact; ogSize
			// keeps the last child's unscaled size.
			BoxCollider bc 	= myTransform.GetChild(i).gameObject.AddComponent<BoxCollider>();

			ogSize 			= bc.size;

			bc.size 		= new Vector3(bc.size.x,  bc.size.y*1.2f, bc.size.z*100f);

			bc.isTrigger 	= true;

		}
	
	}

	void FixedUpdate () {

		if(state.Equals("chooseAble")){
			
			InputLogicChooseAble();
			
		}
		else if(state.Equals("choosen")){
			
			InputLogicChoosen();
			
		}
		
	}

	void SoundLogic(){
		if(playingSound){
			foreach(AudioSource a in audios){
				if(!a.isPlaying){
					if(a.clip != null){
						a.clip = null;
                        playingSound = false;
					}
				}
			}
		}
	}

	void InputLogicChooseAble(){

		if(Input.GetMouseButton(0)){
			
			if(!chooseablelean){
					
				chooseablelean = true;
				
				Vector3 input = outrageousNumbers;
				
				if(Input.touches.Length == 0)
					input = Input.mousePosition;
				else
					input = Input.touches[0].position;
				
				RaycastHit hit;
				
				// Selection needs a hit on this ingredient or a child, plus permission from
				// CookingMain; chooseablelean limits it to once per press.
				if((Physics.Raycast(Camera.main.ScreenPointToRay (input), out hit, 1000) && hit.collider.transform.IsChildOf(myTransform) && cookingMain.CanHavePermissionToInteract())){
					MakeInBetweeneStates();
					
					SendToIngredientPosition();
					firstTouch = true;
					firstTimeInThisLogic = true;
				}

			}

		}
		else if(chooseablelean){

			chooseablelean = false;

		}

		// This is checked every step, so once Cut has detached the pieces and the emitters have
		// been destroyed, the ingredient replaces itself.
		if(myTransform.GetChildCount() == 0){

			RemoveThisGameObjectInGoodTerms();

		}
		
	}

	void InputLogicChoosen(){

		if(Input.GetMouseButton(0)){

            if (!firstTimeInThisLogic)
            {
                firstTouch = false;
            }

			Vector3 input = outrageousNumbers;

			if(Input.touches.Length == 0)
				input = Input.mousePosition;
			else
				input = Input.touches[0].position;

			lastInput = input;

			RaycastHit hit;
			
			if(Physics.Raycast (Camera.main.ScreenPointToRay (input), out hit, 1000)){
				
				if(hit.collider.transform.IsChildOf(myTransform)){
					
					// The first hit on the ingredient fixes the start of the cut, and each later
					// hit moves the end. The cut is attempted only when the ray hits nothing at
					// all, i.e. when the pointer has swiped off the ingredient.
					if(startCut == outrageousNumbers){
						
						startCut 	= hit.point;
						
					}
					else{
						
						endCut 		= hit.point;
						
					}
					
				}
			}
			else{

				
				if(startCut != outrageousNumbers && endCut != outrageousNumbers){
					
					if(TryCut(startCut, endCut)){
						
						startCut 	= outrageousNumbers;
						endCut 		= outrageousNumbers;
						
					}
					else{
						
						startCut 	= outrageousNumbers;
						endCut 		= outrageousNumbers;
						
					}
				}
				else{
					
					startCut 	= outrageousNumbers;
					endCut 		= outrageousNumbers;
					
				}
			}
		}
		else{

			if(myTransform.GetChildCount() == 0){

				RemoveThisGameObjectInGoodTerms();

			}
			else if(startCut == outrageousNumbers && endCut == outrageousNumbers && !firstTouch){
				
				MakeChooseAble();

				SendBackToOriginalPosition();

				RaycastHit hit;

				if(Physics.Raycast (Camera.main.ScreenPointToRay (lastInput), out hit, 1000)){

					CallScriptOnThis(hit.collider.transform);

				}

			}
			else if(startCut != outrageousNumbers && endCut != outrageousNumbers && !firstTouch){

				TryCut(startCut, endCut);

			}

			startCut 		= outrageousNumbers;

			endCut 			= outrageousNumbers;

			firstTimeInThisLogic = false;

		}
	}

	void CallScriptOnThis(Transform tChild){

		// The hit collider belongs to a child piece, so the CookingIngredientCutting is looked up
		// on its parent.
		if(tChild != null && tChild.parent != null){

			GameObject hit = tChild.parent.gameObject;

			if(hit != null){

				CookingIngredientCutting cic = hit.GetComponent<CookingIngredientCutting>();

				if(cic != null){
					
					cic.PickedFromOtherScript();

				}

			}

		}

	}

    void RemoveThisGameObjectInGoodTerms(){

		// Removal from the table comes before Destroy, so CookingMain no longer holds this object
		// when the replacement is created.
		cookingMain.ingredients.Remove(myGameObject);

		cookingMain.InstantiateIngredient(myGameObject.name, iColor);

		Destroy(myGameObject);

	}
	
	/// <summary>
	/// Packs the children's combined renderer bounds as x = min x, y = min y, z = max x, w = max y.
	/// The ±7000 starting values are returned unchanged when there are no children.
	/// </summary>
	Vector4 GetTotalMinAndMaxVectors(){

		Vector4 v 	= Vector4.zero;

		v.x 		= 7000;
		v.y 		= 7000;
		v.z 		= -7000;
		v.w 		= -7000;

		for (int i = 0; i < myTransform.GetChildCount(); i++) {

			GameObject gO 	= myTransform.GetChild(i).gameObject;

			if(gO.renderer.bounds.min.x < v.x){

				v.x = gO.renderer.bounds.min.x;

			}

			if(gO.renderer.bounds.min.y < v.y){
				
				v.y = gO.renderer.bounds.min.y;
				
			}

			if(gO.renderer.bounds.max.x > v.z){
				
				v.z = gO.renderer.bounds.max.x;
				
			}

			if(gO.renderer.bounds.max.y > v.w){
				
				v.w = gO.renderer.bounds.max.y;
				
			}

		}

		return v;

	}

	bool TryCut(Vector3 s, Vector3 e){
		
		PlaySound (UnityEngine.Random.Range (1,4));
		
		bool done = false;

        // A swipe starting in the lower half of the bounds cuts upward, and one starting in the
        // upper half cuts downward. For example, with bounds y 0..10, start 2 and end 6: 2 < 8, so
        // it cuts upward with strength 4/10 = 0.4. Start 8 and end 3 gives strength (3-8)/10 =
        // -0.5 downward.
        if(s.y - GetTotalMinAndMaxVectors().y < GetTotalMinAndMaxVectors().w - s.y){
            
            if(s.y < e.y){

                Cut(true, (e.y - s.y)/(GetTotalMinAndMaxVectors().w - GetTotalMinAndMaxVectors().y));

				EmitIfPossible("DEmitter");

				done = true;

			}
			else{
				
				// When the swipe runs against the chosen direction, the cut still happens with
				// strength 0.999, giving almost no push, and TryCut returns false.
				Cut(true, .999f);
				EmitIfPossible("DEmitter");
				done = false;

			}

		}
		else{
			
			if(s.y > e.y){
				
				Cut(false, (e.y - s.y)/(GetTotalMinAndMaxVectors().w - GetTotalMinAndMaxVectors().y));
				EmitIfPossible("UEmitter");
				done = true;
				
			}
			else{
				
				Cut(false, .999f);
				EmitIfPossible("UEmitter");
				done = false;
				
			}
			
		}

		return done;

	}

	void EmitIfPossible(string str){
		
		if(ps != null){
			foreach(ParticleSystem p in ps){
				
				if(p.gameObject.name.Equals(str)){
					StartCoroutine(EmitForSeconds(p));
				}
			}
		}
	}

	IEnumerator EmitForSeconds(ParticleSystem p){

		p.enableEmission = true;

		yield return new WaitForSeconds(p.duration);

		p.enableEmission = false;

	}

	void Cut(bool up, float strenght){

		// State returns to "chooseAble" first, so from now on FixedUpdate only waits for the
		// detached ingredient's child count to reach zero.
		MakeChooseAble();
		
		//Strenght goes from 0 to 1
		float s = 0;

		// Converts the signed strength into a force scale: strength 0.4 gives s = 0.6 and strength
		// -0.5 gives s = 0.5, so longer swipes push pieces less.
		if(strenght < 0){

			s = 1-strenght*-1;

		}
		else{

			s = 1-strenght;
			
		}

		// The colliders are 1.2 times taller than the pieces, so a swipe can pass 1: no push then.
		s = Mathf.Max(s, 0);
		
		for(int i = 0; i < myTransform.GetChildCount(); i++){

            // The trigger collider is replaced with a solid box, and DestroyImmediate removes the
            // old one at once, before the new one is added.
            DestroyImmediate(myTransform.GetChild(i).gameObject.GetComponent<Collider>());

            BoxCollider bc 			= myTransform.GetChild(i).gameObject.AddComponent<BoxCollider>();

			if(!bc.gameObject.name.Contains("Emitter")){
				
				bc.size 				= new Vector3(bc.size.x, bc.size.y, bc.size.z*1000);

				Rigidbody r 			= myTransform.GetChild(i).gameObject.AddComponent<Rigidbody>();

				// The XOR clears three flags from FreezeAll, leaving X and Y movement and Z
				// rotation free, so pieces stay in the screen plane.
				r.constraints			= RigidbodyConstraints.FreezeAll ^ RigidbodyConstraints.FreezePositionY ^ RigidbodyConstraints.FreezePositionX ^ RigidbodyConstraints.FreezeRotationZ;
				
				r.mass					= 12;


				CookingIngredientPiece cip 	= r.gameObject.AddComponent<CookingIngredientPiece>();

				cip.iColor				= iColor;

				cip.parentGameObjectName	= gameObject.name;
				
				// Ingredients with a "Content" child push the content vertically and push "Front"
				// and the other pieces sideways in opposite directions. Ingredients without one
				// push every piece with a random sideways force and a vertical force scaled by s.
				if(myTransform.FindChild("Content") != null){
					
					if(r.gameObject.name.Equals("Content")){
						
						bc.size 		= new Vector3(1,  1, 1);
						
						if(up){
							
							r.AddForce(new Vector3(0,  Random.Range(200000,400000)*s, 0));
							
						}
						else{
							
							r.AddForce(new Vector3(0,  Random.Range(-200000,-400000)*s, 0));
							
						}
					}
					else if(r.gameObject.name.Equals("Front")){
						
						if(up){
							
							r.AddForce(new Vector3(Random.Range(200000,300000),  Random.Range(100000,200000), 0));
							
						}
						else{
							
							r.AddForce(new Vector3(Random.Range(200000,300000),  Random.Range(-200000,-100000), 0));
							
						}
						
					}
					else{

						if(up){
							
							r.AddForce(new Vector3(Random.Range(-300000,-200000),  Random.Range(100000,200000), 0));
							
						}
						else{
							
							r.AddForce(new Vector3(Random.Range(-300000,-200000),  Random.Range(-200000,-100000), 0));
							
						}
						
					}
				}
				else{
					
					if(up){
						
						r.AddForce(new Vector3(Random.Range(-400000,400000)*s,  Random.Range(200000,400000)*s, 0));
						
					}
					else{
						
						r.AddForce(new Vector3(Random.Range(-400000,400000)*s,  Random.Range(-200000,-400000)*s, 0));
						
					}
					
				}

			}
			else{

				// Emitter children are not given physics; they are destroyed after two seconds,
				// which lets the child count reach zero.
				Destroy(bc.gameObject, 2);

			}
		}

		// Detaching the pieces leaves them falling independently and empties this object apart
		// from its emitters.
		myTransform.FindChild("Front").parent = null;

		myTransform.FindChild("Back").parent = null;

		if(myTransform.FindChild("Content") != null){
			
			myTransform.FindChild("Content").parent = null;

		}
	}

	void SendState(){

		cookingMain.ingredients[myGameObject] = state;

	}
	
	public void PickedFromOtherScript(){

		MakeInBetweeneStates();
		
		SendToIngredientPosition();
		
		firstTouch = true;
		
		firstTimeInThisLogic = true;

	}

	void MakeChoosen(){
		
		state = "choosen";

		SendState();

	}
	
	void MakeInBetweeneStates(){

		state = "inBetweeneStates";

		SendState();

	}
	
	void MakeChooseAble(){
		
		state = "chooseAble";

		SendState();

	}
	
	void SendToIngredientPosition(){
		// iTween calls MakeChoosen when the move ends, so input stays ignored in
		// "inBetweeneStates" until the ingredient arrives.
		iTween.MoveTo(myGameObject, 	iTween.Hash("x", bowlIngredientTransform.position.x, 	"y", bowlIngredientTransform.position.y, 	"z", bowlIngredientTransform.position.z, 	"time", .15f, "easetype", iTween.EaseType.easeOutSine, "onComplete", "MakeChoosen"));
		
		iTween.RotateTo(myGameObject, 	iTween.Hash("x", ingredientBowlRotation.x, 	"y", ingredientBowlRotation.y, 	"z", ingredientBowlRotation.z, 	"time", .15f, "easetype", iTween.EaseType.easeOutSine));

		iTween.ScaleTo(myGameObject, 	iTween.Hash("x", 1, "y", 1, "z", 1, "time", .15f, "easetype", iTween.EaseType.easeOutSine));

	}

	void SendBackToOriginalPosition(){
		// MakeChooseAble runs when the move ends; rotation and scale return over the same 0.25
		// seconds.
		iTween.MoveTo(myGameObject, 	iTween.Hash("x", originalPosition.x, 	"y", originalPosition.y, 	"z", originalPosition.z, 	"time", .25f, "easetype", iTween.EaseType.easeOutSine, "onComplete", "MakeChooseAble"));
		
		iTween.RotateTo(myGameObject, 	iTween.Hash("x", originalRotation.x, 	"y", originalRotation.y, 	"z", originalRotation.z, 	"time", .25f, "easetype", iTween.EaseType.easeOutSine));

		iTween.ScaleTo(myGameObject, 	iTween.Hash("x", originalLocalScale.x, 	"y", originalLocalScale.y, 	"z", originalLocalScale.z, 	"time", .25f, "easetype", iTween.EaseType.easeOutSine));
		
	}

    protected void OnDestroy()
    {
	}
}
