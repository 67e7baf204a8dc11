using UnityEngine;
//
public class JuggleObject : MonoBehaviour
{
	//
	// Prefabs. 
	private GameObject shardPrefab;
	public GameObject juggleClickColliderPrefab;
	//
	// Components of instantiated gameobject.
	private Transform myTransform;
	private GameObject myGameObject;
	private Rigidbody myRigidbody;
	private bool clicked;
	//
	// Unique behavior variables for instances. 
	public float rotationalFactor;
	private float kineticTracker;
	private bool kineticDirection ;
	private Vector3 lastKineticPosition = Vector3.zero;
	private Vector3 currentKineticPosition = Vector3.up;
	//
	//
	// Script references and instances. 
	private JuggleMain jm;
	private GeneralSoundPlayer gsp;
	//
	//
	// References to other gameObjects or components, maybe? 
	private GameObject clickCollider;
	private bool clickAble = true;
	//
	private string lastTouchId = "outrageous";
	//
	private void Awake()
	{
		//
		// Setting the references to components that belogs (normally) to the gameobject. 
		myTransform = transform;
		myGameObject = gameObject;
		// Cached once here; every later tap and collision goes through these references rather
		// than looking them up per frame.
		myRigidbody = myGameObject.rigidbody;
		jm = Camera.main.gameObject.GetComponent<JuggleMain>();
		gsp = jm.gameObject.GetComponent<GeneralSoundPlayer>();
		// Done in Awake so the click collider exists before any Update can raycast against it.
		CreateClickCollider();
	}
	//
	private GameObject FindShardsAndMakeEmNotRender()
	{
		//
		// Find shards as figur. 
		GameObject shardsInGame = myTransform.FindChild("Shards").gameObject;
		// Renderers are hidden, not removed, so the shards stay inside the object and travel with
		// it until it breaks.
		Renderer[] shardsInGameRenderers = shardsInGame.GetComponentsInChildren<Renderer>();
		// 
		foreach(Renderer sR in shardsInGameRenderers)
		{
			sR.enabled = false;
		}
		return shardsInGame;
	}
	//  
	private void Start()
	{
		//
		// Things to do at start at future. 
		jm.AddToJuggleObjectHistory(myGameObject); // Should work like the was last requirement.
		// The "Shards" child is kept as the template that Explode detaches and throws apart.
		shardPrefab = FindShardsAndMakeEmNotRender();
	}
	//
	private void CreateClickCollider()
	{
		//
		clickCollider =(GameObject)Instantiate(juggleClickColliderPrefab);
		// The click collider is a separate object, so OnDestroy has to destroy it along with this
		// one.
		clickCollider.GetComponent<JuggleClickCollider>().juggleObject = myTransform;
	}
	//
	private void Update()
	{
		/// <summary>
		/// KLICK KLICK BANG BANG.
		/// KOLLA FÖRST OM GAMEOVER? 
		/// </summary>
		/// 
		TrackKinetics();
		//
		if(clickAble)
		{
			//			//
			if(Camera.main.gameObject.GetComponent<JuggleMain>().gameOver)
			{
				// Input for this frame is still handled; clicks only stop from the next frame on.
				clickAble = false;
			}
			//
			if(Input.touches.Length == 0) // MOUSE
			{
				//
				if(Input.GetMouseButton(0))
				{
					RaycastHit clickHit; 
					//
					if(!clicked)
					{
						//		
						if(Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out clickHit, 1000))
						{
							//
							// When a gameobject with'e collider (clickcollider relative) is clicked, then it's true or false. 
							if(clickHit.collider.gameObject == clickCollider)
							{
								//
								LoungeUpWards(Input.mousePosition);
								// Set only on a hit, so holding the button down gives one push
								// until it is released.
								jm.AddToClickCounter();
								//
								clicked = true;
							}
						}					
					}
				}
				//
				else
				{
					if(clicked)
					{
						clicked = false;
						// Reset together with the mouse flag because touch and mouse share the
						// same "clicked" state.
						lastTouchId = "outrageous";
					}
				}
			}
			//
			else // TOUCHSCREEN // Really ugly code. 
			{
				// Nothing in the touch branch clears "clicked", so after one touch push, further
				// taps are ignored unless the mouse branch runs again.
				if(!clicked)
				{
					RaycastHit clickHit; 
					//
					for(int i = 0; i < Input.touches.Length; i++)
					{
						//
						if(i < 2)
						{
							// Only the first two touches are tested.
							if(Physics.Raycast(Camera.main.ScreenPointToRay(Input.touches[i].position), out clickHit, 1000))
							{
								//
								// When a gameobject with'e collider (clickcollider relative) is clicked, then it's true or false. 
								if(clickHit.collider.gameObject == clickCollider && !(lastTouchId.Equals("" + Input.touches[i].fingerId))) // Can't og the same one, twice. In a row, dude!
								{
									//
									lastTouchId = "" + Input.touches[i].fingerId;
									//
									//
									LoungeUpWards(Input.touches[i].position);
									jm.AddToClickCounter();
									//
									clicked = true;
									// Stops after the first hit so one frame never pushes the
									// object twice.
									break; // FULHAX.
								}							
							}
						}
					}
				}
			}
		}
		//
		//
		myTransform.Rotate(0,0,rotationalFactor * Time.smoothDeltaTime);
		//
		lastKineticPosition = currentKineticPosition;
	}
	//
	private void TrackKinetics()
	{
		//
		if(kineticTracker < myTransform.position.y)
		{
			// false means the object rose since last frame, true means it fell or stayed level.
			kineticDirection = false;
		}
		else
		{
			kineticDirection = true;
		}
		//
		kineticTracker = myTransform.position.y;
	}
	//
	private void LoungeUpWards(Vector3 iPos)
	{
		//
		currentKineticPosition = myTransform.position;
		// Compares distances from the world origin, not heights. Example: last 100, current 150
		// gives -50, which takes the full-force branch.
		float kineticPositionValueDifference = lastKineticPosition.magnitude - currentKineticPosition.magnitude;
		//
		if(kineticDirection)
		{
			// 
			myRigidbody.AddForce(RotationalSpin(iPos) * 525000);
		}
		else if(kineticPositionValueDifference < 0) // More unstable movement, the closer the objects is to the center of kineticness.
		{
			//
			myRigidbody.AddForce(RotationalSpin(iPos) * 525000);
		}
		else
		{
			///
			kineticPositionValueDifference *= 0.01f;
			// Scales the force by 1 + diff/100. Example: diff 30 gives 1.3 times 400000.
			kineticPositionValueDifference++;
			///
			myRigidbody.AddForce(RotationalSpin(iPos) * 400000 * kineticPositionValueDifference);
		}
		// Called again only for its side effect, so each push adds the tap offset to the spin
		// twice.
		RotationalSpin(iPos);
	}
	//
	private Vector3 RotationalSpin(Vector3 iPos)
	{
		// The world x of the tap, then its distance right of the piece.
		float tapOffsetX = Camera.main.ScreenToWorldPoint(iPos).x;
		tapOffsetX = tapOffsetX - myTransform.position.x;
		// Tapping right of centre adds positive spin, which Update applies every frame.
		rotationalFactor = rotationalFactor + tapOffsetX;
		tapOffsetX *=-1;
		// Example: a tap 50 units right gives a sideways push of -0.5 against an upward push of 1.
		tapOffsetX *= 0.01f;
		//
		return new Vector3(tapOffsetX,1,0);
	}
	//
	private void OnCollisionEnter(Collision col)
	{
		//
		if(col.collider.name.Contains("Floor"))
		{
			// Name match only, so any collider whose name contains "Floor" breaks the object.
			Explode();
		}
		else if(col.collider.gameObject.GetComponent<JuggleObject>()!=null)
		{
			gsp.Play(SFX.GetSFX("UnlocalizedSounds/Effects/Vas_krock"), 1, UnityEngine.Random.Range(0.8f,1.1f));
		}
		else if(col.collider.gameObject.name.Contains("Wall"))
		{
			gsp.Play(SFX.GetSFX("UnlocalizedSounds/Effects/Vas_krock_2"), 1, UnityEngine.Random.Range(0.9f,1.1f));
		}
	}
	//
	private void Explode() // Lolade med positioner XDD
	{
		//
		SetupExplosionPart();
		// After game over, the object still breaks and makes sound but scores nothing.
		if(clickAble) // JUST DONT let the user destroy things when the game is over. PLS.
		{
			jm.IndicateThisGameObjectDestroy(myTransform.position, myGameObject);
		}
		//
		int randomNr = UnityEngine.Random.Range(0,5);
		//
		if(randomNr==0)
		{
			gsp.Play(SFX.GetSFX("UnlocalizedSounds/Effects/Vas1"), 1, 1);
		}
		else if(randomNr==1)
		{
			gsp.Play(SFX.GetSFX("UnlocalizedSounds/Effects/Vas2"), 1, 1);
		}
		else if(randomNr==2)
		{
			gsp.Play(SFX.GetSFX("UnlocalizedSounds/Effects/Vas3"), 1, 1);
		}
		else
		{
			gsp.Play(SFX.GetSFX("UnlocalizedSounds/Effects/Vas4"), 1, 1);
		}
		// Destroying the object triggers OnDestroy, which scares HerrN and removes the click
		// collider.
		Destroy(myGameObject);
	}
	//
	private void SetupExplosionPart()
	{
		//
		shardPrefab.transform.parent = null;
		//
		for(int i = 0; i < shardPrefab.transform.GetChildCount(); i++)
		{
			// Shard children must be named "1", "2" and so on in order, or FindChild returns null.
			GameObject shard = shardPrefab.transform.FindChild("" + (i+1)).gameObject;
			//
			shard.transform.localScale = shard.transform.localScale * 0.8f;
			//
			shard.AddComponent<JuggleShard>();
			//
			//
			shard.transform.position = myTransform.position;
			// Depth is randomised from -60 to +180 around the object, which spreads the shards
			// before their Z is frozen.
			Vector3 iPos = new Vector3(myTransform.position.x, myTransform.position.y, Random.Range(myTransform.position.z-60, myTransform.position.z+180));
			shard.transform.position = iPos;
			//
			float desirePower = 150000;
			Rigidbody shardRigidbody = shard.GetComponent<Rigidbody>();
			//
			if(i == 0)
			{
				shardRigidbody.AddForce(Random.Range(-10000f,10000f),desirePower,0);
			}
			else if(i == 2)
			{
				shardRigidbody.AddForce(-desirePower,desirePower,0);
			}
			else if(i == 3)
			{
				shardRigidbody.AddForce(desirePower,desirePower,0);
			}
			else if(i == 4)
			{
				shardRigidbody.AddForce(-desirePower,-desirePower,0);
			}
			else
			{
				// Covers index 1 and every index above 4.
				shardRigidbody.AddForce(desirePower,-desirePower,0);
			}
		}
	}
	//
	private void OnDestroy()
	{
		//
		/// <summary>
		/// Animera med HerrN? 
		/// </summary>
		// 
		GameObject herrn = GameObject.Find("HerrN");
		// 
		if(herrn != null)
		{
			herrn.GetComponent<JuggleHerrN>().PlayScared();
		}
		//
		Destroy(clickCollider);
	}
}
