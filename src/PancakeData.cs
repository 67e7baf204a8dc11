using UnityEngine;

/// <summary>
/// A pancake carried in the inventory; the tea party reads its look from the treat's sprite, so
/// nothing more is kept here.
/// </summary>
public class PancakeData {
}
