/*
 * Plays a bowing win animation when the object starts. Each bow swaps the material texture and
 * hides the Mouth child, then swaps back. animationIsPlaying stays true until the last bow ends.
 */
using UnityEngine;
using System.Collections;

public class A0016_PippiWin : MonoBehaviour 
{

	public Texture2D[] textures;
	public int nrOfBows;
	GameObject mouth;
	public bool animationIsPlaying = false;


	// Use this for initialization
	void Start () 
	{
		mouth = transform.FindChild("Mouth").gameObject;
		PlayAnimation ();
	}

	public void PlayAnimation()
	{
		StartCoroutine ("PlayWinAnim");
	}

	IEnumerator PlayWinAnim()
	{
		animationIsPlaying = true;
		// Each bow takes one second, so three bows last three seconds. textures needs at least two
		// entries.
		for(int i=0;i<nrOfBows;i++)
		{
			renderer.material.SetTexture("_MainTex",textures[1]);
			mouth.renderer.enabled = false;
			
			yield return new WaitForSeconds(0.5f);
			
			renderer.material.SetTexture("_MainTex",textures[0]);
			mouth.renderer.enabled = true;
			
			yield return new WaitForSeconds(0.5f);
		}

		renderer.material.SetTexture("_MainTex",textures[0]);
		mouth.renderer.enabled = true;
		animationIsPlaying = false;
	}
}
