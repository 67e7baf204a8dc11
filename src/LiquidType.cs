/*
 * Three liquid kinds; Empty is value 0 and so the default.
 */
using UnityEngine;

public enum LiquidType
{
    Empty,
    Coffee,
    Lemonade
}
