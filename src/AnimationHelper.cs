/*
 * Plays and stops animations from two inspector-set arrays, Unity animations and ex2D sprite
 * animations, each picked by array index.
 */
using UnityEngine;

public class AnimationHelper : MonoBehaviour
{
	public exSpriteAnimation[] ex2dAnimations;
	public Animation[] unityAnimations;
	
	void Awake()
	{
	}
	
	public void StartUnityAnimation(string name)
	{
		// The name's last character is a one-digit array index, so "Walk2" plays clip "Walk" on
		// element 2 and only elements 0 to 9 can be reached.
		int index = int.Parse(name.Substring(name.Length - 1, 1));
		name = name.Substring(0, name.Length - 1);
		
		unityAnimations[index].Play(name);
	}

	public void StartEx2dAnimation(string name)
	{
		int index = int.Parse(name.Substring(name.Length - 1, 1));
		name = name.Substring(0, name.Length - 1);

		ex2dAnimations[index].Play(name);
	}

	public void StopUnityAnimation(int index)
	{
		unityAnimations[index].Stop();
	}

	public void StopEx2dAnimation(int index)
	{
		ex2dAnimations[index].Stop();
	}
}
