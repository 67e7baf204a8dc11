using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// What the player carries between mini-games. A plain object, so it outlives every scene and is
/// still there while a scene's treats are destroyed.
/// </summary>
public class Inventory {
	public static readonly Inventory Instance = new Inventory();
	
	// Kept in memory for the running game only; nothing in the code saves it.
	public List<int> candies = new List<int>();
	public List<PancakeData> pancakes = new List<PancakeData>();
	
	public void AddCandy(int candyType) {
		candies.Add(candyType);
		Debug.Log("Inventory: candy " + candyType + " added (" + candies.Count + " candies, " + pancakes.Count + " pancakes)");
	}
	
	public void AddPancake(PancakeData pancake) {
		pancakes.Add(pancake);
		Debug.Log("Inventory: pancake added (" + candies.Count + " candies, " + pancakes.Count + " pancakes)");
	}
}
