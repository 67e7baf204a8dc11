using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A character that wears Clothes: a worn garment's object is active, a taken-off one inactive.
/// </summary>
public class Character : MonoBehaviour
{
	List<Clothes> worn;

	void Awake()
	{
		// What the character starts with is the active garments below it.
		worn = new List<Clothes>(GetComponentsInChildren<Clothes>());
	}

	/// <summary>
	/// Puts the garment on and takes off each worn one covering the same part: tops and dresses
	/// cover the upper body, bottoms and dresses the lower.
	/// </summary>
	public void PutOnClothes(Clothes clothes)
	{
		for(int i = worn.Count - 1; i >= 0; i--)
		{
			if(CoversUpper(worn[i].type) && CoversUpper(clothes.type) || CoversLower(worn[i].type) && CoversLower(clothes.type))
			{
				worn[i].gameObject.active = false;
				worn.RemoveAt(i);
			}
		}

		clothes.gameObject.active = true;
		worn.Add(clothes);
	}

	static bool CoversUpper(ClothesType type)
	{
		return type != ClothesType.Bottom && type != ClothesType.None;
	}

	static bool CoversLower(ClothesType type)
	{
		return type == ClothesType.Bottom || type == ClothesType.Dress_Sleeveless || type == ClothesType.Dress_ShortSleeve || type == ClothesType.Dress_LongSleeve;
	}
}
