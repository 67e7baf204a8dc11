using UnityEngine;
using System.Collections;

/// <summary>
/// Runs the tea party: Pippi greets, the cover opens over the plate of treats, and the player drags
/// cups, pots and treats with the mouse. Pots pour into the cup under their spout; a cup or treat
/// let go over a guest is drunk or eaten; anything else slides back home.
/// </summary>
public class TeaPartyController : MonoBehaviour {
	// child names of a cup
	public const string
		CUP_CONTAINER_NAME = "CupContainer",
		CUP_FULL_NAME = "CupFull";
	// the name of the pot holding coffee (any other pot holds lemonade)
	public const string COFFEE_POT = "CoffeePot";
	// sprite animations of the cups and pots
	public const string
		CONTENT_LEMONADE_ANIMATION = "ContentLemonade",
		FULL_COFFEE_ANIMATION = "FullCoffee",
		FULL_LEMONADE_ANIMATION = "FullLemonade",
		COFFEE_POT_POURING_ANIMATION = "CoffeePotPouring",
		COFFEE_POT_POURING_LIQUID_ANIMATION = "CoffeePotPouringLiquid",
		LEMONADE_JUG_POURING_ANIMATION = "LemonadeJugPouring",
		LEMONADE_JUG_POURING_LIQUID_ANIMATION = "LemonadeJugPouringLiquid";
	
	public TP_Pippi pippi;
	public GameObject cover;
	public Transform plate;
	
	int plateContentCount;
	bool coverIsOpen;
	Grabby heldGrabby;
	
	void Start() {
		FillPlate();
		pippi.StartIntro(this);
	}
	
	/// <summary>
	/// Gives every treat on the plate its taste values: a cookie from its recipe, candy and pancakes
	/// from what they are.
	/// </summary>
	void FillPlate() {
		foreach (BakeryGrabby treat in plate.GetComponentsInChildren<BakeryGrabby>()) {
			CookieData cookieData = treat.GetComponent<CookieData>();
			if (cookieData != null) {
				treat.SetRecepie(cookieData._data);
			} else if (treat.GetComponent<InventoryItem>().data is CandyData) {
				treat.ProduceFakeRecepieForCandy();
			} else {
				// Neither a cookie nor candy: a pancake, judged by its sprite.
				treat.ProduceFakeRecepieForPancake();
			}
			plateContentCount++;
		}
	}
	
	void Update() {
		GenericTouch touch = new GenericTouch();
		touch.position = Input.mousePosition;
		if (Input.GetMouseButtonDown(0)) {
			Press(touch);
		} else if (Input.GetMouseButton(0) && heldGrabby != null) {
			// Every frame the button is held, as a finger that keeps moving.
			Move(touch);
		}
		if (Input.GetMouseButtonUp(0) && heldGrabby != null) {
			Release(touch);
		}
	}
	
	void Press(GenericTouch touch) {
		Grabby grabby = FindUnder<Grabby>(Camera.main.ScreenPointToRay(touch.position));
		// Treats stay out of reach under the cover until it opens.
		if (grabby == null || (grabby is BakeryGrabby && !coverIsOpen))
			return;
		if (grabby.GrabObject(touch) != null)
			heldGrabby = grabby;
	}
	
	void Move(GenericTouch touch) {
		if (heldGrabby is PouringGrabby) {
			PouringGrabby pot = (PouringGrabby)heldGrabby;
			Vector3 pourPoint = pot.GetTouchPointWithPourPointOffsetAsWorldPoint(touch);
			ContainerGrabby cup = FindUnder<ContainerGrabby>(new Ray(pourPoint, Vector3.forward));
			if (cup != null) {
				pot.StartPouring(cup.gameObject, touch);
			} else {
				pot.StopPouring();
				pot.MoveWithTouchOffset(touch);
			}
		} else {
			heldGrabby.MoveWithTouchOffset(touch);
		}
	}
	
	/// <summary>
	/// A cup is offered as a drink and anything else as food to the guest under the finger. Then the
	/// item is let go: one taken by the guest is Inactive and stays, any other slides back.
	/// </summary>
	void Release(GenericTouch touch) {
		Consumer consumer = FindUnder<Consumer>(Camera.main.ScreenPointToRay(touch.position));
		// Guests take nothing before the cover opens: Pippi stops speaking when offered anything,
		// and her greeting is what opens the cover.
		if (consumer != null && coverIsOpen) {
			if (heldGrabby is ContainerGrabby)
				consumer.Drink((ContainerGrabby)heldGrabby);
			else
				consumer.Eat(heldGrabby, this);
		}
		heldGrabby.ReleaseObject();
		heldGrabby = null;
	}
	
	/// <summary>
	/// The first collider along the ray whose object carries a T; the held item itself lies in front,
	/// so every hit is looked at.
	/// </summary>
	static T FindUnder<T>(Ray ray) where T : Component {
		foreach (RaycastHit hit in Physics.RaycastAll(ray)) {
			T found = hit.collider.gameObject.GetComponent<T>();
			if (found != null)
				return found;
		}
		return null;
	}
	
	/// <summary>
	/// Treats become reachable at once; the cover fades out over 1 s (the default greeting opens it
	/// one second before its end) and Pippi then tells the player what to do.
	/// </summary>
	public void OpenCover() {
		coverIsOpen = true;
		iTween.FadeTo(cover, iTween.Hash("alpha", 0f, "time", 1f, "oncomplete", "CoverOpened", "oncompletetarget", gameObject));
	}
	
	void CoverOpened() {
		pippi.StartIntructing();
	}
	
	/// <summary>
	/// A treat has been eaten: it leaves the plate, and Pippi remarks on an empty plate.
	/// </summary>
	public void ReducePlateContentCount(BakeryGrabby grabby) {
		plateContentCount--;
		Destroy(grabby._gameObject);
		if (plateContentCount == 0)
			pippi.StartEmptyPlateSpeech();
	}
}
