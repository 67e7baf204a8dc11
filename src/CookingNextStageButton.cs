using UnityEngine;

/// <summary>
/// The "NextStageButton" of both cooking scenes. It is shown and clickable only once readied: in
/// the first scene by the first ingredient in the dough (a click loads the second scene, the recipe
/// living on through DontDestroyOnLoad), in the second by the first cookie on the tray (a click
/// starts the oven once).
/// </summary>
public class CookingNextStageButton : MonoBehaviour {

	// The code names no cooking scene; the second one is "Cooking2".
	const string SECOND_SCENE = "Cooking2";

	public int amountOfCookies;

	// Set while a dough piece is dragged; the oven does not start then.
	public bool cookieLock;

	// "" (not ready), "beforeOven" or "oven".
	string ready = "";

	void Awake(){

		ShowButton(false);

	}

	public void MakeReadyForBeforeOven(){

		ready = "beforeOven";

		ShowButton(true);

	}

	public void MakeReadyForOven(){

		ready = "oven";

		ShowButton(true);

	}

	void Update(){

		if(ready.Length == 0 || !Input.GetMouseButtonDown(0) || !IsHit()){

			return;

		}

		if(ready.Equals("beforeOven")){

			ready = "";

			// Marks the way between cooking scenes, so the back button keeps its first target
			// (CookingAdditionalBackButtonLogic).
			Settings.previousLevel = Application.loadedLevelName;

			Application.LoadLevel(SECOND_SCENE);

		}
		else if(!cookieLock){

			ready = "";

			ShowButton(false);

			Camera.main.gameObject.GetComponent<CookingPt2Main>().StartOven();

		}

	}

	bool IsHit(){

		RaycastHit[] hits = Physics.RaycastAll(Camera.main.ScreenPointToRay(Input.mousePosition), 1000);

		foreach(RaycastHit hit in hits){

			if(hit.collider.transform.IsChildOf(transform)){

				return true;

			}

		}

		return false;

	}

	void ShowButton(bool show){

		foreach(Renderer r in GetComponentsInChildren<Renderer>()){

			r.enabled = show;

		}

	}
}
