/*
 * A pea with a box collider added in Awake. LerpToCameraMouth removes the collider, then spins the
 * pea while it flies over 2.35 s to the camera's x and z at a fixed height and scales to 1. When
 * the move completes, iTween calls EatPiller, which starts the outro and destroys the pea.
 */
using UnityEngine;

public class KrumelurGiantPea : MonoBehaviour
{
	//
	// 
	private Transform myTransform;
	private GameObject myGameObject;
	private Vector3 originalPosition;
	private Vector3 originalScale;
	private bool clicklean;
	private bool isPicked;
	private bool rotateToCameraMouth;
	private Vector3 latestPosition;
	private Vector3 characterPosition;
	private string characterName;
	private GameObject characterGo;
	//
	//
	void Awake()
	{
		myTransform = transform;
		myGameObject = gameObject;
		originalPosition = myTransform.position;
		originalScale = myTransform.localScale;
		myGameObject.AddComponent<BoxCollider>();
	}
	//
	public void LerpToCameraMouth()
	{
		rotateToCameraMouth = true;
		Destroy(myGameObject.GetComponent<BoxCollider>());
		iTween.MoveTo(myGameObject,iTween.Hash("x",Camera.main.transform.position.x, "y",-186.0411f, "z", Camera.main.transform.position.z,"time", 2.35f , "easetype",iTween.EaseType.easeOutSine, "onComplete", "EatPiller")); // Usures constans. 
		iTween.ScaleTo(myGameObject, iTween.Hash("x",1, "y",1, "z",1,"time", 2.04f , "easetype",iTween.EaseType.linear));
	}
	//
	void Update()
	{
		//
		if(rotateToCameraMouth)
		{
			// Spins at 200 degrees per second around Z while the flag is set.
			myTransform.Rotate(new Vector3(0,0,Time.smoothDeltaTime*200));
		}	
	}
	//
	private void EatPiller()
	{
		Camera.main.gameObject.GetComponent<KrumelurMain>().StartOutro();
		Destroy(myGameObject);
	}
}
