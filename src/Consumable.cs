using UnityEngine;

/// <summary>
/// What a treat is and how it tastes; the guests judge treats by these values (0..100 each).
/// </summary>
public class Consumable {
	public ConsumableType type;
	public PancakeQuality pancakeQuality;
	public bool hasCream;
	public bool hasNails;
	public int sweet, salty, spicy, discusting, vegetable, extreme, fruits;
	
	// Only a pancake has a frying quality, so burnt means a burned pancake.
	public bool IsBurnt() {
		return pancakeQuality == PancakeQuality.burned;
	}
}
