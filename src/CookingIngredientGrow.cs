/*
 * Keeps an ingredient hidden at zero scale until GrowIngredient is called. That call plays a
 * random character comment and the cookie's sound, then grows the ingredient back with an elastic
 * ease. Under a Gunpowder parent it also fires the camera's Explosion effect. Either way, this
 * component removes itself when it is done.
 */
using UnityEngine;
using System.Collections;

public class CookingIngredientGrow : MonoBehaviour {
	private Transform myTransform;
	private GameObject myGameObject;
	private Vector3 originalScale;
	private ParticleSystem ps;
	private float growSpeed = 2.15f;

	private void Awake () {
		myTransform = transform;
		myGameObject = gameObject;
		originalScale = myTransform.localScale;
		// The original scale is stored first, because the grow tween returns to it.
		myTransform.localScale = Vector3.zero;
	
		myGameObject.renderer.enabled = false;

		// Assumes a parent exists. The Explosion object must be a child of the main camera.
		if (myTransform.parent.name.Contains("Gunpowder")) {
			ps = Camera.main.transform.FindChild("Explosion").gameObject.GetComponentInChildren<ParticleSystem>();
		}
	}
	
	private void Start () {
	}
	
	private void Update () {
	}
	
	public void GrowIngredient () {
		// The upper bound is exclusive, so 0, 1 and 2 each pick one of three speakers.
		var speaker = UnityEngine.Random.Range(0, 3);
		
		if (speaker == 0) {
			Camera.main.gameObject.GetComponent<CookingPt2Main>().PlayAnnikaComment();
		} else
		if (speaker == 1) {
			Camera.main.gameObject.GetComponent<CookingPt2Main>().PlayPippiComment();
		} else {
			Camera.main.gameObject.GetComponent<CookingPt2Main>().PlayTommyComment();
		}
	
		myGameObject.renderer.enabled = true;
		// The grandparent must carry a CookingCookie, and the parent's name selects the sound.
		myTransform.parent.parent.gameObject.GetComponent<CookingCookie>().PlaySound(myTransform.parent.gameObject.name);
		
		// Height is capped at 80%; an original scale of (1,1,1) grows to (1,0.8,1) over 2.15
		// seconds.
		iTween.ScaleTo(myGameObject, iTween.Hash("x", originalScale.x, "y", originalScale.y * 0.8f, "z", originalScale.z, "time", growSpeed, "easetype", iTween.EaseType.easeOutElastic));

		if (ps != null) {
			StartCoroutine(StartExplosion(ps));
		} else {
			DestroyThisScript();
		}
	}
	
	private IEnumerator StartExplosion (ParticleSystem ps) {
		ps.transform.position = myTransform.position;
		// Moves the effect 7 units along its own local z axis.
		ps.transform.Translate(0, 0, 7);
		ps.enableEmission = true;
		ps.Emit(1);
	
		yield return new WaitForSeconds(ps.duration);
		ps.enableEmission = false;
	
		DestroyThisScript();
	}
	
	private void DestroyThisScript () {
		// Removes only this component; the grown ingredient stays.
		DestroyImmediate(this);
	}
}
