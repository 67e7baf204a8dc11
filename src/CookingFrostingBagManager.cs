/*
 * Adds a CookingFrostingBag component to each child except the one named FrostingEmitter. It also
 * decides whether the player may interact, based on the states of the frosting bags and the shapes
 * held by csm.
 */
using UnityEngine;
using System.Collections.Generic;

public class CookingFrostingBagManager : MonoBehaviour {
	private Transform mytransform;
	public Dictionary<GameObject, string> frostingBags;
	public Transform choosenShapePosition;
	public CookingShapeManager csm;

	private void Awake () {
		mytransform = transform;
		frostingBags = new Dictionary<GameObject, string>();
		// Find returns null when no object named ChoosenShapePosition exists, so Awake throws
		// without one in the scene.
		choosenShapePosition = GameObject.Find("ChoosenShapePosition").transform;
		AddFrostingBagScripts();
	}
	
	private void AddFrostingBagScripts () {
		for (var i = 0; i < mytransform.GetChildCount(); i++) {
			if (mytransform.GetChild(i).gameObject.name.Equals("FrostingEmitter")) {
				continue;
			}
		
			mytransform.GetChild(i).gameObject.AddComponent<CookingFrostingBag>();
		}
	}

	/// <summary>
	/// Returns true only if every entry in frostingBags and csm.shapes is "chooseAble" or
	/// "notInUse". Empty dictionaries give true, and csm must be assigned first.
	/// </summary>
	public bool CanHavePermissionToInteract () {
		var canInteract = true;
		foreach(KeyValuePair<GameObject, string> entry in frostingBags) {
			if (!entry.Value.Equals("chooseAble") && !entry.Value.Equals("notInUse")) {
				canInteract = false;
			}
		}
		
		foreach(KeyValuePair<GameObject, string> entry in csm.shapes) {
			if (!entry.Value.Equals("chooseAble") && !entry.Value.Equals("notInUse")) {
				canInteract = false;
			}
		}
	
		return canInteract;
	}

	private void Update () {
	}
}
