/*
 * Runs one frosting bag in a cookie-decorating scene, letting the player pick a bag and then apply
 * its colour. Each frame, Update reads the string state: while "chooseAble" a press on the bag
 * selects it, and while "choosen" each new press is sent to the first collider under the pointer.
 * That hit can swap to a sibling bag, frost a cookie, swap to a shape or spray particles into
 * empty space. The bag reads the parent CookingFrostingBagManager's permission, cookie list and
 * target position, and records its own state in that manager's frostingBags table.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CookingFrostingBag : MonoBehaviour {

	GameObject 			myGameObject;

	Transform 			myTransform;

	Vector3				originalPosition;

	/// <summary>
	/// Holds only "chooseAble" or "choosen"; Update chooses the input routine by this value.
	/// </summary>
	string 				state = "chooseAble";

	Vector3 			inputPosition;

	CookingFrostingBagManager cfbm;

	GameObject 			tray;

	/// <summary>
	/// Stays true from the press that acted until the button is released, so a held press acts
	/// once. MakeChoosen sets it, so the press that selects a bag is not also treated as a squirt.
	/// </summary>
	bool 				clickLean = false;

	ParticleSystem ps;

	Color myColor;
	
	private GeneralSoundPlayer gsp;
	private List<AudioSource> audios;
	bool playingSound = false;

	// Use this for initialization
	void Awake () {

		myGameObject 	= gameObject;

		myTransform 	= transform;

		tray		= GameObject.Find("Tray").gameObject;

		cfbm		= myTransform.parent.gameObject.GetComponent<CookingFrostingBagManager>();

		originalPosition 	= myTransform.position;

		// Taken from the manager's children, so one particle system serves every sibling bag;
		// MakeChoosen and EmitSquirt recolour it to this bag's colour.
		ps				= myTransform.parent.GetComponentInChildren<ParticleSystem>();

		// Read once here from the "Color" child's sprite; Squirt and the particle colour both use
		// this cached value.
		myColor			= myTransform.FindChild("Color").gameObject.GetComponent<exSprite>().color;
		
		gsp = myGameObject.AddComponent<GeneralSoundPlayer>();
	}

	void Start(){

		myGameObject.AddComponent<BoxCollider>();

	}
	
	void PlaySound(int i){
		if(audios == null){
			audios = new List<AudioSource>();
			AudioSource[] temp = myGameObject.GetComponentsInChildren<AudioSource>();
			foreach(AudioSource a in temp){
				audios.Add(a);
			}
		}
        gsp.Play(SFX.GetSFX("UnlocalizedSounds/Effects/Glacyr_cakes"), 1.0f, Random.Range(1.0f, 1.3f));
		playingSound = true;
	}
	/// <summary>
	/// After the first PlaySound, this clears the clip of every child AudioSource that has stopped
	/// playing, checking each frame.
	/// </summary>
	void SoundLogic(){
		if(playingSound){
			foreach(AudioSource a in audios){
				if(!a.isPlaying){
					if(a.clip != null){
						a.clip = null;
					}
				}
			}
		}
	}
	
	// Update is called once per frame
	void Update () {

		if(state.Equals("chooseAble")){
			InputLogicChooseAble();
		}
		else{
			InputLogicChoosen();
		}
		
		SoundLogic();

	}


	void InputLogicChooseAble(){

		if(Input.GetMouseButton(0)){
			
			if(Input.touches.Length == 0)
				inputPosition = Input.mousePosition;
			else
				inputPosition = Input.touches[0].position;

			RaycastHit hit;
			
			// IsChildOf is also true for the bag's own transform, so a hit on the bag or on any
			// child selects it, but only when the manager grants permission.
			if(Physics.Raycast(Camera.main.ScreenPointToRay(inputPosition), out hit, 1000) && hit.collider.transform.IsChildOf(myTransform) && cfbm.CanHavePermissionToInteract()){

				MakeChoosen();

				GoToChoosenShapePosition();
			
			}
		}

	}

	void InputLogicChoosen(){

		if(Input.GetMouseButton(0)){

			if(!clickLean){

				TurnTray(false);

				if(Input.touches.Length == 0)
					inputPosition = Input.mousePosition;
				else
					inputPosition = Input.touches[0].position;

				RaycastHit hit;
				
				if(Physics.Raycast(Camera.main.ScreenPointToRay(inputPosition), out hit, 1000)){
				
					// A hit on a sibling bag swaps selection: this bag returns home as choosable
					// and the hit bag becomes chosen and moves to the chosen position.
					if(hit.collider.transform.IsChildOf(myTransform.parent) && hit.collider.gameObject != myGameObject){
						//GO TO OPTION
						MakeChooseAble();

						hit.collider.gameObject.GetComponent<CookingFrostingBag>().MakeChoosen();

						hit.collider.gameObject.GetComponent<CookingFrostingBag>().GoToChoosenShapePosition();

						GoToOriginalposition();

					}
					else if(hit.collider.transform.parent != null && cfbm.csm.cookies.Contains(hit.collider.transform.parent.gameObject)){
						
						Squirt (hit);

					}
					// If hit a shape
					else if(hit.collider.transform.IsChildOf(cfbm.csm.transform)){
						
						MakeChooseAble();
						
						hit.collider.gameObject.GetComponent<CookingShape>().MakeChoosen();
						
						hit.collider.gameObject.GetComponent<CookingShape>().GoToChoosenShapePosition();
						
						GoToOriginalposition();
					}
					// In any other case, squirt.
					else if(!IsHittingNextStageButton() && !IsHittingGameBackButton()) {
						
						StartCoroutine(EmitSquirt ());
					}
				}
				else if(!IsHittingNextStageButton()){
					
					StartCoroutine(EmitSquirt ());
				}


				clickLean = true;

				TurnTray(true);
			}
		}
		else if (clickLean) {

			clickLean = false;

		}

	}

	bool IsHittingGameBackButton(){

		// RaycastAll returns every collider on the ray, so a button behind other colliders still
		// counts; buttons are matched by a substring of the object name.
		RaycastHit[] hits 	= Physics.RaycastAll(Camera.main.ScreenPointToRay(Input.mousePosition), 1000);
		
		foreach(RaycastHit hit in hits){
			
			if(hit.collider.gameObject.name.Contains("GameBackButton")){
				
				return true;
				
			}
		}

		return false;

	}

	bool IsHittingNextStageButton(){

		RaycastHit[] hits 	= Physics.RaycastAll(Camera.main.ScreenPointToRay(Input.mousePosition), 1000);
		
		foreach(RaycastHit hit in hits){
			
			if(hit.collider.gameObject.name.Contains("NextStageButton")){
				
				return true;
				
			}
		}

		return false;

	}

	void Squirt(RaycastHit hit){
		GameObject cookie 	= hit.collider.transform.parent.gameObject;
		
		cookie.GetComponent<CookingCookie>().SetFrosting(myColor);

		PlaySound (2);
	}

	IEnumerator EmitSquirt(){

		PlaySound (1);

		// The spray appears at the pointer's world position, moved 100 units along world z, and
		// lasts for one particle-system duration.
		Vector3 v 	= Camera.main.ScreenToWorldPoint(Input.mousePosition);
		v.z += 100;

		ps.transform.position 	= v;

		ps.startColor = myColor;

		ps.enableEmission = true;

		ps.Emit(1);

		yield return new WaitForSeconds(ps.duration);

		ps.enableEmission = false;

	}

	public void MakeChoosen(){
		ps.startColor = myColor;

		clickLean = true;

		state = "choosen";
		
		SendState();
	}

	void TurnTray(bool boolean){

		Collider[] cols = tray.GetComponentsInChildren<Collider>();

		foreach(Collider col in cols){

			col.enabled = boolean;

		}

	}

	void MakeChooseAble(){

		state = "chooseAble";
		
		SendState();
		}
	
	public void GoToChoosenShapePosition(){
		
		//Needed for particle emision on ipad, while animating
		myTransform.Translate (0,0,-600);
		
		iTween.MoveTo(myGameObject, iTween.Hash("x", cfbm.choosenShapePosition.position.x, "y", cfbm.choosenShapePosition.position.y, "z", cfbm.choosenShapePosition.position.z, "time", .35f, "easetype", iTween.EaseType.easeInOutSine));
		
		}

	public void GoToOriginalposition(){
		
		//Needed for particle emision on ipad, while animating
		myTransform.Translate (0,0,-600);
		
		iTween.MoveTo(myGameObject, iTween.Hash("x", originalPosition.x, "y", originalPosition.y, "z", originalPosition.z, "time", .35f, "easetype", iTween.EaseType.easeInOutSine));
		
		}

	void SendState(){

		// Assigning through the indexer adds the key or replaces its value, so this works both for
		// the first report and for later ones.
		cfbm.frostingBags[myGameObject] = state;

	}

}
