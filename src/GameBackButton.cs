using UnityEngine;

/// <summary>
/// The "GameBackButton" of the cooking scenes (its A0016_Transition does the leaving). It remembers
/// that it has been clicked, so others can ask afterwards.
/// </summary>
public class GameBackButton : MonoBehaviour {

	bool clicked;

	void Update(){

		if(Input.GetMouseButtonDown(0)){

			RaycastHit hit;

			if(Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 1000) && hit.collider.gameObject == gameObject){

				clicked = true;

			}

		}

	}

	public bool HasBeenClicked(){

		return clicked;

	}
}
