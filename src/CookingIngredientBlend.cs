/*
 * Pressing Space turns the child particle system's emission on for one full duration, then turns
 * it off again.
 */
using UnityEngine;
using System.Collections;

public class CookingIngredientBlend : MonoBehaviour {
	private ParticleSystem ps;

	private void Awake () {
		ps = gameObject.GetComponentInChildren<ParticleSystem>();
		// Emission stays off until the first Space press.
		ps.enableEmission = false;
	}

	private void Start () {
	}
	
	private void Update () {
		if (Input.GetKeyDown(KeyCode.Space)) {
			// A new press restarts the emission for a full duration.
			StopCoroutine("Bomb");
			StartCoroutine("Bomb");
		}
	}
	
	private IEnumerator Bomb () {
		ps.enableEmission = true;
	
		yield return new WaitForSeconds(ps.duration);
		ps.enableEmission = false;
	}
}
