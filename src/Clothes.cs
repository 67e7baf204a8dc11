using UnityEngine;

/// <summary>
/// A garment a Character can wear; its type says which part of the body it covers.
/// </summary>
public class Clothes : MonoBehaviour
{
	public ClothesType type;
}
