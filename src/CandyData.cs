using UnityEngine;

/// <summary>
/// A candy carried in the inventory.
/// </summary>
public class CandyData {
	// The kind of candy as a plain number; no list of kinds appears in the code.
	public int candyType;
}
