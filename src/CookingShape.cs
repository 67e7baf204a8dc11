/*
 * Drives one cookie-cutter shape through three string states, chooseAble, choosen and doughDragg,
 * mirrored into the manager's shapes map so CanHavePermissionToInteract can see them. A chosen
 * shape stamps cookies when the tray is pressed, hands over to another shape or frosting bag when
 * one of those is pressed, or starts dragging a dough piece when the dough is pressed. Cookie
 * colliders are switched off around each raycast so rays reach the tray beneath them, and cookie
 * counts go into CookingNextStageButton.
 */
using UnityEngine;
using System.Collections;

public class CookingShape : MonoBehaviour
{
	private string state = "chooseAble";
	
	private GameObject myGameObject;
	private Transform myTransform;
	
	private Vector3 originalPosition;
	private Vector3 inputPosition;
	private CookingShapeManager csm;
	
	private GameObject tray;
	
	private bool clickLean;
	private GameObject doughPiece;
	private CookingNextStageButton cnsb;
	private bool touchlean = false;
	private Vector3 doughPosition;
	
	void Awake()
	{
		myGameObject = gameObject;
		myTransform = transform;
		tray = GameObject.Find("Tray").gameObject;
		csm = myTransform.parent.gameObject.GetComponent<CookingShapeManager>();
		originalPosition = myTransform.position;
		cnsb = GameObject.Find("NextStageButton").gameObject.GetComponent<CookingNextStageButton>();
	}
	
	void Start()
	{
		myGameObject.AddComponent<BoxCollider>();
	}
	
	void Update()
	{
		if (state.Equals("chooseAble"))
		{
			
			InputLogicChooseAble();
		}
		else if (state.Equals("doughDragg"))
		{
			InputLogicDoughDragg();
		}
		else 
		{
			InputLogicChoosen();
		}
	}
	
	private void InputLogicChooseAble()
	{
		if (Input.GetMouseButton(0))
		{
		
			if (Input.touches.Length == 0)
			{
				inputPosition = Input.mousePosition;
			}
			else
			{
				inputPosition = Input.touches[0].position;
			}
			
			
			RaycastHit hit;
			if (Physics.Raycast(Camera.main.ScreenPointToRay(inputPosition), out hit, 1000f))
			{
				// Passes only when every shape and frosting bag is chooseAble or notInUse; once
				// one shape is chosen, switching is handled by the chosen shape's own click logic
				// instead.
				if (hit.collider.transform.IsChildOf(myTransform) && csm.CanHavePermissionToInteract())
				{
					MakeChoosen();
					GoToChoosenShapePosition();
				}
			}
		}
	}
	
	private void TurnCookies(bool boolean)
	{
		foreach(GameObject cookie in csm.cookies)
		{
			cookie.GetComponentInChildren<Collider>().enabled = boolean;
		}
	}
	
