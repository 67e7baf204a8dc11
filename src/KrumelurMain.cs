using UnityEngine;
//
// On the main camera of the Krumelur scene: a tap on Tommy, Annika or Pippi feeds that character, a
// tap on the giant pea sends it into the camera's mouth, and its arrival starts the outro.
public class KrumelurMain : MonoBehaviour
{
	//
	private KrumelurAnimationManager kam;
	//
	void Start()
	{
		// The animation manager sits beside this script on the main camera.
		kam = gameObject.GetComponent<KrumelurAnimationManager>();
	}
	//
	void Update()
	{
		if(Input.GetMouseButtonDown(0))
		{
			RaycastHit hit;
			if(Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 1000))
			{
				KrumelurGiantPea pea = hit.collider.gameObject.GetComponent<KrumelurGiantPea>();
				if(pea != null)
				{
					pea.LerpToCameraMouth();
					return;
				}
				// The character is the tapped object or the first parent named after one of them.
				for(Transform t = hit.collider.transform; t != null; t = t.parent)
				{
					if(t.name.Contains("Tommy") || t.name.Contains("Annika") || t.name.Contains("Pippi"))
					{
						kam.PlayEatingAnimation(t.name);
						return;
					}
				}
			}
		}
	}
	//
	public void KillSounds()
	{
		// Every sound of the scene is played on the main camera (the animation manager's player).
		foreach(AudioSource au in gameObject.GetComponentsInChildren<AudioSource>())
		{
			au.Stop();
		}
	}
	//
	public void StartOutro()
	{
		// The outro leaves the game the way its back button does: the "GameBackButton"
		// transition, forced, which fades out and goes on to the scene it names.
		GameObject.Find("GameBackButton").GetComponent<A0016_Transition>().Transit(true);
	}
}
