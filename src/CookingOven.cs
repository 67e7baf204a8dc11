using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Added to the main camera by CookingPt2Main.StartOven. Shows the oven scene, lets the cookies on
/// the tray rise, pops their toppings in one by one, sends them off the top of the screen and then
/// removes itself.
/// </summary>
public class CookingOven : MonoBehaviour {

	// The longest the cookies may rise; Grow stops by itself once they reach their size.
	const float GROW_TIME_CAP = 3f;

	const float TOPPING_PACE = 0.3f;

	// The first cookie leaves after 1 s, each next one 0.25 s later.
	const float FIRST_DELAY = 1f;

	const float DELAY_STEP = 0.25f;

	void Start(){

		StartCoroutine(Bake());

	}

	IEnumerator Bake(){

		foreach(Renderer r in GameObject.Find("OvenSceneBg").GetComponentsInChildren<Renderer>()){

			r.enabled = true;

		}

		// The oven takes the tray's cookies; later ones are left for the next bake.
		CookingShapeManager csm = (CookingShapeManager)FindObjectOfType(typeof(CookingShapeManager));

		List<CookingCookie> cookies = new List<CookingCookie>();

		foreach(GameObject go in csm.cookies){

			cookies.Add(go.GetComponent<CookingCookie>());

		}

		csm.cookies.Clear();

		bool growing = true;

		float grownFor = 0;

		while(growing && grownFor < GROW_TIME_CAP){

			growing = false;

			foreach(CookingCookie c in cookies){

				if(c.Grow()){

					growing = true;

				}

			}

			grownFor += Time.deltaTime;

			yield return null;

		}

		foreach(CookingCookie c in cookies){

			c.GrowIngredients();

		}

		bool toppings = true;

		while(toppings){

			toppings = false;

			foreach(CookingCookie c in cookies){

				CookingIngredientGrow[] cigs = c.GetComponentsInChildren<CookingIngredientGrow>();

				// A Gunpowder topping keeps its CookingIngredientGrow until its explosion ends: it has
				// popped in (renderer on), so it is waited out rather than grown again.
				if(cigs.Length != 0 && cigs[0].renderer.enabled){

					toppings = true;

				}
				else if(c.FindIngredientAndGrowIt()){

					toppings = true;

				}

			}

			if(toppings){

				yield return new WaitForSeconds(TOPPING_PACE);

			}

		}

		// The code names no target: each cookie flies straight up to the top edge of the screen.
		float delay = FIRST_DELAY;

		foreach(CookingCookie c in cookies){

			Vector3 pos = c.transform.position;

			c.MoveToHere(new Vector3(pos.x, General.GetScrNorthPoint(), pos.z), delay);

			delay += DELAY_STEP;

		}

		// MoveToHere flies for 0.85 s and the cookie goes 0.2 s after it lands.
		yield return new WaitForSeconds(delay + 0.85f + 0.2f);

		// The count follows the cookies placed during the bake; one readies the button for the next
		// bake, as a new cookie does later, without the intro lines.
		CookingNextStageButton cnsb = GameObject.Find("NextStageButton").GetComponent<CookingNextStageButton>();

		cnsb.amountOfCookies = csm.cookies.Count;

		if(cnsb.amountOfCookies != 0){

			cnsb.MakeReadyForOven();

		}

		CookingMain.SAYINTRO = false;

		Destroy(this);

	}
}
