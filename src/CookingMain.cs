using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sits on the main camera of the first cooking scene. The ingredients register their state here,
/// ask for the spot above the bowl and for permission to be picked, and are replaced by a fresh
/// uncut copy at home once cut.
/// </summary>
public class CookingMain : MonoBehaviour {

	// True until a bake has finished (CookingOven); the back button sets it again.
	public static bool SAYINTRO = true;

	public Dictionary<GameObject, string> ingredients = new Dictionary<GameObject, string>();

	Transform bowlIngridientPosition;

	// One inactive uncut copy of every ingredient, at its home pose, by name.
	Dictionary<string, GameObject> templates = new Dictionary<string, GameObject>();

	void Awake(){

		// The spot above the bowl is a scene object named "BowlIngridientPosition" (the code names none).
		bowlIngridientPosition = GameObject.Find("BowlIngridientPosition").transform;

		// Copied before the ingredients' Start adds their colliders, so a copy is as the scene placed it.
		foreach(Object o in FindObjectsOfType(typeof(CookingIngredientCutting))){

			GameObject original = ((CookingIngredientCutting)o).gameObject;

			GameObject copy = (GameObject)Instantiate(original, original.transform.position, original.transform.rotation);

			copy.SetActiveRecursively(false);

			templates[original.name] = copy;

		}

	}

	public Transform GetBowlIngridientPosition(){

		return bowlIngridientPosition;

	}

	/// <summary>
	/// Only while no ingredient is chosen or on its way may another be picked.
	/// </summary>
	public bool CanHavePermissionToInteract(){

		foreach(KeyValuePair<GameObject, string> kvp in ingredients){

			if(!kvp.Value.Equals("chooseAble")){

				return false;

			}

		}

		return true;

	}

	public void InstantiateIngredient(string name, Color c){

		GameObject go = (GameObject)Instantiate(templates[name], templates[name].transform.position, templates[name].transform.rotation);

		// The name is the recipe key, so the "(Clone)" suffix must go.
		go.name = name;

		go.GetComponent<CookingIngredientCutting>().iColor = c;

		go.SetActiveRecursively(true);

	}
}
