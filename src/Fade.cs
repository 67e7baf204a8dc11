using UnityEngine;
using System.Collections;

/// <summary>
/// A screen cover that fades its renderer to opaque before a scene change.
/// </summary>
public class Fade : MonoBehaviour
{
	public static Fade Instance;

	void Awake()
	{
		Instance = this;
	}

	public void FadeOut()
	{
		StartCoroutine(FadeOutRoutine());
	}

	/// <summary>
	/// Raises the material's alpha from its current value to 1 over Settings.fadeOutTime.
	/// </summary>
	IEnumerator FadeOutRoutine()
	{
		renderer.enabled = true;
		Color color = renderer.material.color;
		float startAlpha = color.a;
		float time = 0;

		while(time < Settings.fadeOutTime)
		{
			time += Time.deltaTime;
			color.a = Mathf.Lerp(startAlpha, 1f, time / Settings.fadeOutTime);
			renderer.material.color = color;
			yield return null;
		}

		color.a = 1f;
		renderer.material.color = color;
	}
}
