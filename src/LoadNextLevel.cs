using UnityEngine;

/// <summary>
/// In the Transit level: goes on to the level a transition stored in Settings.nextLevel.
/// </summary>
public class LoadNextLevel : MonoBehaviour
{
	void Start()
	{
		Application.LoadLevel(Settings.nextLevel);
	}
}
