using UnityEngine;

/// <summary>
/// Marks a treat that came from the player's inventory; data says what it is (CandyData or PancakeData).
/// </summary>
public class InventoryItem : MonoBehaviour {
	// Any object, since callers cast it to either CandyData or PancakeData.
	public object data;
}
