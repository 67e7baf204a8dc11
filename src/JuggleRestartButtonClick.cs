/*
 * A restart button that shrinks and regrows, then restarts the game and destroys itself. Update
 * sets clicklean when the mouse button is held over this object's collider. Releasing the button
 * anywhere after that starts EaseThenRestart.
 */
using UnityEngine;
//
public class JuggleRestartButtonClick : MonoBehaviour
{
	//
	private GameObject myGameObject;
	private Transform myTransform;
	private bool clicklean;
	private Vector3 originalScale;
	//
	//
	void Start()
	{
		myGameObject = gameObject;
		myTransform = transform;
		originalScale = myTransform.localScale;
	}
	//
	void Update()
	{
		//
		if(Input.GetMouseButton(0))
		{
			RaycastHit clickHit; 
			//
			//
			if(!clicklean)
			{		
				if(Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out clickHit, 1000))
				{
					//
					// When a gameobject with'e collider (clickcollider relative) is clicked, then it's true or false. 
					if(clickHit.collider.gameObject == gameObject)
					{
						clicklean = true;
					}
				}					
			}
		}
		//
		else
		{
			if(clicklean)
			{
				clicklean = false;
				EaseThenRestart();
			}
			
		}
	}
	//
	private void EaseThenRestart()
	{
		//
		iTween.ScaleTo(myGameObject, iTween.Hash("x",originalScale.x*0.7f,"y",originalScale.y*0.7f, "z",originalScale.z*0.7f, "time",0.15f, "easetype",iTween.EaseType.easeOutSine, "onComplete", "EasePart2"));
	}
	/// <summary>
	/// iTween calls these methods by name on completion. The 0.15 s shrink to 70% leads here, and
	/// the 0.35 s regrow to the original scale leads to Easedone.
	/// </summary>
	private void EasePart2()
	{
		iTween.ScaleTo(myGameObject, iTween.Hash("x",originalScale.x,"y",originalScale.y, "z",originalScale.z, "time",0.35f, "easetype",iTween.EaseType.easeOutSine, "onComplete", "Easedone"));
	}
	//
	private void Easedone()
	{
		//
		Camera.main.gameObject.GetComponent<JuggleMain>().RestartGame();
		Destroy(myGameObject);
	}
	//
}
