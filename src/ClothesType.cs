/*
 * Eight clothing shapes; None is last, so Bottom is the default.
 */
using UnityEngine;

public enum ClothesType {
    Bottom,
    Top_Sleeveless,
    Top_ShortSleeve,
    Top_LongSleeve,
    Dress_Sleeveless,
    Dress_ShortSleeve,
    Dress_LongSleeve,
    None
}
