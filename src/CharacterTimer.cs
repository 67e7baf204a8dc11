using UnityEngine;

/// <summary>
/// Only a field type in StayAwakeCharacter; it holds nothing.
/// </summary>
public class CharacterTimer : MonoBehaviour
{
}
