/*
 * Starts a scene change when this object is clicked or when Transit is called with force. The
 * target is stored in Settings, the transition effect plays, the screen fades out and then the
 * intermediate "Transit" scene loads. The shared Settings.transitionInProgress flag blocks
 * overlapping transitions, and OnDestroy clears it.
 */
using System.Collections;
using UnityEngine;

public class A0016_Transition : MonoBehaviour
{
	public string gotoScene;
	public Camera myCamera;

	private TransitionEffect effect;

	// Use this for initialization
	void Start ()
	{
		effect = GetComponent<TransitionEffect>();
	}

	private bool clicklean;

	public void Transit(bool forceTransit = false)
    {
        // A transition already in progress always blocks. Otherwise forceTransit bypasses the
        // transitOnClick switch.
        if (!Settings.transitionInProgress && transitOnClick || !Settings.transitionInProgress && forceTransit)
        {

            if (gotoScene != string.Empty && gotoScene != null)
            {
                Settings.transitionInProgress = true;
                // The scene named here is not loaded directly; it is passed on through
                // Settings.nextLevel.
                Settings.nextLevel = gotoScene;
                Settings.previousLevel = Application.loadedLevelName;

                // The last visited room is updated only when the scene being left is a room.
                if (Settings.CurrentLevelIsRoom())
                    Settings.SetLastVisitedRoom(Application.loadedLevelName);

                if (effect != null)
                {
                    effect.PlayEffects();
                    Debug.Log("effect");
                }
                
                StartCoroutine(FadeAndLoad());

            }
        }                                      
    }

    bool transitOnClick = true;

    public void TransitOnClick(bool enable)
    {
        transitOnClick = enable;
    }

	void Update ()
	{
		if(Input.GetMouseButton(0))
		{
			// clicklean makes only the first frame of a press raycast, so holding the button
			// cannot trigger Transit repeatedly.
			if(!clicklean)
			{
				clicklean = true;
			
				RaycastHit hit;
				if(Physics.Raycast(myCamera.ScreenPointToRay(Input.mousePosition), out hit, 1000))
				{
					if(hit.collider.gameObject==gameObject)
                    {
						Transit();
                    }
				}
			}
		}
		else
		{
			if(clicklean)
				clicklean = false;
		}	
	}
	
	public void MouseInputHandler(GameObject triggeringObject, MouseEventType eventType, ButtonType buttonType,RaycastHit hit)
	{
		if(triggeringObject == gameObject)
		{
			if(eventType == MouseEventType.IsClicked)
			{
				Transit();
			}
		}
	}
	
	private IEnumerator FadeAndLoad()
	{
		if(Fade.Instance!=null)
		{
			Fade.Instance.FadeOut();
			// The load waits for the fade duration; without a Fade instance it waits one frame.
			yield return new WaitForSeconds(Settings.fadeOutTime);
		}
		else	
		{
			yield return null;
		}
		
		Application.LoadLevel("Transit");
	}
	
	void OnDestroy()
	{
		// Loading the next scene destroys this object, which releases the flag for the next
		// transition.
		Settings.transitionInProgress = false;
		
	}
}