	private void InputLogicChoosen()
	{
		if (Input.GetMouseButton(0))
		{
			// touchlean latches the press, so the raycast and its action happen once per press,
			// not on every held frame.
			if (!touchlean)
			{
			TurnCookies(false);
				
				if (Input.touches.Length == 0)
				{
					inputPosition = Input.mousePosition;
				}
				else
				{
					inputPosition = Input.touches[0].position;
				}
				
				RaycastHit hit;
				
				if (Physics.Raycast(Camera.main.ScreenPointToRay(inputPosition), out hit, 1000f))
				{
					if (hit.collider.transform.IsChildOf(myTransform.parent) && hit.collider.gameObject != myGameObject)
					{
						MakeChooseAble();
						hit.collider.gameObject.GetComponent<CookingShape>().MakeChoosen();
						hit.collider.gameObject.GetComponent<CookingShape>().GoToChoosenShapePosition();
						GoToOriginalposition();
					}
					else if (hit.collider.transform.IsChildOf(tray.transform))
					{
						// clickLean blocks a second stamp during one press, and at most 7 cookies
						// are made; the prefab name drops Shape from this object's name, so Shape3
						// loads Cooking/Shapes/Cookie03.
						if (!clickLean && csm.cookies.Count < 7)
						{
							csm.dough.GetComponent<CookingDough>().PlaySound(1, 1.1f);
							
							clickLean = true;
							csm.cookies.Add(Instantiate(Resources.Load("Cooking/Shapes/Cookie0" + myGameObject.name.Replace("Shape", string.Empty))as GameObject)as GameObject);
							CookingCookie cookie = csm.cookies[csm.cookies.Count - 1].gameObject.AddComponent<CookingCookie>();
							Vector3 vec = Camera.main.ScreenToWorldPoint(inputPosition);
							vec.z = cookie.transform.position.z;
							cookie.transform.position = vec;
							
							// Only the first cookie readies the button for the oven; later ones
							// just add to the count.
							if (cnsb.amountOfCookies == 0)
							{
								MakeNextStageButtonReadyForOven();
							}
							cnsb.amountOfCookies++;
						}
					}
					else if (hit.collider.transform.IsChildOf(csm.cfbm.transform))
					{
						MakeChooseAble();
						hit.collider.gameObject.GetComponent<CookingFrostingBag>().MakeChoosen();
						hit.collider.gameObject.GetComponent<CookingFrostingBag>().GoToChoosenShapePosition();
						GoToOriginalposition();
					}
					else if (hit.collider.transform.IsChildOf(csm.dough.transform))
					{
						MakeDoughDragg();
						csm.dough.GetComponent<CookingDough>().PlaySound(1, 1.1f);
					}
				}
				
				touchlean = true;
			}
			
			TurnCookies(true);
			// While the stamping press is held, the newest cookie grows and the dough shrinks each
			// frame through the manager.
			if (clickLean)
			{
				TurnCookies(false);
				Dough();	
				TurnCookies(true);
			}
		}
		else
		{
			if (touchlean)
			{
				touchlean = false;
			}
			
			if (clickLean)
			{
				clickLean = false;
				// Release finishes the stamp: the last cookie gets its dough effect and the dough
				// is resized to the cookie count.
				csm.DoughieEffectOnLastCookie();
				csm.SackDough();
			}
		}
	}
	private void InputLogicDoughDragg()
	{
		if (Input.GetMouseButton(0))
		{
			clickLean = true;
			
			if (Input.touches.Length == 0)
			{
				inputPosition = Input.mousePosition;
			}
			else
			{
				inputPosition = Input.touches[0].position;
			}
			
			doughPosition = inputPosition;
			Vector3 vec = Camera.main.ScreenToWorldPoint(doughPosition);
			// The piece follows the pointer at the camera's z plus 2, and cookieLock stays set for
			// the whole drag.
			vec.z = Camera.main.transform.position.z + 2f;
			doughPiece.transform.position = vec;
			
			cnsb.cookieLock = true;
		}
		else if (clickLean)
		{
			TurnCookies(false);
			
			RaycastHit hit;
			if (Physics.Raycast(Camera.main.ScreenPointToRay(inputPosition), out hit, 1000f))
			{
				if (hit.collider.transform.IsChildOf(tray.transform))
				{
					csm.cookies.Add(doughPiece);
					csm.DoughieEffectOnLastCookie();
					doughPiece.GetComponent<CookingCookie>().SetPositionDependentOnScale();
					Collider[] cols = doughPiece.GetComponentsInChildren<Collider>();
					foreach (Collider c in cols)
					{
						c.enabled = false;
					}
					
					if (cnsb.amountOfCookies == 0)
					{
						MakeNextStageButtonReadyForOven();
					}
					cnsb.amountOfCookies++;
					csm.dough.GetComponent<CookingDough>().PlaySound(1, 1.1f);
				}
				else
				{
					// DestroyImmediate, unlike Destroy, removes the component at once, so the null
					// check below already sees it gone and sends the piece back to the dough.
					DestroyImmediate(doughPiece.GetComponent<CookingCookie>());
				}
			}
			else
			{
			DestroyImmediate(doughPiece.GetComponent<CookingCookie>());
			}
			TurnCookies(true);
			
			clickLean = false;
			// A piece kept as a cookie stays in csm.cookies and is just forgotten here; a rejected
			// one gets a component that returns it to the dough.
			if (doughPiece.GetComponent<CookingCookie>() == null)
			{
				CookingDoughPieceReturnToDough temp = doughPiece.AddComponent<CookingDoughPieceReturnToDough>();
				temp.dough = csm.dough.transform;
				temp.csm = csm;
			}
			else
			{
				doughPiece = null;
			}
			MakeChoosen();
			cnsb.cookieLock = false;
		}
	}
	
	private void MakeNextStageButtonReadyForOven()
	{
		cnsb.MakeReadyForOven();
	}
	
	private void MakeDoughDragg()
	{
		state = "doughDragg";
		doughPiece = Instantiate(Resources.Load("Cooking/Shapes/Cookie0" + myGameObject.name.Replace("Shape", string.Empty))as GameObject)as GameObject;
		CookingCookie cookie = doughPiece.AddComponent<CookingCookie>();
		Collider[] cols = doughPiece.GetComponentsInChildren<Collider>();
		
		cookie.DoughieEffect();
		csm.PreSackDough();
		
		
		foreach (Collider c in cols)
		{
			c.enabled = false;
		}
	}
	
	//LOGIC
	public void SelectAsChoosen()
	{
		MakeChoosen();
		GoToChoosenShapePosition();
	}

	private void Dough()
	{
		csm.ShrinkDoughAndGrowCookie();
	}
	public void MakeChoosen()
	{
		
		StartCoroutine(EnableColliderNextFrame());
		state = "choosen";
		SendState();
	}
	private void MakeChooseAble()
	{
		myGameObject.GetComponent<Collider>().enabled = true;
		state = "chooseAble";
		SendState();
	}
	
	/// <summary>
	/// Turns this shape's collider off at the end of the frame, so once chosen the shape no longer
	/// catches rays; MakeChooseAble turns it back on.
	/// </summary>
	IEnumerator EnableColliderNextFrame()
	{
		yield return new WaitForEndOfFrame();
		myGameObject.GetComponent<Collider>().enabled = false;
	}
	
	
	public void GoToChoosenShapePosition()
	{
		// Shifts 100 units along local z first, then tweens over 0.35 s to the target's exact x, y
		// and z.
		myTransform.Translate(0f,0f,-100f);
		iTween.MoveTo(myGameObject, iTween.Hash("x", csm.choosenShapePosition.position.x, "y", csm.choosenShapePosition.position.y, "z", csm.choosenShapePosition.position.z, "time", 0.35f, "easetype", iTween.EaseType.easeInOutSine));
	}
	public void GoToOriginalposition()
	{
		myTransform.Translate(0f,0f,-100f);
		iTween.MoveTo(myGameObject, iTween.Hash("x", originalPosition.x, "y", originalPosition.y, "z", originalPosition.z, "time", 0.35f , "easetype",iTween.EaseType.easeInOutSine));
	}
	
	private void SendState()
	{
		// Overwrites or adds this shape's entry, so the map holds one current state per shape.
		csm.shapes[myGameObject] = state;
	}
}
