using UnityEngine;

/// <summary>
/// Keeps track of the Christmas presents found in the rooms.
/// </summary>
public class PresentHunt : MonoBehaviour
{
	public static PresentHunt instance;

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Saves that the present for this receiver is found and takes the present away, so it does
	/// not show again in its room.
	/// </summary>
	public void OnPresentFound(int receiverIndex, ChristmasPresent present)
	{
		PlayerPrefs.SetInt("PresentFound_" + receiverIndex, 1);
		Destroy(present.gameObject);
	}
}
