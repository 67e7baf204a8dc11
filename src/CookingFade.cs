using UnityEngine;

public class CookingFade : MonoBehaviour 
{

    GameObject myGameObject;

    void Awake()
    {
        myGameObject = gameObject;
    }
	// Use this for initialization
	void Start () 
    {
	
	}

    /// <summary>
    /// Starts from opaque black, fades to clear, then turns the renderer off. FadeOut turns it back
    /// on.
    /// </summary>
    public void FadeIn(float s)
    {
        myGameObject.renderer.material.color = new Color(0, 0, 0, 1);
        iTween.ColorTo(myGameObject, iTween.Hash("a", 0, "time", s, "easetype", iTween.EaseType.easeInOutSine, "onComplete", "UnRender"));
    }

    void UnRender()
    {
        myGameObject.renderer.enabled = false;
    }

    public void FadeOut(float s)
    {
        // Starts from clear black and fades to opaque.
        myGameObject.renderer.material.color = new Color(0, 0, 0, 0);
        myGameObject.renderer.enabled = true;
        iTween.ColorTo(myGameObject, iTween.Hash("a", 1, "time", s, "easetype", iTween.EaseType.easeInOutSine, "onComplete", ""));
    }

	// Update is called once per frame
	void Update () 
    {
	
	}
}
