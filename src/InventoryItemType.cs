/*
 * Three inventory item kinds; Bun is value 0 and the default.
 */
using UnityEngine;

public enum InventoryItemType {
	Bun,
	Candy,
	Pancake,
}
