using UnityEngine;
//
// Herr Nilsson ("HerrN") in the juggling scene: looks scared when a piece is gone.
public class JuggleHerrN : MonoBehaviour
{
	//
	public void PlayScared()
	{
		// His legacy animation clip is named "scared", lower case like Pippi's "throw".
		animation.Play("scared");
	}
}
