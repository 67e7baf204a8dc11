/*
 * A persistent present sprite that appears only in the scene named by location. The first visit
 * puts it at a random child of ChristmasPresentLocations, gives it a collider and subscribes it to
 * the input manager's mouse events, and a click reports it to PresentHunt.
 */
using UnityEngine;

public class ChristmasPresent : MonoBehaviour 
{
	public int receiverIndex;
	
	// What texture to use
	public string presentTextureName;
	
	public string location;
	
	private exSprite presentSprite;
	/// <summary>
	/// Set after the first visit, so a revisit keeps the position and does not add a second
	/// collider or subscription.
	/// </summary>
	private bool initiated;

	void Start () 
	{
		presentSprite = GetComponent<exSprite>();
		
		int displayIndex = presentSprite.atlas.GetIndexByName(presentTextureName);
		presentSprite.SetSprite(presentSprite.atlas, displayIndex, false);
		
		renderer.enabled = false;
		
		DontDestroyOnLoad(gameObject);
	}
	
	void OnLevelWasLoaded()
	{
		if(Application.loadedLevelName == location)
		{
			if(!initiated)
			{
				// Generate a new random position
				GameObject locations = GameObject.Find("ChristmasPresentLocations");
				
				if(locations != null)
				{
					// Integer Range excludes its upper bound, so with 5 children the index runs 0
					// to 4.
					int index = UnityEngine.Random.Range(0, locations.transform.childCount);
					Transform target = locations.transform.GetChild(index);
					
					transform.position = target.transform.position;
				}
				
				// Add collider and register input events
				gameObject.AddComponent<BoxCollider>();
				InputManager.Instance.ThrowMouseEvent+=new InputManager.MouseEventHandler(MouseInputHandler);
				
				initiated = true;
			}
			
			collider.enabled = true;
			renderer.enabled = true;
		}
		else
		{
			renderer.enabled = false;
		
			// Null until the first visit to location adds the BoxCollider.
			if(collider != null)
				collider.enabled = false;
		}
	}
	
	public void MouseInputHandler(GameObject triggeringObject, MouseEventType eventType, ButtonType buttonType, RaycastHit hit )
	{
		if(triggeringObject == gameObject && eventType==MouseEventType.IsClicked)
		{	
			print ("Clicked present!");
			collider.enabled = false;
			
			PresentHunt.instance.OnPresentFound(receiverIndex, this);
		
			transform.position = Vector3.zero;
		}
	}
	
	void OnDestroy()
	{
		InputManager.Instance.ThrowMouseEvent-= new InputManager.MouseEventHandler(MouseInputHandler);
	}
}
