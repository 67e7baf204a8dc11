/*
 * Floats a "+n" label to travleToPosition while fading it out over 0.7 s. It then adds localScore
 * to JuggleMain and destroys itself, so the points count only on arrival.
 */
using UnityEngine;
//
public class JuggleScoreIndicator : MonoBehaviour
{
	//
	// Beh variables.
	public Vector3 travleToPosition;
	public int localScore;
	//
	//
	//
	private GameObject myGameObject;
	//
	Color oC; // Nesting!
	//
	void Start()
	{
		myGameObject = gameObject;
		// The starting colour is kept so that the fade changes only alpha.
		oC = myGameObject.renderer.material.color;
		myGameObject.GetComponent<TextMesh>().text = "+"+localScore;
		EaseDownAndDissapear();
	}
	//
	private void EaseDownAndDissapear()
	{
		iTween.MoveTo(myGameObject, iTween.Hash("x",travleToPosition.x,"y",travleToPosition.y, "z",travleToPosition.z,"time", 0.7f , "easetype",iTween.EaseType.easeOutSine, "onComplete", "Easedone"));
		iTween.ColorTo(myGameObject, iTween.Hash("r",oC.r,"g", oC.g,"b", oC.b,"a", 0f, "time", 0.7f , "easetype", iTween.EaseType.easeOutSine)); // To transparent.
	}
	//
	private void Easedone()
	{
		Camera.main.gameObject.GetComponent<JuggleMain>().AddToScore(localScore);
		Destroy(myGameObject);
	}
	//
	void Update()
	{		
	}
	//
}
