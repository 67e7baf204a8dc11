/*
 * Spawns a score indicator at this object and aims it one indicator-height lower, handing it the
 * points to add when it arrives. ChangeScore writes a score as the text.
 */
using UnityEngine;
//
public class JuggleScoreCounter : MonoBehaviour
{
	//
	private Transform myTransform;
	//
	void Start()
	{
		myTransform = transform;
		
	}
	//
	public void IndicateScore(int n, GameObject g)
	{
		//
		//
		//
		GameObject go = (GameObject) Instantiate(g);
		JuggleScoreIndicator jsi =  go.GetComponent<JuggleScoreIndicator>();
		//
		//
		Vector3 target = myTransform.position;
		target.y-= go.renderer.bounds.max.y - go.renderer.bounds.min.y;
		go.transform.position = myTransform.position;
		//
		jsi.localScore = n; // Give'e to indicator script. When'e arrivr, add da points. Muahaha. 
		jsi.travleToPosition = target; // Let go'e. 
	}
	//
	public void ChangeScore(int n)
	{
		gameObject.GetComponent<TextMesh>().text = "" + n;
	}
	//
	void Update()
	{		
	}
}
