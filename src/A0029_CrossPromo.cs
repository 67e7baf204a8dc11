using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class A0029_CrossPromo : MonoBehaviour
{
	private GameObject _gameObject;
    private string appName = "A0038_vvk";
    public bool autoactivate = true;	
	
	// The image
	private Texture2D iconTexture;
    private string iconBaseURL = "http://xp.promo.example/icon?app=";
	
	// The url
	private string pageBaseURL = "http://xp.promo.example/?app=";

	private string platform = string.Empty;


    private  string activeScene;
    private bool contentLoaded;



    private DateTime nextDownloadTime;

	private Vector3 _beganTouchPosition = Vector3.zero;

	
	/// <summary>
	/// Flag that determines if the button should do any clicking logic.
	/// </summary>
	/// <remarks>
	/// This is used because an animation plays and logic is paused on Mousedown.
	/// </remarks>
	private bool clickLock;
	
	private static A0029_CrossPromo instance = null;
	
	
    private void Start()
    {		
		// As a singelton, we want to destroy the parent....
		if(instance != null) Destroy(transform.parent.gameObject);
			
		// ... but keep the gameObject _gameObject, which is the actual cross promo button. 
		else
		{
			instance = this;

		#if UNITY_ANDROID
		    platform = "_android";
		#elif UNITY_IPHONE
		    platform = "_iphone";
		#endif
		
		    //Make the object not die on loading of new levels.
			DontDestroyOnLoad(transform.parent.gameObject);

			activeScene = Application.loadedLevelName;

			AutoPlace();

			if (autoactivate)
			{
				Activate();
			}
		}
		
		// always update this so that it references 
		// the actual cross promo button and not the parent
		_gameObject = gameObject;
    }

    private void OnLevelWasLoaded()
    {
        if (autoactivate && Application.loadedLevelName == activeScene)
        {
            Activate();
        }
        else
        {
            Deactivate();
        }
    }

	#region Mouse and Touch
	
	/// <summary>
	/// Handles all touch logic for objects that where touched.
	/// </summary>
	/// <param name="triggeringObject">The GameObject that initiated the TouchEvent.</param>
	/// <param name="eventType">Mouse event type passed on from the input manager.</param>
	/// <param name="buttonType">Type of button this event came from.</param>
	/// <param name="hit">RaycastHit from the used Ray.</param>
	private void MouseLogic(GameObject triggeringObject, MouseEventType eventType, ButtonType buttonType, RaycastHit hit)
	{
        if (gameObject != triggeringObject)
            return;
      
		if (eventType == MouseEventType.IsClicked && !clickLock)
        {
			StartCoroutine(ShowCrossPromoPage());
        }
	}
	#endregion Mouse and Touch

    public  void Activate()
    {
        if (UpdateButton())
        {
            StartCoroutine(LoadIcon());
        }
        else if (contentLoaded && iconTexture != null)
        {
            InputManager.Instance.ThrowMouseEvent += MouseLogic;
            renderer.enabled = true;
            collider.enabled = true;

            if (animation != null)
            {
                animation.Play();
            }
        }
    }

    public void Deactivate()
    {
        InputManager.Instance.ThrowMouseEvent -= MouseLogic;
        
		// Reset the touch to keep it from looping.
		_beganTouchPosition = Vector3.zero;
        renderer.enabled = false;
        collider.enabled = false;
    }

	/// <summary>
	/// Shows the cross promo page.
	/// </summary>
	/// <returns>
	/// When waiting for animations to stop or completion of playing audio. 
	/// </returns>
	/// <remarks>
	///  The page is only opened after the sound and the parent's animation have completed.
	/// </remarks>
	private IEnumerator ShowCrossPromoPage()
	{
		clickLock = true;
		float waitTime = 0;
		
		if ((this.audio != null) && (this.audio.clip != null))
		{	
			waitTime = this.audio.clip.length;
			this.audio.Play();
		}
		
		if ((this.transform.parent.animation != null) && (this.transform.parent.animation.clip != null))
		{
			if (this.transform.parent.animation.clip.length > waitTime)
			{
				 waitTime = this.transform.parent.animation.clip.length;
			}
			this.transform.parent.animation.Play();
		}
		
		
		if (waitTime > 0)
		{
			yield return new WaitForSeconds(waitTime);
		}
		else
		{
			yield return null;
		}
		
		clickLock = false;

		string url = null;
		
		
		if (GameController.HasConnection())
		{
			url = pageBaseURL + appName + platform;

            InlineWebViewHelper iwh = gameObject.AddComponent<InlineWebViewHelper>();
            iwh.url = url;
		}
	}

	private IEnumerator LoadIcon()
	{	
		string url = iconBaseURL + appName + platform;
		WWW wwwIcon = new WWW(url);
		yield return wwwIcon;
		print(url);
		
		if (wwwIcon.error == null)
		{
			if (wwwIcon.texture != null)
			{
				iconTexture = wwwIcon.texture;
				contentLoaded = true;
				
				// Only get a new ad every day. That keeps the GPRS traffic down (plus, it's not that smart to keep changing your app-art).
				nextDownloadTime = DateTime.Now;
				nextDownloadTime = nextDownloadTime.AddDays(1);

				renderer.material.mainTexture = iconTexture;
				
				Activate();
			}
			else
			{
				Debug.Log("Failed to download image at " + wwwIcon.url);
			}
		}
		else
		{
			Debug.Log("WWW error: " + wwwIcon.error);
		}
	}
	
    private bool UpdateButton()
    {
		if (!GameController.HasConnection()) return false;		
		
        if (nextDownloadTime < DateTime.Now)
            return true;

        return false;
    }

	private void AutoPlace()
	{
		float screenAspect = ((float)Screen.width / (float)Screen.height);
		float cameraHalfWidth = Camera.main.orthographicSize * screenAspect;
		float offset = Camera.main.orthographicSize + transform.parent.position.y;
		float buttonX = cameraHalfWidth - offset;
		
		transform.parent.position = new Vector3(buttonX, transform.parent.position.y, transform.parent.position.z);
	}
}
