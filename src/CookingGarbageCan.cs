/*
 * Destroys any object whose collider enters this trigger.
 */
using UnityEngine;

public class CookingGarbageCan : MonoBehaviour {
	private void Start () {
	}
	
	private void Update () {
	}
	
	private void OnTriggerEnter (Collider other) {
		Destroy(other.gameObject);
	}
}
