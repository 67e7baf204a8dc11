/*
 * A button that starts hidden, grows in when AnimateShow is called, and when pressed shrinks away
 * and then reloads the current level. Update polls the left mouse button, and TryClicked casts a
 * ray from myCamera through the first newly begun touch, or through the mouse position when there
 * are no touches. The ray must hit this object's own collider.
 */
using UnityEngine;

public class A0016_ReplayButton : MonoBehaviour
{
	private float originalX;
	private float originalY;
	public Camera myCamera;
	
	private bool isEnabled;
	
	
	protected virtual void Awake()
	{
		// These are stored before Disable runs so that AnimateShow can grow the button back to its
		// scene-set size after zeroing it.
		originalX = transform.localScale.x;
		originalY = transform.localScale.y;
		// Turning off the renderer and the collider makes the button both invisible and unhittable
		// by the raycasts until Enable is called.
		Disable();
	}
	
	
	void Start()
	{
		Disable();
	}

	
	// Update is called once per frame
	void Update () 
	{		
		// This is true on every frame the button is held, not only the first, so TryClicked runs
		// repeatedly during a press.
		if( Input.GetMouseButton(0) )
		{
			TryClicked();
		}
	}
	
	
	protected virtual void TryClicked()
	{
		if( Input.touches.Length > 0)
		{
			
			for( int i = 0; i < Input.touches.Length; i++ )
			{
				// Only touches in the Began phase count, so a resting finger does not trigger
				// again.
				if( Input.touches[i].phase == TouchPhase.Began )
				{	
					RaycastHit hit;
					// The ray reaches at most 1000 units.
					if (Physics.Raycast(myCamera.ScreenPointToRay( Input.touches[i].position ), out hit, 1000))
					{
			            if (hit.collider != null && gameObject == hit.collider.gameObject)
			            {				
			                Clicked();
							break;
			            }
			        } 
				}
			}
		}
		else
		{
			RaycastHit hit;
			if (Physics.Raycast(myCamera.ScreenPointToRay( Input.mousePosition ), out hit, 1000))
			{
	            if (hit.collider != null && gameObject == hit.collider.gameObject)
	            {				
	                Clicked();
	            }
	        } 
		}		
	}
	
	
	void Clicked()
	{	
		AnimateHide(0);
	}
	
	
	protected void AnimateClicked()
	{	
		iTween.PunchScale(gameObject, iTween.Hash("amount", new Vector3(-0.5f,-0.5f,-0.5f), "time", 0.5f));
	}
	
	
	public void AnimateShow(float _delay = 0)
	{
		Enable();
		// Only x and y start from zero; z is kept, and the tween restores x and y over 2 s after
		// _delay.
		transform.localScale = new Vector3(0, 0, transform.localScale.z);
		iTween.ScaleTo( gameObject, iTween.Hash("x", originalX, "y", originalY, "delay", _delay, "time", 2.0f, "easetype", iTween.EaseType.easeOutElastic));
	}
	
	
	public void AnimateHide(float _delay = 0)
	{
		isEnabled = false;
		// After the delay and the 0.5 s shrink, iTween sends "Replay" by name to this object, which
		// reloads the current level.
		iTween.ScaleTo( gameObject, iTween.Hash("x", 0, "y", 0, "delay", _delay, "time", 0.5f, "easetype", iTween.EaseType.easeInBack, "oncomplete", "Replay"));
	}
	
	
	public void Enable()
	{
		isEnabled = true;
		renderer.enabled = true;
		gameObject.GetComponent<Collider>().enabled = true;
	}
	
	public void Disable()
	{
		isEnabled = false;
		renderer.enabled = false;
		gameObject.GetComponent<Collider>().enabled = false;
	}
	
	public void Replay()
	{
		Application.LoadLevel (Application.loadedLevel);
	}
}
