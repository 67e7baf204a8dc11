/*
 * Places a panel under the Score object at the top of the screen and then slides it sideways into
 * view. Awake hides every child renderer, takes x and z from Score and y from the screen's north
 * point, and moves the panel by (0, -35, 3) in its own axes. Show then re-enables the renderers
 * and, after a 0.5 s delay, tweens x over 1.5 s to 370 left of the east point while keeping the
 * shifted height.
 */
using UnityEngine;
//
public class JugglePorsalineCounter : MonoBehaviour
{
	//
	private Transform myTransform;
	private GameObject myGameObject;
	//
	// Pre-Awake
	private void Awake()
	{
		//
		myTransform = transform;
		myGameObject = gameObject;
		//
		Renderer[] childRenderer = myGameObject.GetComponentsInChildren<Renderer>();
		//
		foreach(Renderer r in childRenderer)
		{
			r.enabled = false;
		}
		//
		myTransform.position = GameObject.Find("Score").transform.position;
		myTransform.position = new Vector3 (myTransform.position.x,General.GetScrNorthPoint(), myTransform.position.z);
		myTransform.Translate(0,-35,3);
		//
		Show();
	}
	//
	private void Show()
	{
		//
		Renderer[] childRenderer = myGameObject.GetComponentsInChildren<Renderer>();
		//
		foreach(Renderer r in childRenderer)
		{
			r.enabled = true;
		}
		//
		Vector3 newPos = new Vector3(General.GetScrEastPoint()-370,General.GetScrNorthPoint(), transform.position.z);
		//
		iTween.MoveTo(myGameObject,iTween.Hash("x", newPos.x, "y", myTransform.position.y, "delay", 0.5f ,"time" ,1.5f, "easetype",iTween.EaseType.easeOutExpo));
		//
	}
	//
	private void Update()
	{}
}
