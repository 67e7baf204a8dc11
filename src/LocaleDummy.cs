/*
 * On start, looks up a localized string and plays a localized sound through a new AudioSource.
 */
using UnityEngine;

public class LocaleDummy : MonoBehaviour {
	public LocaleDummy()
	{
	}
	
	void Start () 
	{
		Localizer.GetString("lol");
		
		AudioSource s = gameObject.AddComponent<AudioSource>();
		
		s.clip = Localizer.GetSound("pippi1");
		s.Play();
	}
	
	void Update () 
	{
	
	}
}
